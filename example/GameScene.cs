/*
 * Build creates every object the game's scripts expect, in code: small helpers make named,
 * parented and positioned objects, then attach colliders, loot, recipes and animals. Build then
 * wires each component's fields to the objects and values those components read. The world is
 * flat, over one large ground box, and the UI parts sit under a single Canvas object. Some
 * finished objects go to EngineHost.KeepAsPrefab, and the values it returns are stored in prefab
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as its scene file would: one of each thing the game uses,
/// with every reference the scripts read set. Art is left blank.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Parents the object before setting its position, with worldPositionStays false, so x, y and z
	/// are local to the parent. Active is applied last, so an object built inactive still gets its
	/// parent and place.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Colliders default to triggers, which LootItem's trigger callbacks need; pass false for solid
	/// bodies such as the ground, the player and animals.
	/// </summary>
	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = true)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static Text Label(string name, Transform parent)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	static CraftingIngredient Item(ItemType type, int count)
	{
		return new CraftingIngredient { type = type, count = count };
	}

	/// <summary>
	/// Loot floats at height 1 inside a 2-unit trigger cube; finite false marks a source that stays
	/// after it is taken.
	/// </summary>
	static LootItem Loot(string name, ItemType type, float x, float z, bool finite = true)
	{
		var go = Make(name, null, x, 1f, z);
		Box(go, 2f, 2f, 2f);
		var loot = go.AddComponent<LootItem>();
		loot.type = type;
		loot.isFinite = finite;
		return loot;
	}

	/// <summary>
	/// Each recipe carries a Button because RecipesWindow sets that button's interactable flag from
	/// the backpack's contents.
	/// </summary>
	static CraftingRecipe Recipe(string name, Transform parent, ItemType result, params CraftingIngredient[] ingredients)
	{
		var go = Make(name, parent);
		go.AddComponent<Button>();
		var recipe = go.AddComponent<CraftingRecipe>();
		recipe.result = result;
		recipe.ingredients = ingredients;
		return recipe;
	}

	/// <summary>
	/// Animals get a solid box, a gravity-free rigidbody, 30 health, 10 damage and two meat as
	/// loot; Spine sits half a unit up and AttackPlace one unit ahead.
	/// </summary>
	static AnimalBotController Animal(string name, BotType type, float x, float z)
	{
		var go = Make(name, null, x, 1f, z);
		Box(go, 2f, 2f, 2f, false);
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<Animator>();
		var animal = go.AddComponent<AnimalBotController>();
		animal.type = type;
		animal.healthMax = 30;
		animal.damage = 10;
		animal.spine = Make("Spine", go.transform, 0f, 0.5f, 0f).transform;
		animal.attackingPlace = Make("AttackPlace", go.transform, 0f, 0f, 1f);
		animal.lootTypes = new[] { Item(ItemType.Meat, 2) };
		animal.soundAttack = new AudioClip { name = "bite" };
		animal.soundGetHit = new AudioClip { name = "hit" };
		animal.soundDeath = new AudioClip { name = "death" };
		return animal;
	}

	/// <summary>
	/// Each phrase starts hidden and shows its own name as its text; the array holds that one
	/// object.
	/// </summary>
	static GameObject[] Phrase(string name, Transform parent)
	{
		var phrase = Make(name, parent, active: false);
		phrase.AddComponent<Text>().text = name;
		phrase.AddComponent<HistoryPhraseRemove>();
		return new[] { phrase };
	}

	public static void Build()
	{
		// The ground is 1000 by 1000 and 1 thick, centered at y -0.5, so its top face is at y 0.
		Box(Make("Ground", null, 0f, -0.5f, 0f), 1000f, 1f, 1000f, false);
		Transform canvas = Make("Canvas").transform;

		var player = Make("FPSController", null, 0f, 1f, 0f);
		// The Player tag is what LootItem's trigger checks compare against.
		player.tag = "Player";
		Box(player, 1f, 2f, 1f, false);
		player.AddComponent<Rigidbody>().isKinematic = true;
		var playerController = player.AddComponent<PlayerController>();
		playerController.scoreText = Label("Score", canvas);
		var character = player.AddComponent<Player>();
		var weapons = player.AddComponent<WeaponController>();
		player.AddComponent<AnimationEventsHelper>().weaponController = weapons;
		weapons.weapons = new Weapon[7];
		// Weapon i gets ItemType i, so Weapon1 to Weapon7 cover Campfire through Fuel (values 0 to
		// 6), in the order WeaponController.Start reads the keys w1 to w7.
		for (int i = 0; i < 7; i++)
		{
			weapons.weapons[i] = Make("Weapon" + (i + 1), player.transform).AddComponent<Weapon>();
			weapons.weapons[i].itemType = (ItemType)i;
			weapons.weapons[i].bulletsMag = 10;
		}
		weapons.meleeTrigger = Box(Make("MeleeTrigger", player.transform, 0f, 0f, 1f), 1f, 1f, 1f);
		var cam = Make("Camera", player.transform, 0f, 0.6f, 0f);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The arrow starts inert: its collider and its forward force of 50 are off, and its body
		// is kinematic.
		var arrow = Make("Arrow", Make("ArrowHolder", cam.transform, 0f, 0f, 1.5f).transform);
		Box(arrow, 0.1f, 0.1f, 0.1f, false).enabled = false;
		var arrowBody = arrow.AddComponent<Rigidbody>();
		arrowBody.isKinematic = true;
		arrowBody.useGravity = false;
		var force = arrow.AddComponent<ConstantForce>();
		force.relativeForce = new Vector3(0f, 0f, 50f);
		force.enabled = false;
		arrow.AddComponent<Arrow>();

		var window = Make("InventoryWindow", canvas);
		weapons.inventoryWindow = window;
		var backpack = Make("Backpack", window.transform);
		backpack.AddComponent<InventoryBackpack>().gridLayoutGroup = backpack.AddComponent<GridLayoutGroup>();
		Make("HotPanel", canvas).AddComponent<InventoryHotPanel>();
		Make("Equipped", canvas).AddComponent<InventoryEquipped>();
		var recipes = Make("Recipes", window.transform).AddComponent<RecipesWindow>();
		// The campfire needs one wood and one stone; matches need two wood.
		recipes.recipes = new[]
		{
			Recipe("CampfireRecipe", recipes.transform, ItemType.Campfire, Item(ItemType.Wood, 1), Item(ItemType.Stone, 1)),
			Recipe("MatchesRecipe", recipes.transform, ItemType.Matches, Item(ItemType.Wood, 2))
		};
		var details = Make("RecipeDetails", window.transform).AddComponent<RecipeDetails>();
		// RecipeDetails starts on the campfire recipe.
		details.recipe = recipes.recipes[0];
		details.text = details.gameObject.AddComponent<Text>();
		var journal = Make("LootJournal", canvas).AddComponent<LootJournal>();
		journal.text = journal.gameObject.AddComponent<Text>();

		var setup = Make("ItemsSetup");
		setup.AddComponent<ItemsSetup>();
		// Adds one stats component per ItemType value, all on the ItemsSetup object, so ItemsSetup
		// can index them by type.
		foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
		{
			bool fried = type == ItemType.FriedMeat;
			// Meat and FriedMeat get FoodStats because eating reads food amounts; every other type
			// gets plain ItemStats.
			ItemStats stats = fried || type == ItemType.Meat ? setup.AddComponent<FoodStats>() : setup.AddComponent<ItemStats>();
			stats.type = type;
			// The regex puts a space before each capital that is not the first character, then
			// lowercases: FriedMeat becomes fried meat, and SpaceEngine becomes space engine.
			stats.itemName = Regex.Replace(type.ToString(), "(?<=.)([A-Z])", " $1").ToLower();
			if (stats is FoodStats food)
			{
				// Fried meat heals 10 and gives 15 energy and 30 fulness, at a cost of 5 water.
				// Raw meat costs 5 health for 5 energy and 15 fulness. oxygenAmount stays 0 for
				// both.
				food.healingAmount = fried ? 10f : -5f;
				food.energyAmount = fried ? 15f : 5f;
				food.fulnessAmount = fried ? 30f : 15f;
				food.waterAmount = fried ? -5f : 0f;
			}
		}

		// The shop view starts hidden; its money label lives under it, while the Shop component
		// sits on an object of its own.
		var shopView = Make("ShopView", canvas, active: false);
		var shop = Make("Shop").AddComponent<Shop>();
		shop.moneyText = Label("ShopMoney", shopView.transform);

		var gcObject = Make("GameController");
		var gc = gcObject.AddComponent<GameController>();
		gc.sound = gcObject.AddComponent<AudioSource>();
		gc.eatSound = new AudioClip { name = "eat" };
		gc.frySound = gcObject.AddComponent<AudioSource>();
		gc.playerTrf = player.transform;
		gc.playerController = playerController;
		gc.playerWeapons = weapons;
		gc.botsInRange = new List<Collider>();
		gc.lootsInRange = new List<Collider>();
		// Allows up to three bots, with a spawn attempt every 2 seconds, each within 10 units of
		// the center SpawnAnimalBot picks.
		gc.doMakeBots = true;
		gc.botMax = 3;
		gc.botAddDelay = 2f;
		gc.radius = 10f;
		gc.helpMessageTime = 10f;
		gc.GAME = Make("GAME", canvas);
		gc.SHOP = shopView;
		gc.intro = Make("Intro", canvas, active: false);
		gc.tutor = Make("Tutor", canvas, active: false);
		gc.ScreenWin = Make("ScreenWin", canvas, active: false);
		gc.minimapCamera = Make("MapCamera", canvas, active: false);
		gc.minimapCamera.AddComponent<Camera>();
		gc.joy2 = Make("Joystick", canvas);
		gc.joy2.AddComponent<Canvas>();
		gc.joystickImage = Make("Stick", gc.joy2.transform).AddComponent<Image>();
		gc.LootButton = Make("LootButton", canvas, active: false);
		gc.CookButton = Make("CookButton", canvas, active: false);
		gc.lootJournal = journal;
		gc.historyText = Label("HistoryText", Make("HistoryPanel", canvas, active: false).transform);
		// There are five story lines; historyMessages is four empty slots.
		gc.historyStrings = new[] { "Where am I? My ship is broken.", "A part of the ship's cage! Bring it to the ship.", "Another part. One more to find.", "The last part! Now the engine and the fuel.", "Find the parts of the spaceship cage!" };
		gc.historyMessages = new GameObject[4];
		// The three cage parts are CageDetails loot lying in a row at z 30, at x 0, 10 and 20.
		gc.historyTransforms = new[] { Loot("CagePart1", ItemType.CageDetails, 0f, 30f).transform, Loot("CagePart2", ItemType.CageDetails, 10f, 30f).transform, Loot("CagePart3", ItemType.CageDetails, 20f, 30f).transform };
		gc.pointingArrow = Make("PointingArrow", player.transform, 0f, 1.5f, 0f, false).AddComponent<PointingArrow>();
		// One phrase list for each of HistoryState's four stages.
		gc.bornPeriodicallyTexts = Phrase("BornPhrase", canvas);
		gc.townSignPeriodicallyTexts = Phrase("SignPhrase", canvas);
		gc.newspaperPeriodicallyTexts = Phrase("NewspaperPhrase", canvas);
		gc.radioPeriodicallyTexts = Phrase("RadioPhrase", canvas);
		gc.startingItems = new[] { Item(ItemType.Campfire, 1), Item(ItemType.Matches, 1) };

		var fire = Make("Fireplace");
		Box(fire, 3f, 2f, 3f);
		var fireScript = fire.AddComponent<FireLightScript>();
		// The fireplace template starts unlit: its light script is disabled and its flames and bot
		// border are hidden. The border is a 12 by 12 trigger tagged botBorder.
		fireScript.enabled = false;
		fireScript.fireLight = Make("FireLight", fire.transform, 0f, 1f, 0f).AddComponent<Light>();
		fireScript.fireObjects = new[] { Make("Flames", fire.transform, active: false) };
		var border = Make("BotBorder", fire.transform, active: false);
		border.tag = "botBorder";
		fireScript.botBorder = Box(border, 12f, 4f, 12f);
		gc.fireplacePrefab = EngineHost.KeepAsPrefab(fire);

		// Pickups line up along z 0 every 4 units from x 10. The four fuel cans follow at x 30 to
		// 42, and the wood pile at x 50 never runs out.
		Loot("Wood", ItemType.Wood, 10f, 0f);
		Loot("Stone", ItemType.Stone, 14f, 0f);
		Loot("Matches", ItemType.Matches, 18f, 0f);
		Loot("Meat", ItemType.Meat, 22f, 0f);
		Loot("SpaceEngine", ItemType.SpaceEngine, 26f, 0f);
		for (int i = 0; i < 4; i++)
			Loot("Fuel", ItemType.Fuel, 30f + 4f * i, 0f);
		Loot("WoodPile", ItemType.Wood, 50f, 0f, false);
		var place = Make("HistoryPlace", null, -10f, 1f, 0f);
		Box(place, 2f, 2f, 2f);
		place.AddComponent<HistoryPlace>().itemType = ItemType.CageDetails;

		var raptor = Make("Raptor", null, 0f, 1f, -30f);
		Box(raptor, 6f, 4f, 6f);
		raptor.AddComponent<AnimateSpaceRaptor>();
		// The raptor's 6-unit trigger takes cage parts, as does HistoryPlace at x -10.
		raptor.AddComponent<ConsumeItemAtPlace>().itemType = ItemType.CageDetails;
		gc.raptorTransform = raptor.transform;

		var animal = Animal("Animal", BotType.Animal, 0f, 0f);
		animal.tag = "Animal";
		animal.lootPrefab = EngineHost.KeepAsPrefab(Loot("MeatLoot", ItemType.Meat, 0f, 0f).gameObject);
		// The first animal becomes the template that the spawn point at z 60 copies.
		Make("SpawnPoint", null, 0f, 1f, 60f).AddComponent<SpawnAnimalBot>().animalPrefab = EngineHost.KeepAsPrefab(animal.gameObject);
		Animal("BotFish", BotType.Fish, -20f, 60f);

		Make("SaveAndLoad").AddComponent<SaveAndLoad>();
		var spawner = Make("MySpawner").AddComponent<MySpawner>();
		spawner.target = player.transform;
		spawner.createMesh = new Mesh();
		spawner.prefab = EngineHost.KeepAsPrefab(Make("Crate"));
		Make("CamSwipe").AddComponent<CamSwipe>();
		var coin = Make("Coin", null, 0f, 1f, -10f);
		Box(coin, 1f, 1f, 1f);
		coin.AddComponent<Coin>().addMoney = 10;
		Make("sndCoin").AddComponent<AudioSource>();
		Make("sndHealthPack").AddComponent<AudioSource>();
		var pack = Make("HealthPack", null, 0f, 1f, -14f).AddComponent<HealthPack>();
		// The health pack adds 50 and is tied to the player's Player component and transform.
		pack.addH = 50;
		pack.player = character;
		pack.pos = player.transform;
		var changer = Make("MaterialChanger");
		changer.AddComponent<MaterialChanger>().meshObj = changer.AddComponent<SkinnedMeshRenderer>();
		var rocks = Make("Rocks");
		Make("Rock", rocks.transform);
		Make("Pickup").AddComponent<pickup>().parents = new[] { rocks.transform };
		var barrel = Make("Barrel", null, 5f, 1f, -5f);
		Box(barrel, 1f, 1f, 1f, false);
		barrel.AddComponent<Rigidbody>().useGravity = false;
		barrel.AddComponent<BreakableRigidbody>();
		// The turret and the helicopter share one bullet template, copied each time fireturrel's
		// timer reaches fireRate.
		var bullet = EngineHost.KeepAsPrefab(Make("Bullet"));
		var turret = Make("Turret", null, 30f, 1f, -30f);
		turret.AddComponent<fireturrel>().bullet = bullet;
		turret.AddComponent<rotateTurrel>();
		var helicopter = Make("Helicopter", null, -30f, 20f, -30f);
		helicopter.AddComponent<helicfire>().bullet = bullet;
		helicopter.AddComponent<helicmove>();
	}
}
