/*
 * Scrolls a renderer material's texture offset by fixed steps each frame, so the scroll speed
 * follows the frame rate.
 */
using UnityEngine;

public class UVAnim : MonoBehaviour {
	public int matIndex = 0;
	public string textureName = "_MainTex"; 
	public float xSpeed;
	public float ySpeed;

	Vector2 offset = Vector2.zero;
	Material mat;

	void Start () {
		Renderer r = transform.GetComponent<Renderer>();
		// A missing Renderer or an out-of-range matIndex leaves mat null, so Update does nothing.
		if (r!=null && matIndex < r.materials.Length) {
			mat = r.materials[matIndex];
		}
	}

	void Update () {
		if (mat != null) {
			if(xSpeed != 0 || ySpeed != 0)
			{
				offset.x += xSpeed;
				offset.y += ySpeed;
				mat.SetTextureOffset (textureName, offset);
			}
		}
	}
}
