using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RecipesWindow : MonoBehaviour
{
	static RecipesWindow instance;

	public static RecipesWindow Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<RecipesWindow>();
			return instance;
		}
	}

	[DoNotSerialize]
	public CraftingRecipe[] recipes;

	/// <summary>
	/// A recipe's button can be pressed only while the backpack holds all of its ingredients.
	/// </summary>
	public void UpdateAvailability()
	{
		var items = InventoryBackpack.Instance.itemsDictionary;
		foreach (CraftingRecipe recipe in recipes)
			recipe.GetComponent<Button>().interactable = recipe.ingredients.All(i => items.ContainsKey(i.type) && items[i.type].count >= i.count);
	}
}
