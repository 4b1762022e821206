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

	Material material {
		get {
			if (curMaterial == null)
			{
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
	}

	void Update () {
		IterationNumber = ChangeValue;
		Intensity = ChangeValue2;
		OffsetX = ChangeValue3;
		OffsetY = ChangeValue4;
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
