/*
 * Shows one recipe's ingredient counts against the backpack; Instance finds the component once and
 * caches it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RecipeDetails : MonoBehaviour
{
	static RecipeDetails instance;

	public static RecipeDetails Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<RecipeDetails>();
			return instance;
		}
	}

	[DoNotSerialize]
	public CraftingRecipe recipe;
	[DoNotSerialize]
	public Text text;

	/// <summary>
	/// Writes held/needed for each ingredient of the recipe shown.
	/// </summary>
	public void UpdateCount()
	{
		var items = InventoryBackpack.Instance.itemsDictionary;
		// An ingredient missing from the backpack counts as 0: a campfire with two wood and no
		// stone reads wood 2/1 and stone 0/1.
		text.text = string.Join("\n", recipe.ingredients.Select(i => string.Format("{0} {1}/{2}",
			ItemsSetup.Instance.itemsDictionary[i.type].itemName, items.ContainsKey(i.type) ? items[i.type].count : 0, i.count)));
	}
}
