/*
 * Flies forward at speed units per second while isActive is set.
 */
using UnityEngine;

public class helicmove : MonoBehaviour
{
	public bool isActive = true;
	public float speed = 5f;

	void Update()
	{
		if (isActive)
			transform.position += transform.forward * speed * Time.deltaTime;
	}
}
