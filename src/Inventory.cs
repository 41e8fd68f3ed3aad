using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps one cell per item type as a child of this object.
/// </summary>
public class Inventory : MonoBehaviour
{
	public Dictionary<ItemType, InventoryItem> itemsDictionary = new Dictionary<ItemType, InventoryItem>();

	/// <summary>
	/// Sets the item's total, making its cell when missing and removing it at zero.
	/// </summary>
	public void UpdateItemCount(ItemType type, int count)
	{
		if (count <= 0)
		{
			RemoveCell(type);
			return;
		}
		if (!itemsDictionary.ContainsKey(type))
		{
			GameObject cell = new GameObject(type.ToString());
			cell.AddComponent<Text>();
			cell.AddComponent<SaveAndReload>();
			InventoryItem item = cell.AddComponent<InventoryItem>();
			item.type = type;
			item.parentInventory = this;
			cell.transform.SetParent(transform, false);
			itemsDictionary[type] = item;
		}
		itemsDictionary[type].count = count;
		itemsDictionary[type].ReloadData();
	}

	public void RemoveItem(ItemType type)
	{
		UpdateItemCount(type, itemsDictionary[type].count - 1);
	}

	public void AddItem(InventoryItem item)
	{
		RemoveCell(item.type);
		item.transform.SetParent(transform, false);
		itemsDictionary[item.type] = item;
		item.ReloadData();
	}

	void RemoveCell(ItemType type)
	{
		if (itemsDictionary.ContainsKey(type))
		{
			Destroy(itemsDictionary[type].gameObject);
			itemsDictionary.Remove(type);
		}
	}
}
