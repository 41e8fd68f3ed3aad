/*
 * Saves with F5 and loads with F9, once per save format in the theory. After saving, the first
 * test eats, gives up the cage part and kills an animal, then loads and checks that inventory,
 * story index, loot and living bots come back. The second test checks that F9 without a save
 * changes nothing and that a new game level continues from the save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : Game
{
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void F9LoadsWhatF5Saved(bool json)
	{
		SaveAndLoad.Instance.json = json;
		gc.SwitchIntro(false);
		Loot("Wood");
		Loot("CagePart1");
		Frames(150);
		var animal = SpawnAnimalBot.Bots[0];
		int bots = SpawnAnimalBot.Bots.Count;
		// Each key press is followed by a frame, in which the game reads it.
		EngineHost.PressKey(KeyCode.F5);
		Frames(1);

		Loot("Meat");
		gc.Eat(ItemType.Meat);
		Goto("Raptor");
		animal.GetHit(100);
		Frames(2);
		Assert.Equal(0, Held(ItemType.CageDetails));

		EngineHost.PressKey(KeyCode.F9);
		Frames(1);
		Assert.Equal(new[] { ItemType.Campfire, ItemType.Matches, ItemType.Wood, ItemType.CageDetails }, InventoryBackpack.Instance.itemsDictionary.Keys);
		Assert.Equal("wood x1", InventoryHotPanel.Instance.itemsDictionary[ItemType.Wood].GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(1, gc.historyStringIndex);
		Assert.Contains(Object.FindObjectsOfType<LootItem>(), l => l.name == "Meat");
		Assert.Equal(bots, SpawnAnimalBot.Bots.Count(a => a.parentSpawnPoint != null));
		Assert.All(SpawnAnimalBot.Bots, a => Assert.True(a.isAlive));
	}

	[Fact]
	public void NewGameContinuesFromTheSaveAndF9WithoutOneChangesNothing()
	{
		gc.SwitchIntro(false);
		Loot("Wood");
		EngineHost.PressKey(KeyCode.F9);
		Frames(1);
		Assert.Equal(1, Held(ItemType.Wood));
		EngineHost.PressKey(KeyCode.F5);
		Frames(1);

		Application.LoadLevel("game");
		Frames(2);
		Assert.Equal(1, Held(ItemType.Wood));
		Assert.Equal(1, Held(ItemType.Campfire));
	}
}
