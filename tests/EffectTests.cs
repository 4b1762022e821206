/*
 * Each test adds one effect to a fresh object, runs frames of chosen lengths, and checks what the
 * effect changed: a flipping scale, stage objects switched on over time, scrolling texture
 * offsets, sprite frames, a delayed start, vertex colours by height, and a shadow camera feeding a
 * projector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : SceneTest
{
	[Fact]
	public void SpeedLineFlipsXScaleEveryThirdFixedStep()
	{
		SpeedLine line = Add<SpeedLine>();
		line.transform.localScale = new Vector3(2, 1, 1);
		// x scale is still 2 after two steps, flips to -2 on the third, and flips back three steps
		// later.
		Frames(2);
		Assert.Equal(2, line.transform.localScale.x);
		Frames(1);
		Assert.Equal(-2, line.transform.localScale.x);
		Frames(3);
		Assert.Equal(2, line.transform.localScale.x);
	}

	[Fact]
	public void TengEffectShowsEachStageAsItsTimePassesAndReplaysOnReEnable()
	{
		TengEffect effect = Add<TengEffect>();
		GameObject[] tengs = { new GameObject("1"), new GameObject("2"), new GameObject("3") };
		effect.teng1 = tengs[0];
		effect.teng2 = tengs[1];
		effect.teng3 = tengs[2];
		// Cumulative times of 0.5, 1.1 and 2.1 s show one more stage each.
		Frames(1, 0.5f);
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(tengs, t => t.activeSelf));
		Frames(1, 0.6f);
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(tengs, t => t.activeSelf));
		Frames(1, 1f);
		Assert.Equal(new[] { true, true, true }, System.Array.ConvertAll(tengs, t => t.activeSelf));
		// Disabling hides every stage, and re-enabling restarts the timing, so 0.5 s again shows
		// only the first.
		effect.enabled = false;
		Assert.Equal(new[] { false, false, false }, System.Array.ConvertAll(tengs, t => t.activeSelf));
		effect.enabled = true;
		Frames(1, 0.5f);
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(tengs, t => t.activeSelf));
	}

	[Fact]
	public void UVAnimScrollsItsMaterialEachFrameAndIgnoresAMissingOne()
	{
		Renderer renderer = Add<Renderer>();
		Material[] materials = { new Material(), new Material() };
		renderer.materials = materials;
		UVAnim anim = renderer.gameObject.AddComponent<UVAnim>();
		anim.matIndex = 1;
		anim.xSpeed = 0.25f;
		anim.ySpeed = 0.5f;
		// Index 2 is past the two materials, and the last UVAnim has no renderer; neither one may
		// throw or touch material 0.
		UVAnim outOfRange = renderer.gameObject.AddComponent<UVAnim>();
		outOfRange.matIndex = 2;
		outOfRange.xSpeed = 1;
		Add<UVAnim>("no renderer").xSpeed = 1;
		Frames(2);
		// Two frames give (0.5, 1), twice each speed, so the offset grows by the speed each frame,
		// whatever the frame's length.
		Assert.Equal(new Vector2(0.5f, 1f), materials[1].GetTextureOffset("_MainTex"));
		Assert.Equal(Vector2.zero, materials[0].GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void SpriteSheetShowsTheFrameForTimeAndStartFrameWrapping()
	{
		Image image = Add<Image>();
		ULSpriteSheet sheet = image.gameObject.AddComponent<ULSpriteSheet>();
		sheet.sprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		// startFrame -1 wraps to the last sprite. The expected sprites fit one frame per 0.1 s: at
		// 0.05 s sprite 3, at 0.55 s (3 + 5) mod 4 = 0, and at 0.75 s (3 + 7) mod 4 = 2.
		sheet.startFrame = -1;
		Frames(1, 0.05f);
		Assert.Same(sheet.sprites[3], image.sprite);
		Frames(1, 0.5f);
		Assert.Same(sheet.sprites[0], image.sprite);
		Frames(1, 0.2f);
		Assert.Same(sheet.sprites[2], image.sprite);
	}

	[Fact]
	public void LiuGuangStartsItsImageAnimationAndTweenAfterARandomDelay()
	{
		RawImage image = Add<RawImage>();
		image.enabled = false;
		GameObject go = image.gameObject;
		Animation animation = go.AddComponent<Animation>();
		TweenPosition tween = go.AddComponent<TweenPosition>();
		tween.to = new Vector3(1, 0, 0);
		// The delay is random within one second: not started after 0.1 s, but started after 2.1 s.
		go.AddComponent<ULLiuGuang>().rangeSeconds = 1;
		Frames(1);
		Assert.False(image.enabled);
		Frames(20);
		Assert.True(image.enabled);
		Assert.True(animation.isPlaying);
		Assert.True(go.transform.localPosition.x > 0);
	}

	[Fact]
	public void GradientColoursVerticesByHeightWhileActive()
	{
		Gradient gradient = Add<Gradient>();
		// Only topColor is set, to white; the bottom keeps a colour whose green is 0.
		SetField(gradient, "topColor", new Color32(255, 255, 255, 255));
		VertexHelper vh = new VertexHelper();
		List<UIVertex> verts = new List<UIVertex>();
		foreach (float y in new[] { -50f, 0f, 50f })
		{
			verts.Add(new UIVertex { position = new Vector3(0, y, 0), color = new Color32(1, 2, 3, 4) });
		}
		vh.AddUIVertexTriangleStream(verts);
		// While disabled, ModifyMesh leaves the vertex colours untouched.
		gradient.enabled = false;
		gradient.ModifyMesh(vh);
		vh.GetUIVertexStream(verts);
		Assert.Equal(1, verts[0].color.r);
		gradient.enabled = true;
		gradient.ModifyMesh(vh);
		vh.GetUIVertexStream(verts);
		// Heights -50, 0 and 50 map linearly from the lowest to the highest vertex: green 0, 255 ×
		// 0.5 = 127.5, stored as 127, and 255.
		Assert.Equal(new byte[] { 0, 127, 255 }, verts.ConvertAll(v => v.color.g).ToArray());
		// A graphic whose pivot is at its bottom edge: every vertex above 0, the lowest still bottomColor.
		verts = verts.ConvertAll(v => new UIVertex { position = v.position + new Vector3(0, 60, 0) });
		// Shifted to 10, 60 and 110, the colours are unchanged, since the span runs from the
		// lowest to the highest vertex and not from zero.
		vh.Clear();
		vh.AddUIVertexTriangleStream(verts);
		gradient.ModifyMesh(vh);
		vh.GetUIVertexStream(verts);
		Assert.Equal(new byte[] { 0, 127, 255 }, verts.ConvertAll(v => v.color.g).ToArray());
	}

	[Fact]
	public void ShadowMapCameraFeedsItsProjectorUntilCleared()
	{
		Camera camera = Add<Camera>();
		ShadowMapCamera shadow = camera.gameObject.AddComponent<ShadowMapCamera>();
		camera.transform.position = new Vector3(0, 10, 0);
		// After one frame the camera is disabled and renders into its own 1024 × 1024 texture.
		Frames(1);
		Assert.False(camera.enabled);
		Assert.Equal(1024, camera.targetTexture.width);
		Assert.Equal(1024, camera.targetTexture.height);
		Projector projector = Add<Projector>();
		projector.material = new Material();
		// From the next frame the projector's material gets the camera's texture and a matrix
		// equal to projection times world-to-camera; one element is compared.
		shadow.SetProjector(projector);
		Frames(1);
		Assert.Same(camera.targetTexture, projector.material.GetTexture("_ShadowTex"));
		Matrix4x4 expected = camera.projectionMatrix * camera.worldToCameraMatrix;
		Assert.Equal(expected[1, 3], projector.material.GetMatrix("ShadowMatrix")[1, 3]);
		// With the projector cleared, a new material stays without a texture.
		shadow.SetProjector(null);
		projector.material = new Material();
		Frames(1);
		Assert.Null(projector.material.GetTexture("_ShadowTex"));
		RenderTexture texture = camera.targetTexture;
		// Destroying the component releases its texture, which then compares equal to null through
		// Unity's equality.
		Object.Destroy(shadow);
		Frames(1);
		Assert.True(texture == null);
	}
}
