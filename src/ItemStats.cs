/*
 * Base data for one item type; itemName is what inventory cells show.
 */
using UnityEngine;

public class ItemStats : MonoBehaviour
{
	public ItemType type;
	public string itemName;
}
