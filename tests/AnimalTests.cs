/*
 * Exercises the animal bots in a fresh scene. The constructor closes the intro and runs 101
 * frames, about two seconds of game time, so that exactly one animal exists before each test;
 * Single throws otherwise. Each test then places, hurts or switches that animal directly and steps
 * frames. The results are read from the player's data, the static bot list and the scene's
 * objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AnimalTests : Game
{
	AnimalBotController animal;

	public AnimalTests()
	{
		gc.SwitchIntro(false);
		Frames(101);
		animal = SpawnAnimalBot.Bots.Single();
	}

	[Fact]
	public void SpawnPointFillsUpToBotMaxAndAnimalsWander()
	{
		Vector3 start = animal.transform.position;
		// 500 frames are ten seconds at 0.02 s each; by then the test expects three animals, all
		// tied to the one SpawnPoint.
		Frames(500);
		Assert.Equal(3, gc.botNum);
		Assert.Equal(3, SpawnAnimalBot.Bots.Count(a => a.parentSpawnPoint == Find("SpawnPoint").GetComponent<SpawnAnimalBot>()));
		Assert.NotEqual(start, animal.transform.position);
	}

	[Fact]
	public void HurtNearItsSpawnPointACalmAnimalChasesAndBites()
	{
		// Stands the player 8 units from the animal along z, so the hurt animal has someone close
		// by to chase.
		Move(animal.transform.position.x, animal.transform.position.z - 8f);
		animal.GetHit(5);
		// Steps up to 3000 frames, one minute, and stops on the first frame the player loses
		// health. The bite must cost 5 to 10, and no second bite may land in the next 25 frames.
		for (int i = 0; i < 3000 && gc.playerData.health == 100f; i++)
			Frames(1);
		Assert.Equal(BotAggressiveness.Aggressive, animal.isAggressive);
		Assert.InRange(100f - gc.playerData.health, 5f, 10f);
		float bitten = gc.playerData.health;
		Frames(25);
		Assert.Equal(bitten, gc.playerData.health);
	}

	[Fact]
	public void AggressivenessSwitchesByDistanceFromTheSpawnPoint()
	{
		animal.isAggressive = BotAggressiveness.Weak;
		animal.GetHit(1);
		Frames(1);
		Assert.Equal(BotAggressiveness.Flee, animal.isAggressive);
		animal.isAggressive = BotAggressiveness.Aggressive;
		animal.transform.position = new Vector3(0f, 1f, -20f);
		Frames(1);
		Assert.Equal(BotAggressiveness.Calm, animal.isAggressive);
	}

	[Fact]
	public void CalmAnimalTurnsAwayFromThePlayer()
	{
		// If forward were exactly opposite to toPlayer, the sum would be zero, so a magnitude
		// under 0.1 means the animal faces away.
		animal.transform.position = new Vector3(10f, 1f, 10f);
		Frames(1);
		Vector3 toPlayer = (Find("FPSController").transform.position - animal.transform.position).normalized;
		Assert.True((animal.transform.forward + toPlayer).magnitude < 0.1f);
	}

	[Fact]
	public void FarAnimalsGoAndDeadOnesCountAKillAndGiveTheirLoot()
	{
		animal.transform.position = new Vector3(0f, 1f, 200f);
		Frames(1);
		Assert.True(animal == null);
		Assert.Empty(SpawnAnimalBot.Bots);

		// 100 more frames let the spawn point make one replacement, and Single requires it to be
		// the only bot.
		Frames(100);
		var prey = SpawnAnimalBot.Bots.Single();
		prey.GetHit(100);
		Frames(1);
		Assert.Equal(1, gc.playerData.counterKilled[(int)BotType.Animal]);
		Assert.Equal(2, Held(ItemType.Meat));
		Frames(100);
		var other = SpawnAnimalBot.Bots.Last();
		// With pickLootIntoInventory off, the loot stays in the scene as MeatLoot(Clone) and the
		// held Meat stays at 2.
		other.pickLootIntoInventory = false;
		other.GetHit(100);
		Frames(1);
		Assert.Contains(Object.FindObjectsOfType<LootItem>(), l => l.name == "MeatLoot(Clone)");
		Assert.Equal(2, Held(ItemType.Meat));
		Frames(500);
		Assert.True(prey == null);

		var fish = Find("BotFish").GetComponent<AnimalBotController>();
		fish.GetHit(100);
		Frames(1);
		Assert.True(fish == null);
		Assert.Equal(1, gc.playerData.counterKilled[(int)BotType.Fish]);
	}

	[Fact]
	public void LitFireBorderTurnsAnimalsBack()
	{
		gc.UseItem(ItemType.Campfire);
		Frames(1);
		gc.UseItem(ItemType.Matches);
		animal.transform.rotation = Quaternion.identity;
		// The animal faces +z six units from the fire, and the player is sent far away. After one
		// frame its yaw must be 180, compared to one decimal place.
		animal.transform.position = new Vector3(0f, 1f, 6f);
		Move(0f, -60f);
		Assert.Equal(180f, animal.transform.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void ArrowFliesAlongTheAimIntoAnAnimalHurtsItAndSticks()
	{
		animal.transform.position = new Vector3(0f, 1f, 8f);
		// Held to the side, the bow must aim at the nearest hit, not CagePart1 behind the animal.
		Find("ArrowHolder").transform.localPosition = new Vector3(2f, 0f, 1.5f);
		var arrow = Find("Arrow").GetComponent<Arrow>();
		arrow.Shoot();
		Frames(60);
		Assert.True(arrow.hasHit);
		Assert.Same(animal.spine, arrow.transform.parent);
		Assert.InRange(animal.healthCurrent, 11, 20);
	}

	[Fact]
	public void TurnEverythingOnSwitchesBotsAnimalsTurretsAndHelicopters()
	{
		var helicopter = Find("Helicopter").transform;
		// Switched off, the helicopter keeps its place over a frame and the player, animal and
		// turrets stop; switched on again, the helicopter moves within one frame.
		gc.TurnEverythingOn(false);
		Vector3 place = helicopter.position;
		Frames(1);
		Assert.Equal(place, helicopter.position);
		Assert.False(Find("FPSController").GetComponent<Player>().enabled || animal.isAlive);
		Assert.DoesNotContain(Object.FindObjectsOfType<fireturrel>(), t => t.isActive);
		Assert.False(Find("Turret").GetComponent<rotateTurrel>().isActive);

		gc.TurnEverythingOn(true);
		Frames(1);
		Assert.NotEqual(place, helicopter.position);
		Assert.True(animal.isAlive && Find("Turret").GetComponent<rotateTurrel>().isActive);
	}
}
