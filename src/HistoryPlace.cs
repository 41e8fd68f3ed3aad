/*
 * Plays the item's phrase the first time the player enters; isPlayed blocks repeats, since trigger
 * callbacks still fire on disabled components.
 */
using UnityEngine;

public class HistoryPlace : MonoBehaviour
{
	public ItemType itemType;
	public bool isPlayed = false;

	void Start()
	{

	}

	void Update()
	{

	}

	void OnTriggerEnter(Collider coll)
	{
		if (coll.CompareTag("Player") && isPlayed == false)
		{
			GameController.Instance.PlayItemPhrase(itemType);
			isPlayed = true;
			this.enabled = false;
		}
	}
}
