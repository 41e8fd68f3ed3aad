/*
 * Central scene controller that holds references to UI, player and inventory objects and routes
 * gameplay actions through them. Looting adds counts to InventoryBackpack and then refreshes the
 * hot panel, recipe details, recipe window and loot journal. Consuming removes one unit and
 * refreshes the same views, and crafting and cooking are built from these two steps. Picking up
 * CageDetails advances historyStringIndex, which SlowUpdate reads every slowRepeatRate seconds to
 * repeat a help message or aim the pointing arrow. SetPause keeps Time.timeScale,
 * playerData.gameState and the joystick's visibility together, and the intro, tutor and shop
 * screens all go through it.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
[RequireComponent (typeof(PlayerData))]
public class GameController : MonoBehaviour {

	[DoNotSerialize]
	public static GameController Instance
	{
		// On first access this looks for an existing GameController in the scene. If there is
		// none, it creates a new GameObject and adds one, so the getter always hands back an
		// instance, which is cached in the static field.
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<GameController>();
				if (instance == null)
				{
					GameObject go = new GameObject("GameController");

					instance = go.AddComponent<GameController>();
				}
			}
			return instance;
		}
	}

	[DoNotSerialize]
	private static GameController instance;

	[DoNotSerialize]
	public AudioClip eatSound;
	
	[DoNotSerialize]
	public AudioSource sound;

	[DoNotSerialize]
	public bool doPlayIntro = true;

	[DoNotSerialize]
	public List<Collider> botsInRange;
	[DoNotSerialize]
	public List<Collider> lootsInRange;
	[DoNotSerialize]
	public GameObject LootButton;
	[DoNotSerialize]
	public FireLightScript fireInRange;

	[DoNotSerialize]
	public Transform playerTrf;
	[DoNotSerialize]
	public PlayerController playerController;
	[DoNotSerialize]
	public WeaponController playerWeapons;
	[DoNotSerialize]
	public PlayerData playerData;

	[DoNotSerialize]
	public bool doMakeBots;
	[DoNotSerialize]
	public int botMax;
	[DoNotSerialize]
	public int botNum;
	[DoNotSerialize]
	public bool MakeBotArroundPlayer;
	[DoNotSerialize]
	public float botAddDelay;

	[DoNotSerialize]
	public float radius;
	
	[DoNotSerialize]
	public int currentLevel;

	[DoNotSerialize]
	public GameObject[] missions;
	[DoNotSerialize]
	public GameObject ScreenWin;
	[DoNotSerialize]
	public GameObject ScreenLose;
	
	[DoNotSerialize]
	public Text MissionInfo;
	[DoNotSerialize]
	public GameObject tutor;
	[DoNotSerialize]
	public GameObject intro;

	[DoNotSerialize]
	public bool doResetPlayerPrefs;
	[DoNotSerialize]
	private bool tutorOpened;
	
	[DoNotSerialize]
	public GameObject GAME;
	[DoNotSerialize]
	public GameObject SHOP;
	[DoNotSerialize]
	public bool shopOpened;
	
	[DoNotSerialize]
	public GameObject joy2;
	[DoNotSerialize]
	public Image joystickImage;
	[DoNotSerialize]
	public Text miss1;
	[DoNotSerialize]
	public Text miss2;
	[DoNotSerialize]
	public GameObject miss;

	[DoNotSerialize]
	public GameObject[] historyMessages = new GameObject[System.Enum.GetNames(typeof(ItemType)).Length];
	[DoNotSerialize]
	public bool repeatHelpMessages = true;
	[DoNotSerialize]
	public float slowRepeatRate = 5.0f;
	[DoNotSerialize]
	public float helpMessageTime = 45f;
	[DoNotSerialize]
	public string[] historyStrings;
	public bool historyItemsGathered;
	public int historyStringIndex;
	/// <summary>
	/// Index into historyTransforms of the arrow's current target, rolled again at random on each
	/// cage pickup.
	/// </summary>
	public int historyTransformIndex;
	[DoNotSerialize]
	public Text historyText;
	public Transform[] historyTransforms;
	[DoNotSerialize]
	public Transform raptorTransform;
	[DoNotSerialize]
	public PointingArrow pointingArrow;

	[DoNotSerialize]
	public bool sunglassesUsed;
	[DoNotSerialize]
	public bool townSignUsed;
	[DoNotSerialize]
	public bool newspaperUsed;
	[DoNotSerialize]
	public bool radioUsed;
	[DoNotSerialize]
	public bool antiradUsed;
	[DoNotSerialize]
	public bool portalAreaUsed;
	[DoNotSerialize]
	public bool caveAreaUsed;
	[DoNotSerialize]
	public bool woodTaken;
	[DoNotSerialize]
	public bool stoneTaken;

	[DoNotSerialize]
	public GameObject newspaperObject;
	[DoNotSerialize]
	public GameObject radioObject;
	[DoNotSerialize]
	public GameObject antiradObject;
	[DoNotSerialize]
	public GameObject minimapCamera;
	[DoNotSerialize]
	public GameObject portal;
	[DoNotSerialize]
	public GameObject glasses;

/// <summary>
/// Seconds left before SlowUpdate repeats the help message; it only counts down in slowRepeatRate
/// steps.
/// </summary>
[DoNotSerialize]
private float helpMessageTimer;

[DoNotSerialize]
public GameObject[] bornPeriodicallyTexts;
[DoNotSerialize]
public GameObject[] townSignPeriodicallyTexts;
[DoNotSerialize]
public GameObject[] newspaperPeriodicallyTexts;
[DoNotSerialize]
public GameObject[] radioPeriodicallyTexts;

	[DoNotSerialize]
	public GameObject fireplacePrefab;

[DoNotSerialize]
public string lootPhraseFormat = "You picked up a {0}";

[DoNotSerialize]
public CraftingIngredient[] startingItems;
[DoNotSerialize]
public ItemType startingEquippedWeapon;
[DoNotSerialize]
public bool autoLoad = true;
[DoNotSerialize]
public bool canKindleFire;
[DoNotSerialize]
public bool canCook;

[DoNotSerialize]
public GameObject CookButton;
[DoNotSerialize]
public AudioSource frySound;
[DoNotSerialize]
public LootJournal lootJournal;

	/// <summary>
	/// Runs before Start, so playerData is wired into playerController before anything reads it.
	/// For that, playerController must already be assigned in the inspector.
	/// </summary>
	private void Awake()
	{
		if (doResetPlayerPrefs) PlayerPrefs.DeleteAll();
		playerData = GetComponent<PlayerData>();
		playerController.playerData = playerData;
		if (sound == null)
		{
			sound = GetComponent<AudioSource>();
		}
		helpMessageTimer = helpMessageTime;
	}

	// Use this for initialization
	void Start () {

		// The level defaults to 1 when no saved LevelCurrent key exists.
		currentLevel = PlayerPrefs.HasKey("LevelCurrent") ? PlayerPrefs.GetInt("LevelCurrent") : 1;
		Debug.LogWarning("Loaded Level: " + currentLevel);

		// Starting items go through the normal loot path, so the inventory views and loot journal
		// update as they would for a pickup.
		if(startingItems != null && startingItems.Length > 0)
		{
			foreach(var item in startingItems)
			{
				LootTheItem(item.type, item.count);
			}
			
			playerWeapons.CloseInventory();
		}

		// The first call comes after one full interval, not at once.
		InvokeRepeating("SlowUpdate", slowRepeatRate, slowRepeatRate);	// This is to prevent expensive functions being called every frame
		if(doPlayIntro)
		{
			SwitchIntro(true);
		}

		if(autoLoad)
		{
			// Saved data is loaded last, after the starting items and the intro.
			SaveAndLoad.Instance.Load();
		}
	}
	
	void FixedUpdate()
	{
		// Stats update at the fixed physics rate, which stops while timeScale is 0.
		playerData.UpdateStats();
	}
	
	void SlowUpdate()
	{
		// Skipped while paused, since SetPause sets timeScale to 0.
		if (Time.timeScale > 0)
		{
// Before any cage part is found, the timer counts down: with the defaults 45 and 5 it reaches 0 on
// the ninth call, then shows the last history string, shows the arrow and resets to 45.
if (repeatHelpMessages && historyStringIndex == 0)
	{
	helpMessageTimer -= slowRepeatRate;
	if (helpMessageTimer <= 0)
		{
		helpMessageTimer = helpMessageTime;

		historyText.text = historyStrings.Last();
		historyText.transform.parent.gameObject.SetActive(true);

	if (!pointingArrow.gameObject.activeInHierarchy)
		pointingArrow.gameObject.SetActive(true);

		}
	}
	
	// Once a part has been looted, the arrow points at the raptor while a CageDetails is held, and
	// otherwise at the random history transform chosen in LootTheItem.
	if (historyStringIndex > 0)
		{
	// This is the laser pointer toward the space ship fragments
	if (!pointingArrow.gameObject.activeInHierarchy)
		pointingArrow.gameObject.SetActive(true);
			

		if (!InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.CageDetails))
			pointingArrow.tar = historyTransforms[historyTransformIndex];
		else
			pointingArrow.tar = raptorTransform;

		}
	}
}

/// <summary>
/// Picks the phrase set for the given history state and activates one random entry from it. Radio
/// phrases play only after portalAreaUsed is set, and any other state plays nothing.
/// </summary>
public void PlayPeriodicallyPhrase(HistoryState state)
{
GameObject[] textArray;
switch (state)
	{
	case HistoryState.Born: 	textArray = bornPeriodicallyTexts; break;
	case HistoryState.Sign: 	textArray = townSignPeriodicallyTexts; break;
	case HistoryState.Newspaper: 	textArray = newspaperPeriodicallyTexts; break;
	case HistoryState.Radio: 	if (!portalAreaUsed) return; textArray = radioPeriodicallyTexts; break;
	default: return;
	}

int num = textArray.Length;
if (num > 0)
	{
	// Random.value can return 1.0, which gives num, so that case is clamped to the last index;
	// with num 4 the result is always 0 to 3.
	int lastOne = (int) (UnityEngine.Random.value * num);
	if (lastOne == num)
		lastOne = num-1;
	textArray[lastOne].SetActive(true);
	}
}

/// <summary>
/// Does nothing without a minimap camera. Showing the map hides GAME and the joystick, and hiding
/// it brings both back.
/// </summary>
public void ShowHideMap(bool on)
{	
	if (minimapCamera == null)
		return;
	GAME.SetActive(!on);
	minimapCamera.SetActive(on);
	if (on == true)
	{
		HideJOY();
	}
	else
	{
		ShowJOY();
	}
}

	/// <summary>
	/// Acts only when Meat is in the backpack and canCook is set. It adds one FriedMeat before
	/// consuming one Meat.
	/// </summary>
	public void Cook()
	{
		bool cook = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Meat);
		
		if (cook)
		{
			if (canCook)
			{
				LootTheItem(ItemType.FriedMeat, 1);
				ConsumeItem(ItemType.Meat);
				playerWeapons.CloseInventory();
				if (frySound != null)
					frySound.Play();
			}
		}
	}

	public void UseItem(int type)
	{
		// Casts the integer to ItemType and forwards it to the enum overload.
		UseItem((ItemType) type);
	}

	/// <summary>
	/// Grants the result first, then consumes each ingredient one unit at a time; a recipe needing
	/// 2 Wood and 1 Stone makes three ConsumeItem calls.
	/// </summary>
	public void CraftItem(CraftingRecipe craftingRecipe)
	{
		LootTheItem(craftingRecipe.result, craftingRecipe.resultCount);

		foreach(var requirement in craftingRecipe.ingredients)
		{
			for(var i = 0; i < requirement.count; i ++)
			{
				ConsumeItem(requirement.type);
			}
		}
	}

	/// <summary>
	/// Campfire, and Wood or Stone, place fireplacePrefab one unit ahead of the ground point hit by
	/// a ray cast down from the player; if the ray hits nothing, nothing is placed or consumed.
	/// Wood or Stone needs both items in the backpack and uses one of each. Matches light the fire
	/// in range only when canKindleFire is set, and other types do nothing.
	/// </summary>
	public void UseItem(ItemType type)
	{
		switch (type)
		{
			case ItemType.Campfire:
				RaycastHit hit;
				if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
				{
					Object.Instantiate(fireplacePrefab, hit.point + playerController.transform.forward, Quaternion.identity);
					ConsumeItem(ItemType.Campfire);
				}
				break;
			case ItemType.Wood:
			case ItemType.Stone:
				bool doWood = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Wood);
				bool doStone = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Stone);
				if (doWood && doStone)
					if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
					{
						Object.Instantiate(fireplacePrefab, hit.point + playerController.transform.forward, Quaternion.identity);
						ConsumeItem(ItemType.Wood);
						ConsumeItem(ItemType.Stone);
						playerWeapons.CloseInventory();
					}
				break;

			case ItemType.Matches:
				if (canKindleFire)
				{
					if (fireInRange != null)
					{
						fireInRange.enabled = true;
						playerWeapons.CloseInventory();
					}
				}
				break;
		}
	}

public void PlayItemPhrase(int type)
{
	PlayItemPhrase((ItemType) type);
}

	/// <summary>
	/// Only CageDetails has a phrase: it shows the history string at the current
	/// historyStringIndex, which moves up by one for each cage part looted.
	/// </summary>
	public void PlayItemPhrase(ItemType type)
	{
		switch (type)
		{
			case ItemType.CageDetails:
				historyText.text = historyStrings[historyStringIndex];
				historyText.transform.parent.gameObject.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Called with a collider entering or leaving loot range; the list holds each collider at most
	/// once.
	/// </summary>
	public void ProcessLoot(Collider other, bool isEnter)
	{
		// The loot button stays while other live loot is still in range.
		LootButton.SetActive(isEnter || lootsInRange.Any(l => l != null && l != other));
		// Duplicates are not added, and removing a collider that is absent does nothing.
		if (isEnter)
		{
			if (!lootsInRange.Contains(other))
			{
				lootsInRange.Add(other);
			}
		}
		else if (lootsInRange.Contains(other))
		{
			lootsInRange.Remove(other);
		}
	}

	/// <summary>
	/// Takes the first non-null collider in range and loots its LootItem if it has one. The
	/// collider is removed and destroyed when it has no LootItem or is finite, while non-finite
	/// loot stays for repeated pickup. If only null entries remain, the list is cleared and the
	/// button hidden.
	/// </summary>
	public void LootTheItem()
	{
		if(lootsInRange.Count(l => l != null) > 0)
		{
			var item = lootsInRange.FirstOrDefault(l => l != null);
			var thing = item.GetComponent<LootItem>();

			if(thing != null)
			{
				LootTheItem(thing);
			}

			if(!thing || thing.isFinite)
			{
				if(lootsInRange.Contains(item))
				{
					lootsInRange.Remove(item); 
				}

				Destroy(item.gameObject);
			}

			if(lootsInRange.Count <= 0)
			{
				LootButton.SetActive(false);
			}
		}
		else
		{
			LootButton.SetActive(false);
			lootsInRange.Clear();
		}
	}

	/// <summary>
	/// Only one CageDetails can be held at a time, and a second is refused with a journal message.
	/// </summary>
	public void LootTheItem(ItemType type, int count)
	{
		if (type == ItemType.CageDetails)
		{
			if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type))
			{
				lootJournal.AddText("You can't pick up more than one part of a spaceship cage!", true);
				return;
			}
			
			// Each accepted part advances the index. Until it reaches historyMessages.Length - 1,
			// a new non-null transform different from the last is picked at random; with 5
			// messages, the fourth part gives 4 and marks everything gathered. The retry loop
			// needs at least two non-null transforms to end.
			historyStringIndex += 1;
			if (historyStringIndex < historyMessages.Length - 1)
			{
				int oldTransformIndex = historyTransformIndex;
				do { historyTransformIndex = UnityEngine.Random.Range (0, historyTransforms.Length); }
				while (historyTransforms[historyTransformIndex] == null || historyTransformIndex == oldTransformIndex);
			}
			else
			{
				historyItemsGathered = true;
				if (pointingArrow.gameObject.activeInHierarchy)
					pointingArrow.gameObject.SetActive(false);
			}
		}

		// This will automatically *Rebuild* the grid
		InventoryBackpack.Instance.gridLayoutGroup.enabled = true;

		// The new total is the existing count plus count, or count alone for a new type, and it
		// goes to both the backpack and the hot panel as an absolute value.
		int itemCount;
		if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type))
		{
			itemCount = InventoryBackpack.Instance.itemsDictionary[type].count + count;
		}
		else itemCount = count;

		InventoryBackpack.Instance.UpdateItemCount(type, itemCount);

		// This will automatically rebuild the hot panel
		InventoryHotPanel.Instance.UpdateItemCount(type, itemCount);
		
		// This will automatically *Rebuild* the recipe details
		RecipeDetails.Instance.UpdateCount();
		
		// The Recipe Grid is smarter and is built to incorporate all of the recipes from the get-go so only needs to be Updated without Rebuilding
		RecipesWindow.Instance.UpdateAvailability();

		// The {0} in lootPhraseFormat receives the item's display name from ItemsSetup, so the
		// type must be registered there.
		lootJournal.AddText(string.Format(lootPhraseFormat, ItemsSetup.Instance.itemsDictionary[type].itemName), true);
	}

	public void UpdateItems()
	{
		
	}

	public void LootTheItem(LootItem item)
	{
		LootTheItem(item.type, item.count);
	}

	/// <summary>
	/// Removes one unit only when the type is present with a positive count, and returns false
	/// otherwise so callers such as Eat can tell whether anything was used. The hot panel gets the
	/// decremented count, read before RemoveItem.
	/// </summary>
	public bool ConsumeItem(ItemType type)
	{
		if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type) && InventoryBackpack.Instance.itemsDictionary[type].count > 0)
		{
			int newCount = InventoryBackpack.Instance.itemsDictionary[type].count;
			newCount -= 1;

			InventoryBackpack.Instance.RemoveItem(type);
			InventoryHotPanel.Instance.UpdateItemCount(type, newCount);

			// This will automatically *Rebuild* the recipe details
			RecipeDetails.Instance.UpdateCount();
			
			// The Recipe Grid is smarter and is built to incorporate all of the recipes from the get-go so only needs to be Updated without Rebuilding
			RecipesWindow.Instance.UpdateAvailability();
			
			Debug.Log("Consume Item: " + type);
			return true;
		}

		return false;
	}
	public bool ConsumeItem(int ind)	{ return ConsumeItem((ItemType) ind); }

	/// <summary>
	/// Works on playerData.counterGathered, indexed by the item type's integer value, instead of
	/// the backpack, and never goes below zero.
	/// </summary>
	public bool ConsumeItem(LootItem item)
	{
		if (playerData.counterGathered[(int) item.type] > 0)
		{
			playerData.counterGathered[(int) item.type] -= 1;
			UpdateInventoryCount(item);

			Debug.Log("Consume Item: " + item.type);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Clones the backpack's InventoryItem into the equipped inventory with its parentInventory
	/// pointing at the backpack, then switches weapons. The type must already be in the backpack.
	/// </summary>
	public void Equip(ItemType type)
	{
		InventoryItem item = InventoryBackpack.Instance.itemsDictionary[type];
		
		InventoryItem newItem = Instantiate(item);
		
		newItem.parentInventory = InventoryBackpack.Instance;
		
		InventoryEquipped.Instance.AddItem(newItem);
		
		playerWeapons.ChangeWeaponTo(type);
	}

	/// <summary>
	/// Only FoodStats items are eaten, and the stats change only if a unit was actually consumed.
	/// The eat sound plays only when both the source and the clip are set.
	/// </summary>
	public void Eat(ItemType type)
	{
		ItemStats item = ItemsSetup.Instance.itemsDictionary[type];
		if (item is FoodStats)
		{
			FoodStats food = (item as FoodStats);
			if (ConsumeItem(type))
			{
				playerData.ChangeStats(food.healingAmount, food.energyAmount, food.fulnessAmount, food.oxygenAmount, food.waterAmount);
				
				if (sound != null && eatSound != null)
				{
					sound.clip = eatSound;
					sound.Play();
				}
			}
		}
	}
	public void Eat(int ind)			{ Eat((ItemType) ind); }
	
	public void UpdateInventoryCount(LootItem item)
	{
	}

	/// <summary>
	/// Hides the mission panel after three seconds of scaled time, so the wait stalls while paused.
	/// </summary>
	IEnumerator HideMissionDetails()
	{
		yield return new WaitForSeconds(3);
		miss.SetActive(false);
	}

	/// <summary>
	/// Pauses while the intro is on and swaps GAME for the intro screen. The joystick's first child
	/// image is fully transparent during the intro and white after it, and closing the intro sets
	/// the history state to Born.
	/// </summary>
	public void SwitchIntro(bool on)
	{
		SetPause(on);
		
		GAME.SetActive(!on);
		intro.SetActive(on);
		Color tempColour = Color.white;
		if (on)
			tempColour.a = 0.0f;
		joy2.transform.GetChild(0).GetComponent<Image>().color = tempColour;
		
		if (!on)
		{
			playerData.historyState = HistoryState.Born;
		}
	}

	/// <summary>
	/// The tutor shows only once for as long as PlayerPrefs keeps the tutor key: the first call
	/// opens it paused and stores the key, and later calls just unpause.
	/// </summary>
	public void OpenTutor()
	{
		tutorOpened = PlayerPrefs.HasKey("tutor");
		
		if (tutorOpened)
		{
			SetPause(false);
		}
		else
		{
			tutor.SetActive(true);
			SetPause(true);
			tutorOpened = true;
			PlayerPrefs.SetString("tutor", "true");
		}
	}

	/// <summary>
	/// Both branches hide the shop and save its prefs through the object named Shop. The first
	/// close opens the tutor and sets shopOpened, and later closes also hide GAME.
	/// </summary>
	public void CloseShop()
	{
		if (shopOpened)
		{
			SHOP.SetActive(false);
			GameObject.Find("Shop").GetComponent<Shop>().SaveShopPrefs();
			GAME.SetActive(false);
		}
		else
		{
			SHOP.SetActive(false);
			GameObject.Find("Shop").GetComponent<Shop>().SaveShopPrefs();
			OpenTutor();
			shopOpened = true;
		}

	}

	/// <summary>
	/// Activates GAME, opens the Shop component, shows the shop screen and pauses.
	/// </summary>
	void StartShop()
	{
		
		GAME.SetActive(true);
		GameObject.Find("Shop").GetComponent<Shop>().Open();
		SHOP.SetActive(true);
		SetPause(true);
		
	}


	public void HideJOY()
	{
		joy2.GetComponent<Canvas>().enabled = false;
		joystickImage.enabled = false;		// Just means the inactive image of the stick stops being displayed
	}
	
	public void ShowJOY()
	{
		joy2.GetComponent<Canvas>().enabled = true;
		joystickImage.enabled = true;
	}

	public void LoadMission()
	{
		if (doPlayIntro)
		{
			SwitchIntro(true);
		}
	}

	/// <summary>
	/// Saves the magazine counts of the first seven weapons under w1 to w7, plus money, then loads
	/// the menu scene. It restores timeScale to 1 so the game is not left paused, and it needs at
	/// least seven weapons.
	/// </summary>
	public void LoadMenu()
	{
		PlayerPrefs.SetInt("w1", playerWeapons.weapons[0].bulletsMag);
		PlayerPrefs.SetInt("w2", playerWeapons.weapons[1].bulletsMag);
		PlayerPrefs.SetInt("w3", playerWeapons.weapons[2].bulletsMag);
		PlayerPrefs.SetInt("w4", playerWeapons.weapons[3].bulletsMag);
		PlayerPrefs.SetInt("w5", playerWeapons.weapons[4].bulletsMag);
		PlayerPrefs.SetInt("w6", playerWeapons.weapons[5].bulletsMag);
		PlayerPrefs.SetInt("w7", playerWeapons.weapons[6].bulletsMag);
		
		PlayerPrefs.SetInt("money", playerController.money);
		Application.LoadLevel("menu");
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Does the same saves as LoadMenu but reloads the game scene.
	/// </summary>
	public void Replay()
	{
		PlayerPrefs.SetInt("w1", playerWeapons.weapons[0].bulletsMag);
		PlayerPrefs.SetInt("w2", playerWeapons.weapons[1].bulletsMag);
		PlayerPrefs.SetInt("w3", playerWeapons.weapons[2].bulletsMag);
		PlayerPrefs.SetInt("w4", playerWeapons.weapons[3].bulletsMag);
		PlayerPrefs.SetInt("w5", playerWeapons.weapons[4].bulletsMag);
		PlayerPrefs.SetInt("w6", playerWeapons.weapons[5].bulletsMag);
		PlayerPrefs.SetInt("w7", playerWeapons.weapons[6].bulletsMag);
		
		PlayerPrefs.SetInt("money", playerController.money);
		Application.LoadLevel("game");
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Pausing sets timeScale to 0, marks the game paused and hides the joystick, and unpausing
	/// reverses all three.
	/// </summary>
	public void SetPause(bool on)
	{
		if (on)
		{
			Time.timeScale = 0;
			playerData.gameState = GameState.Pause;
			HideJOY();
		}
		else
		{
			Time.timeScale = 1;
			playerData.gameState = GameState.Play;
			ShowJOY();
		}
	}
	
	/// <summary>
	/// Switches every Player-tagged bot and Animal-tagged animal that still has health, skipping
	/// those at zero or below, and sets isActive on all turret and helicopter scripts. Each tagged
	/// object must carry the matching component.
	/// </summary>
	public void TurnEverythingOn(bool on)
	{
		GameObject[] bots = GameObject.FindGameObjectsWithTag("Player");
		foreach (GameObject o in bots)
		{
			Player bot = o.GetComponent<Player>();
			if (bot.health > 0)	
				bot.SetActive(on);
		}
		
		GameObject[] animals = GameObject.FindGameObjectsWithTag("Animal");
		foreach (GameObject o in animals)
		{
			AnimalBotController animal = o.GetComponent<AnimalBotController>();
			if (animal.healthCurrent > 0)
				animal.SetActive(on);
		}
		
		fireturrel[] fires = FindObjectsOfType<fireturrel>();
		foreach (fireturrel fire in fires)
		{
			fire.isActive = on;
		}
		
		rotateTurrel[] rotates = FindObjectsOfType<rotateTurrel>();
		foreach (rotateTurrel rotate in rotates)
		{
			rotate.isActive = on;
		}
		
		helicfire[] heliCs = FindObjectsOfType<helicfire>();
		foreach (helicfire heliC in heliCs)
		{
			heliC.isActive = on;
		}
		
		helicmove[] heliMs = FindObjectsOfType<helicmove>();
		foreach (helicmove heliM in heliMs)
		{
			heliM.isActive = on;
		}
	}
	
	/// <summary>
	/// True while bot spawning is on and botNum is below botMax; for example, botNum 3 with botMax
	/// 5 allows more.
	/// </summary>
	public bool CanMakeBot()
	{
		return doMakeBots && botNum < botMax;
	}
}
