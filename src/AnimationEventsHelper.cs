using UnityEngine;

// помощь для анимаций - выключение триггера
public class AnimationEventsHelper : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public WeaponController weaponController;

	/// <summary>
	/// Called by an animation event by name. weaponController must be assigned.
	/// </summary>
	public void MeleeTriggerOff()
	{
		weaponController.SwitchMeleeTrigger(false);
	}
}
