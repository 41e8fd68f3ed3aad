using UnityEngine;

/// <summary>
/// While active, fires a copy of its bullet every fireRate seconds.
/// </summary>
public class fireturrel : MonoBehaviour
{
	public bool isActive = true;
	[DoNotSerialize]
	public GameObject bullet;
	public float fireRate = 1f;
	float _timer;

	void Update()
	{
		if (!isActive)
			return;
		_timer += Time.deltaTime;
		if (_timer >= fireRate)
		{
			_timer = 0f;
			Instantiate(bullet, transform.position, transform.rotation);
		}
	}
}
