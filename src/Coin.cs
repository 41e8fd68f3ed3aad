/*
 * A pickup that bobs and spins in place; when the collider named FPSController enters its trigger,
 * it adds addMoney to that player, refreshes the score, plays the sndCoin sound and destroys
 * itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	float _a;
	float _y;
	public int addMoney;
	
	// Use this for initialization
	void Start () {
		_y = transform.position.y;
		transform.Rotate(90,0,0);
	}
	
	void OnTriggerEnter(Collider coll){
		if(coll.name == "FPSController"){
			
			coll.gameObject.GetComponent<PlayerController>().money+=addMoney;
			coll.GetComponent<PlayerController>().UpdateScore();
			
			GameObject.Find("sndCoin").GetComponent<AudioSource>().Play();
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		_a += Time.deltaTime * 2;
		// _a grows by 2 per second, so the sine keeps the height within 0.125 of the starting y.
		transform.position = new Vector3(transform.position.x,_y + Mathf.Sin(_a) * 0.125f,transform.position.z);
		
		transform.Rotate(new Vector3(0,0,150 * Time.deltaTime));
	}
}
