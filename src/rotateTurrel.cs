/*
 * Spins about its y axis at speed degrees per second while active.
 */
using UnityEngine;

public class rotateTurrel : MonoBehaviour
{
	public bool isActive = true;
	public float speed = 30f;

	void Update()
	{
		if (isActive)
			transform.Rotate(0f, speed * Time.deltaTime, 0f);
	}
}
