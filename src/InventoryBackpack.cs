/*
 * The backpack inventory, found once by Instance and cached; RecipeDetails and RecipesWindow read
 * its items.
 */
using UnityEngine.UI;

public class InventoryBackpack : Inventory
{
	static InventoryBackpack instance;

	public static InventoryBackpack Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<InventoryBackpack>();
			return instance;
		}
	}

	[DoNotSerialize]
	public GridLayoutGroup gridLayoutGroup;
}
