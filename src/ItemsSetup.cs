using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Indexes the ItemStats on this object by their item type.
/// </summary>
public class ItemsSetup : MonoBehaviour
{
	static ItemsSetup instance;

	public static ItemsSetup Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<ItemsSetup>();
			return instance;
		}
	}

	public Dictionary<ItemType, ItemStats> itemsDictionary = new Dictionary<ItemType, ItemStats>();

	void Awake()
	{
		foreach (ItemStats stats in GetComponents<ItemStats>())
			itemsDictionary[stats.type] = stats;
	}
}
