using UnityEngine;

/// <summary>
/// The player's needs and counters. Each need stays within 0 and its maximum.
/// </summary>
public class PlayerData : MonoBehaviour
{
	public GameState gameState;
	public HistoryState historyState;
	// Indexed by ItemType's values, and by BotType's for kills.
	public int[] counterGathered = new int[302];
	public int[] counterKilled = new int[System.Enum.GetNames(typeof(BotType)).Length];

	public float health = 100f, energy = 100f, fulness = 100f, oxygen = 100f, water = 100f;
	public float healthMax = 100f, energyMax = 100f, fulnessMax = 100f, oxygenMax = 100f, waterMax = 100f;
	// Units lost per second; health is lost only while another need is empty.
	public float healthRate = 1f, energyRate = 0.05f, fulnessRate = 0.1f, oxygenRate = 0.02f, waterRate = 0.15f;

	public void UpdateStats()
	{
		float dt = Time.deltaTime;
		bool starving = energy <= 0f || fulness <= 0f || oxygen <= 0f || water <= 0f;
		ChangeStats(starving ? -healthRate * dt : 0f, -energyRate * dt, -fulnessRate * dt, -oxygenRate * dt, -waterRate * dt);
	}

	public void ChangeStats(float healing, float energyAmount, float fulnessAmount, float oxygenAmount, float waterAmount)
	{
		ChangeHealth(healing);
		energy = Mathf.Clamp(energy + energyAmount, 0f, energyMax);
		fulness = Mathf.Clamp(fulness + fulnessAmount, 0f, fulnessMax);
		oxygen = Mathf.Clamp(oxygen + oxygenAmount, 0f, oxygenMax);
		water = Mathf.Clamp(water + waterAmount, 0f, waterMax);
	}

	public void ChangeHealth(float amount)
	{
		health = Mathf.Clamp(health + amount, 0f, healthMax);
	}
}
