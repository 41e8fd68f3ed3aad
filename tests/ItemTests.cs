/*
 * Runs item handling on a fresh scene with the intro closed, starting from the one Campfire and
 * one Matches the start grants. Picking up, crafting, eating, cooking, placing fire and equipping
 * are each driven through GameController calls. The checks read the backpack, hot panel, recipe
 * text, journal and scene objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests : Game
{
	public ItemTests()
	{
		gc.SwitchIntro(false);
	}

	[Fact]
	public void LootGoesIntoBackpackHotPanelAndJournal()
	{
		Goto("Wood");
		Assert.True(gc.LootButton.activeSelf);
		gc.LootTheItem();
		Frames(1);
		Assert.Equal(1, Held(ItemType.Wood));
		Assert.EndsWith("You picked up a wood\n", gc.lootJournal.text.text);
		Assert.DoesNotContain(Object.FindObjectsOfType<LootItem>(), l => l.name == "Wood");

		// Loot takes once and the second LootTheItem takes again, so the hot panel's 3 Wood is 1
		// from Wood plus 2 from the pile, which itself stays in the scene.
		Loot("WoodPile");
		gc.LootTheItem();
		Frames(1);
		Assert.Equal(3, InventoryHotPanel.Instance.itemsDictionary[ItemType.Wood].count);
		Assert.Contains(Object.FindObjectsOfType<LootItem>(), l => l.name == "WoodPile");
		Move(0f, -50f);
		Assert.False(gc.LootButton.activeSelf);
	}

	[Fact]
	public void CraftingMakesTheResultAndTakesTheIngredients()
	{
		var campfire = Find("CampfireRecipe").GetComponent<CraftingRecipe>();
		Loot("Wood");
		Assert.False(campfire.GetComponent<Button>().interactable);
		Assert.Equal("wood 1/1\nstone 0/1", RecipeDetails.Instance.text.text);
		Loot("Stone");
		Assert.True(campfire.GetComponent<Button>().interactable);

		// Two Campfires are the granted one plus the crafted one; spent ingredients are removed
		// from both panels, not kept at zero.
		gc.CraftItem(campfire);
		Assert.Equal(2, Held(ItemType.Campfire));
		Assert.False(InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Stone));
		Assert.False(InventoryHotPanel.Instance.itemsDictionary.ContainsKey(ItemType.Wood));
		Assert.Equal("wood 0/1\nstone 0/1", RecipeDetails.Instance.text.text);
		Assert.False(campfire.GetComponent<Button>().interactable);
	}

	[Fact]
	public void EatingFoodChangesStatsAndPlaysTheSoundWhileOtherItemsAreIgnored()
	{
		// Matches are not food and no Meat is held yet, so neither call changes anything or starts
		// the eat sound.
		gc.Eat((int)ItemType.Matches);
		gc.Eat((int)ItemType.Meat);
		Assert.Equal(1, Held(ItemType.Matches));
		Assert.False(gc.sound.isPlaying);
		Assert.False(gc.ConsumeItem((int)ItemType.Fuel));

		gc.playerData.fulness = 50f;
		Loot("Meat");
		gc.Eat((int)ItemType.Meat);
		Assert.Equal(0, Held(ItemType.Meat));
		// From 50 fulness and full health, one raw Meat gives +15 fulness and −5 health.
		Assert.Equal(65f, gc.playerData.fulness, 1);
		Assert.Equal(95f, gc.playerData.health, 1);
		Assert.True(gc.sound.isPlaying);
		Assert.Same(gc.eatSound, gc.sound.clip);
	}

	[Fact]
	public void CampfireIsPlacedLitAndCooksMeat()
	{
		gc.UseItem(ItemType.Campfire);
		Frames(1);
		var fire = Object.FindObjectOfType<FireLightScript>();
		Assert.Equal(new Vector3(0f, 0f, 1f), fire.transform.position);
		Assert.Equal(0, Held(ItemType.Campfire));

		gc.UseItem(ItemType.Matches);
		Assert.True(fire.enabled && fire.fireObjects[0].activeSelf && fire.botBorder.gameObject.activeSelf);
		Frames(1);
		float light = fire.fireLight.intensity;
		Frames(1);
		Assert.NotEqual(light, fire.fireLight.intensity);
		// Intensity changes from one frame to the next but stays within 0.25 to 0.5.
		Assert.InRange(fire.fireLight.intensity, 0.25f, 0.5f);

		Loot("Meat");
		Move(0f, 0f);
		Assert.True(gc.CookButton.activeSelf);
		// Cook is called twice with one Meat held, yet only one FriedMeat results.
		gc.Cook();
		gc.Cook();
		Assert.Equal(1, Held(ItemType.FriedMeat));
		Assert.Equal(0, Held(ItemType.Meat));
		Assert.True(gc.frySound.isPlaying);
	}

	[Fact]
	public void WoodAndStoneBuildAFireFromOneOfEach()
	{
		Loot("Wood");
		// Wood alone builds nothing; the fire comes only once a Stone is used too, taking one of
		// each.
		gc.UseItem(ItemType.Wood);
		Assert.Null(Object.FindObjectOfType<FireLightScript>());
		Loot("Stone");
		gc.UseItem((int)ItemType.Stone);
		Frames(1);
		Assert.NotNull(Object.FindObjectOfType<FireLightScript>());
		Assert.Equal(0, Held(ItemType.Wood) + Held(ItemType.Stone));
	}

	[Fact]
	public void EquipCopiesTheItemAndSwitchesTheWeapon()
	{
		gc.Equip(ItemType.Matches);
		Assert.NotSame(InventoryBackpack.Instance.itemsDictionary[ItemType.Matches], InventoryEquipped.Instance.itemsDictionary[ItemType.Matches]);
		Assert.Equal(1, Held(ItemType.Matches));
		Assert.Equal(new[] { "Weapon2" }, gc.playerWeapons.weapons.Where(w => w.gameObject.activeSelf).Select(w => w.name));
	}
}
