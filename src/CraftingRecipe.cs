using UnityEngine;

/// <summary>
/// Sits on a recipe's button, which hands it to GameController.CraftItem.
/// </summary>
public class CraftingRecipe : MonoBehaviour
{
	public CraftingIngredient[] ingredients;
	public ItemType result;
	public int resultCount = 1;
}
