/*
 * Spawns objects at random near a target while the game runs and shows the running count on
 * screen. Each frame that is not paused and not deserializing has a 2 in 100 chance to spawn. Of
 * those spawns, 40% copy prefab and the rest are built as rigidbody spheres with extra components
 * and sometimes a point light.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MySpawner : MonoBehaviour {
	public GameObject prefab;
	public Transform target;
	public GameObject other;
	public Mesh createMesh;
	public string[] testArrayItems = new string[10];
    /// <summary>
    /// The area sits 60 pixels above the screen bottom, using the screen height at creation.
    /// </summary>
    Rect r = new Rect(0, Screen.height - 60, 100, 100);
    public static float numberSpawned = 0;
	
	void Start () {
       
    }
    
	// Update is called once per frame
	void Update () {

        if (LevelSerializer.IsDeserializing)
        {
            return;
        }

        if (Time.timeScale == 0) return; 
		// Range(0, 100) yields 0 to 99, so only 0 and 1 pass.
		if (UnityEngine.Random.Range(0, 100) < 2) {
            numberSpawned++;
            if (UnityEngine.Random.value < 0.4f)
            {
				// The position is built from the target's axes only (2 to 10 forward, 8 up, -4 to
				// 4 right), so it is measured from the world origin.
				Vector3 pos = ((target.transform.forward * (UnityEngine.Random.value * 8 + 2)));
				pos += target.transform.up * 8;
				pos += target.transform.right * (-4 + UnityEngine.Random.value * 8);

                if (prefab != null)
                {
                    Instantiate(prefab, pos, Quaternion.identity);
                }
			} else {
				Vector3 pos = ((target.transform.forward * (UnityEngine.Random.value * 8 + 2)));
				pos += target.transform.up * 8;
				pos += target.transform.right * (-4 + UnityEngine.Random.value * 8);

				var go2 = new GameObject();
                
                go2.AddComponent<EmptyObjectIdentifier>();
				var rigid = go2.AddComponent<Rigidbody>();
				rigid.angularVelocity = new Vector3(UnityEngine.Random.value * 20, UnityEngine.Random.value * 20, UnityEngine.Random.value * 20);
				go2.AddComponent<SphereCollider>();
                if (UnityEngine.Random.value < 0.1)
                {
                    var light = go2.AddComponent<Light>();
                    light.type = LightType.Point;
                    light.intensity = 2;
                    // Each colour channel is 0.5 to 1, which keeps the light pale.
                    light.color = new Color((UnityEngine.Random.value / 2) + 0.5f, (UnityEngine.Random.value / 2) + 0.5f, (UnityEngine.Random.value / 2) + 0.5f);
                }
                go2.AddComponent<SaveAndReload>();
                go2.AddComponent<ColorMe>();
				var mesh = go2.AddComponent<MeshFilter>();
				mesh.sharedMesh = createMesh;
				var mr = go2.AddComponent<MeshRenderer>();
				// Each spawned object gets its own new material.
				mr.material = new Material(Shader.Find("Diffuse"));

                go2.transform.position = pos;
				
			}
		}
	}

    void OnGUI()
    {
        GUILayout.BeginArea(r);
        GUILayout.Label(numberSpawned.ToString());
        GUILayout.EndArea();
    }
}
