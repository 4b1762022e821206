/*
 * Renders this object's camera by hand into its own 1024-square texture each frame, then passes
 * that texture and the camera's view-projection matrix to a projector's material. Rendering runs
 * only after SetProjector receives a non-null projector; passing null stops it.
 */
using UnityEngine;

public class ShadowMapCamera : MonoBehaviour {

	RenderTexture shadowTexture;
	Camera cameraShadow;
	Matrix4x4 matVP;
	Matrix4x4 m_projMatrix;
	Projector proj;

	bool isRender = false;

	void Start () {
		cameraShadow = GetComponent<Camera>();
		// Disabled so the camera draws only through the explicit Render call in Update.
		cameraShadow.enabled = false;
		int size = 1024;
		shadowTexture = new RenderTexture (size, size, 0, RenderTextureFormat.ARGB32);
		shadowTexture.name = "shadowTexture" + GetInstanceID();
		shadowTexture.isPowerOfTwo = true;
		shadowTexture.hideFlags = HideFlags.DontSave;
		cameraShadow.targetTexture = shadowTexture;

	}

	void Update () {


		if (isRender) {
			matVP =  GL.GetGPUProjectionMatrix(cameraShadow.projectionMatrix, true) * cameraShadow.worldToCameraMatrix;
			proj.material.SetMatrix("ShadowMatrix", matVP);
			cameraShadow.Render();

			proj.material.SetTexture ("_ShadowTex", shadowTexture);
		}


	}

	void OnDestroy () {
		// A DontSave texture is not unloaded with the scene: it goes with this component.
		DestroyImmediate(shadowTexture);
	}

	public void SetProjector(Projector p = null)
	{
		print(p);
		if (p != null) {
			proj = p;
			isRender = true;
		} else {
			proj = null;
			isRender = false;
		}

	}
}
