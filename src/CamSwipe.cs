using UnityEngine;
using System.Collections.Generic;

public class CamSwipe : MonoBehaviour {

	private Vector3 fp;
	private Vector3 lp;
	private float dragDistance;
	public Vector2 dv;
	private List<Vector3> touchPositions = new List<Vector3>();

	void Start() {
		// Threshold is a fifth of the screen height; on a 1080-pixel screen a swipe must travel
		// more than 216 pixels on one axis.
		dragDistance = Screen.height * 20 / 100;
	}
	
	void Update() {
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				touchPositions.Clear();
			}
			touchPositions.Add(touch.position);
			if (touch.phase == TouchPhase.Ended)
			{

				// Where the finger went down is compared with where it lifted.
				fp = touchPositions[0];
				lp = touchPositions[touchPositions.Count - 1];
				if(Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
				{
					dv = new Vector2(lp.x - fp.x, lp.y - fp.y);
					// The axis with the larger travel wins, so a diagonal drag of 300 across and
					// 250 up counts as horizontal.
					if(Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
					{
						if((lp.x > fp.x))
						{   //If the movement was to the right
							Debug.Log("Right Swipe");
						}
						else
						{   //Else the movement was to the left
							Debug.Log("Left Swipe");
						}
					}
					else
					{
						if(lp.y > fp.y)
						{   //If the movement was up
							Debug.Log("Up Swipe");
						}
						else
						{   //If the movement was down
							Debug.Log("Down Swipe");
						}
					}
				}
			}
		}

	}
}
