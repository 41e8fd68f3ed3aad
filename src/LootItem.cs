using UnityEngine;

public class LootItem : MonoBehaviour
{
	public ItemType type;
	public int count = 1;
	// Finite loot is removed once taken; an infinite source stays.
	public bool isFinite = true;

	void OnTriggerEnter(Collider coll)
	{
		if (coll.CompareTag("Player"))
			GameController.Instance.ProcessLoot(GetComponent<Collider>(), true);
	}

	void OnTriggerExit(Collider coll)
	{
		if (coll.CompareTag("Player"))
			GameController.Instance.ProcessLoot(GetComponent<Collider>(), false);
	}
}
