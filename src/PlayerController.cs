/*
 * Holds money and shows it in scoreText. Start first takes a stored money preference if one is
 * present, and Win shows the win screen and pauses through GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
	[DoNotSerialize]
	public PlayerData playerData;
	public int money;
	[DoNotSerialize]
	public Text scoreText;

	void Start()
	{
		// LoadMenu and Replay keep the money for the next game.
		if (PlayerPrefs.HasKey("money"))
			money = PlayerPrefs.GetInt("money");
		UpdateScore();
	}

	public void UpdateScore()
	{
		scoreText.text = money.ToString();
	}

	public void Win()
	{
		GameController.Instance.ScreenWin.SetActive(true);
		GameController.Instance.SetPause(true);
	}
}
