using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item's cell in an inventory; its Text shows the item's name and count.
/// </summary>
public class InventoryItem : MonoBehaviour
{
	public ItemType type;
	public int count;
	public Inventory parentInventory;

	public void ReloadData()
	{
		GetComponent<Text>().text = ItemsSetup.Instance.itemsDictionary[type].itemName + " x" + count;
	}
}
