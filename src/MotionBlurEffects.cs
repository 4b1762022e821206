/*
 * An image effect on a camera: while startBlur is set and CurShader is given, it blits each frame
 * through a material made from that shader with four float parameters; otherwise it copies the
 * image unchanged. The static ChangeValue fields drive those parameters for every instance at
 * once, and each instance's Start seeds them from its own fields.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MotionBlurEffects : MonoBehaviour {

	public Shader CurShader;
	public float IterationNumber = 16;
	public float Intensity = 0;
	public float OffsetX = 0.5f;
	public float OffsetY = 0.5f;
	public bool startBlur = false;

	// Set by scripts for every instance at once: IterationNumber, Intensity, OffsetX, OffsetY.
	public static float ChangeValue;
	public static float ChangeValue2;
	public static float ChangeValue3;
	public static float ChangeValue4;

	Material curMaterial;
	float[] taken;

	Material material {
		get {
			if (curMaterial == null)
			{
				// Made on first use and reused after that.
				curMaterial = new Material(CurShader);
			}
			return curMaterial;
		}
	}

	void Start () {
		ChangeValue = IterationNumber;
		ChangeValue2 = Intensity;
		ChangeValue3 = OffsetX;
		ChangeValue4 = OffsetY;
		taken = new float[] { ChangeValue, ChangeValue2, ChangeValue3, ChangeValue4 };
	}

	// A static takes over its field when a script changes it; a field set on this instance holds till then.
	void Update () {
		IterationNumber = Take(0, ChangeValue, IterationNumber);
		Intensity = Take(1, ChangeValue2, Intensity);
		OffsetX = Take(2, ChangeValue3, OffsetX);
		OffsetY = Take(3, ChangeValue4, OffsetY);
	}

	float Take (int index, float value, float current) {
		// taken holds each static's last seen value; when a script sets ChangeValue2 from 0 to
		// 0.4, the next Update sets Intensity to 0.4 and records 0.4 here.
		if (value == taken[index])
		{
			return current;
		}
		taken[index] = value;
		return value;
	}

	void OnRenderImage (RenderTexture sourceTexture, RenderTexture destTexture) {
		if (startBlur && CurShader != null)
		{
			material.SetFloat("_IterationNumber", IterationNumber);
			material.SetFloat("_Intensity", Intensity);
			material.SetFloat("_OffsetX", OffsetX);
			material.SetFloat("_OffsetY", OffsetY);
			Graphics.Blit(sourceTexture, destTexture, material);
		}
		else
		{
			Graphics.Blit(sourceTexture, destTexture);
		}
	}
}
