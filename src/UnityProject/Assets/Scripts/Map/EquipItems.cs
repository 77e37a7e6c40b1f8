using UnityEngine;

/// <summary>
/// Example script showing how individual items can be equipped.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Item IDs to equip. All items must be added to some inventory database list.
	/// </summary>

	public int[] itemIDs;

	/// <summary>
	/// Equips each listed item with a random quality and level, then removes this component.
	/// </summary>
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();

			if (equipment == null)
				equipment = gameObject.AddComponent<InvEquipment>();

			// Random.Range with ints excludes the top value, so qualities run from 0 to 11.
			int qualityCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(itemID);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(itemID, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}

		// We no longer need this script, remove it
		Destroy(this);
	}
}
