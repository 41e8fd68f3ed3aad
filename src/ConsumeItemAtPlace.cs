/*
 * When the player enters this trigger, the configured item is consumed; once the history items are
 * gathered and the backpack holds at least one SpaceEngine and four Fuel, the player wins.
 */
using UnityEngine;

public class ConsumeItemAtPlace : MonoBehaviour
{
	public ItemType itemType;

	void OnTriggerEnter(Collider coll)
	{
		if (coll.CompareTag("Player"))
		{
			GameController.Instance.ConsumeItem(itemType);
			// spaceship event
			if (GameController.Instance.historyItemsGathered && InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.SpaceEngine) && InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Fuel))
			{
				if (InventoryBackpack.Instance.itemsDictionary[ItemType.SpaceEngine].count >= 1 && InventoryBackpack.Instance.itemsDictionary[ItemType.Fuel].count >= 4)
				{
					GameController.Instance.playerController.Win();
				}
			}
		}
	}
}
