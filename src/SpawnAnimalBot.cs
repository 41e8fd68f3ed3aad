/*
 * Spawns copies of animalPrefab on a repeating timer of GameController.botAddDelay seconds, asking
 * the controller each time, and records them in one static list shared by all spawn points.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds a copy of its animal every GameController.botAddDelay seconds while the controller lets it.
/// </summary>
public class SpawnAnimalBot : MonoBehaviour
{
	public static List<AnimalBotController> Bots = new List<AnimalBotController>();

	[DoNotSerialize]
	public GameObject animalPrefab;

	void Start()
	{
		InvokeRepeating("MakeBot", GameController.Instance.botAddDelay, GameController.Instance.botAddDelay);
	}

	void MakeBot()
	{
		GameController gameController = GameController.Instance;
		// Destroyed bots compare equal to null, so this prunes them before botNum is set and
		// CanMakeBot decides.
		Bots.RemoveAll(bot => bot == null);
		gameController.botNum = Bots.Count;
		if (!gameController.CanMakeBot())
			return;

		Vector3 center = gameController.MakeBotArroundPlayer ? gameController.playerTrf.position : transform.position;
		// The new bot lands up to radius units off center in x and z.
		Vector2 offset = Random.insideUnitCircle * gameController.radius;
		GameObject bot = Instantiate(animalPrefab, center + new Vector3(offset.x, 0f, offset.y), Quaternion.identity);
		AnimalBotController animal = bot.GetComponent<AnimalBotController>();
		animal.parentSpawnPoint = this;
		Bots.Add(animal);
		gameController.botNum = Bots.Count;
	}
}
