// Stand-in for NGUI's inventory example: item databases, items with quality and level, equipment with one item a slot.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulder, Bracers, Boots, Trinket }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel, maxItemLevel;
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

// A database registers itself while enabled.
public class InvDatabase : MonoBehaviour
{
	public static List<InvDatabase> list = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	// the item with that id in any database, or null
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	public InvGameItem[] equippedItems = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	// puts the item in its slot and gives back the one it replaces (or the item itself when it has no slot)
	public InvGameItem Equip(InvGameItem item)
	{
		// A null item, or one without a base item, throws here; NGUI's Equip gives the item back
		// instead.
		InvBaseItem.Slot slot = item.baseItem.slot;
		if (slot == InvBaseItem.Slot.None) return item;
		InvGameItem prev = equippedItems[(int)slot];
		equippedItems[(int)slot] = item;
		return prev;
	}
}
