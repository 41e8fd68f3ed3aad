/*
 * Makes a fire's light flicker while this component is enabled, and uses trigger events to tell
 * the shared GameController whether the player is near an unlit fire (kindling allowed) or a lit
 * one (cooking allowed, cook button shown). Enabling the component switches the fire objects and
 * border back on.
 */
using UnityEngine;

public class FireLightScript : MonoBehaviour
{
    public Light fireLight;
	private float random;
	public GameObject[] fireObjects;
	public Collider botBorder;
	public float minIntensity = 0.25f;
    public float maxIntensity = 0.5f;
	public FireLightScript() {
    }
    private void OnEnable(){
        foreach(GameObject g in fireObjects){
            g.SetActive(true);
        }
        botBorder.gameObject.SetActive(true);
    }
	void Update () {
		random = Random.Range(0f, 150f);
		// A new random x each frame makes the noise jump rather than drift; noise 0.5 gives
		// intensity 0.375 with the defaults.
		float noise = Mathf.PerlinNoise(random, Time.time );
		fireLight.intensity = Mathf.Lerp(minIntensity, maxIntensity, noise);

		
	}
	 void OnTriggerEnter(Collider coll)
	{
		if (coll.CompareTag("Player"))
		{
			// Trigger callbacks still reach a disabled component, so enabled doubles as the lit or
			// unlit state.
			if (this.enabled == false)
			{
				GameController.Instance.canKindleFire=true; //situated near unlit fire..allow kindling
				GameController.Instance.fireInRange=this;
			}
			else
			{
				GameController.Instance.canCook=true; //situated near fire..allow cooking
				if (GameController.Instance.CookButton != null)
					GameController.Instance.CookButton.SetActive(true);  //show cook button
			}
		}
	}
	void OnTriggerExit(Collider coll)
	{
		if (coll.CompareTag("Player"))
		{
			
			if (this.enabled == false)
			{
				GameController.Instance.canKindleFire=false; //left unlit fire..disallow kindling

			}
			else
			{
				GameController.Instance.canCook=false; //left fire..disallow cooking
				if (GameController.Instance.CookButton != null)
						GameController.Instance.CookButton.SetActive(false);  //hide cook button

			}
		}
	}
}
