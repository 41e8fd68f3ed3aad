/*
 * Every tenth frame checks whether pos is within one unit; if so it plays a sound, heals player by
 * addH up to 1000, and destroys itself.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour {

	public int addH;
	public Player player;
	public Transform pos;
	
	// Update is called once per frame
	void Update () {
		if(Time.frameCount % 10 == 0 && Vector3.Distance(pos.position,transform.position) < 1)
		{
			NearPlayer();
		}
	}
	void NearPlayer(){
		GameObject.Find("sndHealthPack").GetComponent<AudioSource>().Play();
		player.health += addH;
		
		if(player.health > 1000)player.health=1000;
		
		Destroy(gameObject);
	}
}
