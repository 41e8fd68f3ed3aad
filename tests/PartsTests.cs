/*
 * Covers the smaller scripts on a fresh scene: swipe logging through text commands, the spawner,
 * coin and health pack pickups, ship bobbing, the material swap, detaching a pickup and turning
 * off the melee trigger.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests : Game
{
	[Fact]
	public void OneFingerSwipesLongerThanAFifthOfTheScreenAreLogged()
	{
		// Debug.Log writes to the console, so swapping the writer captures the swipe lines; the
		// writer is restored before the asserts.
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		// Each swipe is start x y, then end x y. The first four travel 800 pixels and the last
		// only 100 by 50, too short to log. The expected dv of (0, −800) is the last long swipe's
		// move from y 900 to 100.
		foreach (string swipe in new[] { "100 500 900 500", "900 500 100 500", "500 100 500 900", "500 900 500 100", "500 500 600 550" })
			Program.Run("swipe " + swipe);
		Console.SetOut(console);
		Assert.Equal(new[] { "Right Swipe", "Left Swipe", "Up Swipe", "Down Swipe" }, log.ToString().Split('\n').Where(l => l.EndsWith("Swipe")));
		Assert.Equal(new Vector2(0f, -800f), Find("CamSwipe").GetComponent<CamSwipe>().dv);
	}

	[Fact]
	public void SpawnerDropsObjectsOnlyWhilePlayingAndShowsItsCount()
	{
		// The counter is static and outlives a scene, so it is zeroed first; while the intro
		// pauses play, 300 frames spawn nothing.
		MySpawner.numberSpawned = 0;
		Frames(300);
		Assert.Equal(0, MySpawner.numberSpawned);
		gc.SwitchIntro(false);
		Frames(300);
		Assert.True(MySpawner.numberSpawned > 0);
		Assert.Contains(MySpawner.numberSpawned.ToString(), GUILayout.labels);
		Assert.Contains(EngineHost.objects, g => g.name == "Crate(Clone)" || g.GetComponent<ColorMe>() != null);
	}

	[Fact]
	public void CoinAddsMoneyAndHealthPackAddsHealthUpTo1000()
	{
		gc.SwitchIntro(false);
		Goto("Coin");
		Assert.Equal("10", gc.playerController.scoreText.text);
		Assert.True(Find("sndCoin").GetComponent<AudioSource>().isPlaying);
		Assert.DoesNotContain(EngineHost.objects, g => g.name == "Coin");

		var player = Find("FPSController").GetComponent<Player>();
		// 980 plus the pack is capped at 1000.
		player.health = 980;
		Goto("HealthPack");
		Frames(10);
		Assert.Equal(1000, player.health);
		Assert.True(Find("sndHealthPack").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ShipBobsPickupDetachesAndMeleeTriggerTurnsOff()
	{
		gc.SwitchIntro(false);
		Transform ship = Find("Raptor").transform;
		Vector3 start = ship.position;
		Frames(200);
		Assert.InRange(Vector3.Distance(start, ship.position), 0.001f, 1f);

		var material = new Material(null);
		Find("MaterialChanger").GetComponent<MaterialChanger>().ChandeMaterial(material);
		Assert.Same(material, Find("MaterialChanger").GetComponent<SkinnedMeshRenderer>().material);

		Find("Pickup").GetComponent<pickup>().start = true;
		Frames(1);
		Assert.DoesNotContain(EngineHost.objects, g => g.name == "Rocks");
		Assert.Null(Find("Rock").transform.parent);

		Find("FPSController").GetComponent<AnimationEventsHelper>().MeleeTriggerOff();
		Assert.False(gc.playerWeapons.meleeTrigger.enabled);
	}
}
