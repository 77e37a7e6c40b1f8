using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attach this script to an object to equip itself with a random item when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	/// <summary>
	/// Picks a random item from the first database list only. The item's position in that list is
	/// used as its ID.
	/// </summary>
	void OnClick()
	{
		if (equipment == null) return;
		
		List<InvBaseItem> items = InvDatabase.list[0].items;
		
		// An empty list leaves the equipment unchanged.
		if (items.Count == 0) return;
		
		int qualityCount = 12;
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];
		InvGameItem item = new InvGameItem(index, baseItem);
		
		// If this script is actually used for an NPC, then you'd want to roll a random quality for each item
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);

		// Item's level should be random for every roll
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		
		// Equip the item
		equipment.Equip(item);
	}
}
