/*
 * Each frame turns toward tar when set; null leaves the rotation as is.
 */
using UnityEngine;

public class PointingArrow : MonoBehaviour
{
	public Transform tar;

	void Update()
	{
		if (tar != null)
			transform.LookAt(tar);
	}
}
