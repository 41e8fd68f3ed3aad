/*
 * Character health; SetActive only enables or disables this component, not its object.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public int health = 100;

	public void SetActive(bool on)
	{
		enabled = on;
	}
}
