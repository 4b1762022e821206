/*
 * After a random delay of up to rangeSeconds, shows the attached RawImage and starts its Animation
 * and TweenPosition once.
 */
using UnityEngine;
using System.Collections;

public class ULLiuGuang : MonoBehaviour {

	public float rangeSeconds = 5f;

	void Start () {
		StartCoroutine (StartAnim ());

	}

	IEnumerator StartAnim()
	{
		float ft = Random.Range (0, rangeSeconds);
		yield return new WaitForSeconds(ft);
		GetComponent<UnityEngine.UI.RawImage> ().enabled = true;
		GetComponent<Animation>().Play ();
		GetComponent<TweenPosition> ().Play (true);

	}
	
	void Update () {
	
	}
}
