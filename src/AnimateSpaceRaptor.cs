/*
 * Makes an object hover about its start point: every slowUpdateRate seconds, a random target
 * within multRandom of that point is chosen, and Update eases toward it.
 */
using UnityEngine;

public class AnimateSpaceRaptor : MonoBehaviour
{
	Vector3 startPosition, nextPosition;
	public float multLerp = 1f;
	public float multRandom = 1f;
	public float slowUpdateRate = 1;



	void Start ()
	{
		startPosition = nextPosition = transform.position;

		InvokeRepeating("SlowUpdate", slowUpdateRate, slowUpdateRate);
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.position = Vector3.Lerp(transform.position, nextPosition, Time.deltaTime * multLerp);
	}

	void SlowUpdate()
	{
		nextPosition = startPosition + Random.insideUnitSphere * multRandom;
	}
}
