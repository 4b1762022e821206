/*
 * Activates three objects one by one, each once its start time has passed since the component was
 * enabled. Enabling restarts the sequence, and disabling hides all three.
 */
using UnityEngine;

public class TengEffect : MonoBehaviour {

	public GameObject teng1;

	public GameObject teng2;

	public GameObject teng3;

	public float startTime1;

	public float startTime2 = 1f;

	public float startTime3 = 2f;


	float time;

	bool isStart1;
	bool isStart2;
	bool isStart3;

	void OnEnable()
	{
		time = 0;
		isStart1 = false;
		isStart2 = false;
		isStart3 = false;

		teng1.SetActive (false);
		teng2.SetActive (false);
		teng3.SetActive (false);
	}

	void OnDisable()
	{

		teng1.SetActive (false);
		teng2.SetActive (false);
		teng3.SetActive (false);

	}
	

	void Update () {
		time += Time.deltaTime;
		// The comparison is strict, but with startTime1 at 0 teng1 still appears on the first
		// Update, because time already includes that frame's delta.
		if (time > startTime1 && !isStart1) {
			isStart1 = true;
			teng1.SetActive(true);


		}
		if (time > startTime2 && !isStart2) {
			isStart2 = true;
			teng2.SetActive(true);
			
		}
		if (time > startTime3 && !isStart3) {
			isStart3 = true;
			teng3.SetActive(true);
			
		}
	
	}
}
