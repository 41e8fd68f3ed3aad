/*
 * Follows the player's needs and the story on a fresh scene. This covers need decay and limits,
 * the tutorial and mission screens, the cage-part hunt guided by the pointing arrow, and one-time
 * and periodic phrases. It also covers the win at the ship, the map and shop screens, and money
 * and magazines carried into a new game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : Game
{
	[Fact]
	public void NeedsFallWhilePlayingStayWithinLimitsAndEmptyOnesCostHealth()
	{
		PlayerData needs = gc.playerData;
		// The intro keeps time stopped, so 50 frames change nothing; after it closes, 50 frames
		// are one second and water drops by 0.15.
		Frames(50);
		Assert.Equal(100f, needs.water);
		gc.SwitchIntro(false);
		Frames(50);
		Assert.Equal(99.85f, needs.water, 3);

		// Changes are clamped: energy stops at 100 and fulness at 0, and one second with empty
		// fulness costs 1 health.
		needs.ChangeStats(50f, 50f, -500f, 0f, 0f);
		Assert.Equal(100f, needs.energy);
		Assert.Equal(0f, needs.fulness);
		Frames(50);
		Assert.Equal(99f, needs.health, 3);
		needs.ChangeHealth(-500f);
		Assert.Equal(0f, needs.health);
	}

	[Fact]
	public void TutorialOpensOnceAndMissionShowsTheIntro()
	{
		gc.SwitchIntro(false);
		gc.OpenTutor();
		Assert.True(gc.tutor.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		gc.tutor.SetActive(false);
		gc.OpenTutor();
		Assert.False(gc.tutor.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		gc.LoadMission();
		Assert.True(gc.intro.activeSelf);
	}

	[Fact]
	public void StoryLeadsFromPartToShipToNextPartUntilTheLast()
	{
		gc.SwitchIntro(false);
		Frames(500);
		Assert.Equal(gc.historyStrings.Last(), gc.historyText.text);
		Assert.True(gc.pointingArrow.gameObject.activeSelf);

		string part = "CagePart1";
		// Each found part raises historyStringIndex to the count found, and a second part is
		// refused. Between parts, 250 frames point the arrow at the ship; after a visit there,
		// another 250 point it at a new part, which is looted next.
		for (int found = 1; found <= 3; found++)
		{
			Loot(part);
			Assert.Equal(found, gc.historyStringIndex);
			gc.LootTheItem(ItemType.CageDetails, 1);
			Assert.EndsWith("You can't pick up more than one part of a spaceship cage!\n", gc.lootJournal.text.text);
			Assert.Equal(found, gc.historyStringIndex);
			if (found == 3)
				break;
			Frames(250);
			Assert.Same(gc.raptorTransform, gc.pointingArrow.tar);
			Goto("Raptor");
			Frames(250);
			Assert.NotEqual(part, gc.pointingArrow.tar.name);
			part = gc.pointingArrow.tar.name;
		}
		Assert.True(gc.historyItemsGathered);
		Assert.False(gc.pointingArrow.gameObject.activeSelf);
	}

	[Fact]
	public void PhrasesPlayOnceShowAndHide()
	{
		gc.SwitchIntro(false);
		Goto("HistoryPlace");
		Assert.Equal(gc.historyStrings[0], gc.historyText.text);
		Assert.True(gc.historyText.transform.parent.gameObject.activeSelf);
		// With the text cleared, leaving and coming back must not show the phrase again.
		gc.historyText.text = "";
		Move(0f, 0f);
		Goto("HistoryPlace");
		Assert.Equal("", gc.historyText.text);

		gc.PlayPeriodicallyPhrase(HistoryState.Radio);
		Assert.False(gc.radioPeriodicallyTexts[0].activeSelf);
		// Only the Born phrase shows here, and 251 frames, just over five seconds, hide it again.
		gc.PlayPeriodicallyPhrase(HistoryState.Born);
		Assert.True(gc.bornPeriodicallyTexts[0].activeSelf);
		Frames(251);
		Assert.False(gc.bornPeriodicallyTexts[0].activeSelf);
	}

	[Fact]
	public void ShipWinsWithThePartsTheEngineAndAllFourFuel()
	{
		gc.SwitchIntro(false);
		gc.historyItemsGathered = true;
		Loot("SpaceEngine");
		// Three Fuel are not enough at the ship; the fourth brings the win screen and stops time.
		for (int i = 0; i < 3; i++)
			Loot("Fuel");
		Goto("Raptor");
		Assert.False(gc.ScreenWin.activeSelf);
		Loot("Fuel");
		Goto("Raptor");
		Assert.True(gc.ScreenWin.activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void MapSwapsViewsAndShopClosesAsCloseShopSays()
	{
		gc.SwitchIntro(false);
		gc.ShowHideMap(true);
		Assert.False(gc.GAME.activeSelf || gc.joystickImage.enabled);
		Assert.True(gc.minimapCamera.activeSelf);
		gc.ShowHideMap(false);
		Assert.True(gc.GAME.activeSelf && gc.joystickImage.enabled);
		Assert.False(gc.minimapCamera.activeSelf);

		// The first CloseShop opens the tutorial and stores money 25 in prefs; the second hides
		// GAME.
		Find("Shop").GetComponent<Shop>().money = 25;
		gc.CloseShop();
		Assert.True(gc.tutor.activeSelf);
		Assert.Equal(25, PlayerPrefs.GetInt("money"));
		gc.CloseShop();
		Assert.False(gc.GAME.activeSelf);
	}

	[Fact]
	public void MenuAndReplayKeepMagazinesAndMoneyForTheNextGame()
	{
		gc.playerWeapons.weapons[6].bulletsMag = 3;
		gc.playerController.money = 70;
		gc.LoadMenu();
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Object.FindObjectOfType<GameController>());

		PlayerPrefs.SetInt("LevelCurrent", 2);
		Application.LoadLevel("game");
		Frames(1);
		// The loaded level rebuilds the scene, so the controller is fetched again before checking
		// what carried over.
		gc = GameController.Instance;
		Assert.Equal(2, gc.currentLevel);
		Assert.Equal(3, gc.playerWeapons.weapons[6].bulletsMag);
		Assert.Equal("70", gc.playerController.scoreText.text);

		gc.playerController.money = 90;
		gc.Replay();
		Frames(1);
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Equal(90, GameController.Instance.playerController.money);
	}
}
