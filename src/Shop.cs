/*
 * Shop money, read from and written to the money preference that PlayerController also reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
	public int money;
	[DoNotSerialize]
	public Text moneyText;

	public void Open()
	{
		money = PlayerPrefs.GetInt("money");
		moneyText.text = money.ToString();
	}

	public void SaveShopPrefs()
	{
		PlayerPrefs.SetInt("money", money);
	}
}
