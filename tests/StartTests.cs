/*
 * Checks the state the start program leaves: the intro shown, time stopped, and one Campfire and
 * one Matches held. It also checks that Program.Run text commands drive the game and answer
 * unknown names and commands with messages.
 */
using UnityEngine;
using Xunit;

public class StartTests : Game
{
	[Fact]
	public void StartGrantsItemsShowsIntroPausedAndClosingItPlays()
	{
		Assert.Equal(1, Held(ItemType.Campfire));
		Assert.Equal(1, Held(ItemType.Matches));
		Assert.True(gc.intro.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(GameState.Pause, gc.playerData.gameState);

		gc.SwitchIntro(false);
		Assert.False(gc.intro.activeSelf);
		Assert.True(gc.GAME.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(HistoryState.Born, gc.playerData.historyState);
	}

	[Fact]
	public void CommandsPlayTheGame()
	{
		Assert.Equal("done", Program.Run("call GameController GameController SwitchIntro false"));
		// Wood stands at (10, 1, 0), so goto reports that place.
		Assert.Equal("player at (10.0, 1.0, 0.0)", Program.Run("goto Wood"));
		Program.Run("frames 1");
		Program.Run("call GameController GameController LootTheItem");
		Assert.Contains("backpack: Campfire x1, Matches x1, Wood x1", Program.Run("show"));
		Assert.Equal("can't: Nowhere is not there", Program.Run("goto Nowhere"));
		Assert.Equal("unknown command: fly", Program.Run("fly"));
	}
}
