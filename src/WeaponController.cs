/*
 * Holds the player's weapons, the inventory window and the melee trigger; Start restores saved
 * magazine counts by weapon position.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
	[DoNotSerialize]
	public Weapon[] weapons;
	[DoNotSerialize]
	public GameObject inventoryWindow;
	[DoNotSerialize]
	public Collider meleeTrigger;

	void Start()
	{
		// LoadMenu and Replay keep each weapon's magazine as "w1".."w7".
		for (int i = 0; i < weapons.Length; i++)
			if (PlayerPrefs.HasKey("w" + (i + 1)))
				weapons[i].bulletsMag = PlayerPrefs.GetInt("w" + (i + 1));
	}

	public void CloseInventory()
	{
		inventoryWindow.SetActive(false);
	}

	/// <summary>
	/// Shows only the weapon whose itemType matches; Wood or Stone, which have no weapon, hide them
	/// all.
	/// </summary>
	public void ChangeWeaponTo(ItemType type)
	{
		foreach (Weapon weapon in weapons)
			weapon.gameObject.SetActive(weapon.itemType == type);
	}

	public void SwitchMeleeTrigger(bool on)
	{
		meleeTrigger.enabled = on;
	}
}
