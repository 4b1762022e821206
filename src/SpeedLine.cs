/*
 * Mirrors the object horizontally every third fixed step by negating its x scale.
 */
using UnityEngine;

public class SpeedLine : MonoBehaviour {
	
	int count;
	int MaxCount = 2;
	
	void FixedUpdate () {
		count ++;
		
		if (count > MaxCount) {
			count = 0;

			Vector3 s = transform.localScale;
			s.x = - s.x;
			transform.localScale = s;

		}
	}
	
}
