/*
 * An arrow waits under a parent object until Shoot aims that parent along the main camera's ray,
 * detaches the arrow, destroys the parent and turns on physics. OnCollisionEnter damages animals,
 * sticks the arrow to what it hit and freezes it. After that, Update removes the arrow once
 * destroyTimer runs out.
 */
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class Arrow : MonoBehaviour
{
	public int damage = 20;
	public float destroyTimer = 10f;
	public Collider coll;
	public Rigidbody rbody;
	public ConstantForce force;
	public GameObject parentObject;
	public bool hasHit;
	public Vector3 targetPosition;

	void Awake()
	{
		coll = GetComponent<Collider>();
		rbody = GetComponent<Rigidbody>();
		force = GetComponent<ConstantForce>();
		// A parent is required at Awake, and Shoot later destroys this stored object.
		parentObject = transform.parent.gameObject;
	}

	void Update()
	{
		if (hasHit)
		{
			destroyTimer -= Time.deltaTime;
			if (destroyTimer <= 0)
				Destroy(gameObject);
		}
	}

	public void Shoot()
	{
		var cam = Camera.main.transform;
		var hits = Physics.RaycastAll(cam.position, cam.forward, 500);
		// The nearest hit, skipping a Player-tagged rigidbody so the shooter's own body isn't targeted.
		var hit = hits.OrderBy(h => h.distance).FirstOrDefault(h => h.rigidbody == null || !h.rigidbody.CompareTag("Player"));

		if (hit.collider != null)
		{
			// Rotating the parent carries the still-attached arrow with it, so the arrow points at
			// the hit before it is released.
			transform.parent.LookAt(hit.point);
			Debug.DrawLine(cam.position, hit.point, Color.red, 2);
		}

		// Detaching first keeps the arrow alive when its former parent is destroyed on the next
		// line.
		transform.parent = null;
		Destroy(parentObject);
		coll.enabled = true;
		force.enabled = true;
		rbody.isKinematic = false;
		rbody.interpolation = RigidbodyInterpolation.Interpolate;
	}

	public void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Animal")
		{
			var ai = other.gameObject.GetComponent<AnimalBotController>();
			if (ai != null)
			{
				// The integer Range excludes its maximum, so a damage of 20 deals 10 to 19.
				int hit = UnityEngine.Random.Range(damage / 2, damage);
				ai.GetHit(hit);
				Debug.Log("Animal " + other.gameObject.name + " suffers " + hit + " damage");

				if (ai.spine != null)
				{
					transform.parent = ai.spine;
				}
				else
				{
					transform.parent = other.transform;
				}
			}
		}
		else
		{
			transform.parent = other.transform;
		}

		Debug.Log("Arrow has hit");
		hasHit = true;
		coll.enabled = false;
		force.enabled = false;
		// Zeroing velocity and going kinematic lets the arrow ride along with its new parent.
		rbody.velocity = Vector3.zero;
		rbody.isKinematic = true;
	}
}
