using UnityEngine;

[ExecuteInEditMode]
public class pickup : MonoBehaviour {
	public bool start;
	public Transform[] parents;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Ticking start detaches each parent's children, destroys the parents, then resets.
		if (start) {
			for (int i = 0; i < parents.Length; i++) {
				parents[i].DetachChildren();
				DestroyImmediate(parents[i].gameObject);
			}
			start = false;
		}
	}
}
