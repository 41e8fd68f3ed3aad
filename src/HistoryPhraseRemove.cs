using UnityEngine;

public class HistoryPhraseRemove : MonoBehaviour
{
	public float time = 5f;
	float _time;


	// Use this for initialization
	void Start ()
	{
		
	}

	void OnEnable()
	{
		// _time keeps the longest duration seen, so each re-enable restarts the full countdown.
		if (time > _time)
		{
			_time = time;
		}
		else
		{
			time = _time;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		time -= Time.deltaTime;
		if (time <= 0f)
		{
			Hide();
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
