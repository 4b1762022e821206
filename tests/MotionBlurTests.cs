/*
 * Checks that MotionBlurEffects renders through a material built from CurShader, carrying its
 * iteration, intensity and offset values, only when startBlur is on and a shader is set. It also
 * checks that Lua can set these through the wrap, and that the static ChangeValue2 then drives the
 * intensity in the material.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MotionBlurTests : SceneTest
{
	static MotionBlurEffects Blur(Shader shader)
	{
		MotionBlurEffects blur = Add<MotionBlurEffects>("Camera");
		blur.CurShader = shader;
		blur.IterationNumber = 8;
		blur.Intensity = 0.3f;
		blur.OffsetX = 0.2f;
		blur.OffsetY = 0.7f;
		return blur;
	}

	static Material Render(MotionBlurEffects blur)
	{
		Camera camera = blur.GetComponent<Camera>();
		// A 4 × 4 target is enough; the blit material is null when the render did not pass through
		// one.
		camera.targetTexture = new RenderTexture(4, 4, 0, RenderTextureFormat.ARGB32);
		camera.Render();
		Assert.NotNull(camera.targetTexture.blitSource);
		return camera.targetTexture.blitMaterial;
	}

	static float[] Values(Material material)
	{
		return new[] { "_IterationNumber", "_Intensity", "_OffsetX", "_OffsetY" }.Select(material.GetFloat).ToArray();
	}

	[Fact]
	public void RenderGoesThroughCurShadersMaterialOnlyWithBlurOnAndAShader()
	{
		Shader shader = new Shader();
		MotionBlurEffects blur = Blur(shader);
		Frames(1);
		Assert.Null(Render(blur));
		blur.startBlur = true;
		Material material = Render(blur);
		Assert.Same(shader, material.shader);
		Assert.Equal(new[] { 8, 0.3f, 0.2f, 0.7f }, Values(material));
		blur.CurShader = null;
		Assert.Null(Render(blur));
	}

	[Fact]
	public void LuaTunesTheRunningBlurThroughTheWrap()
	{
		LuaCutsceneTests.StartGame();
		MotionBlurEffects blur = Blur(null);
		Engine.RunFrame(0.1f);
		Shader shader = new Shader();
		// ChangeValue2 reads back 0.3, the Intensity set in Blur; after it is set to 0.75, the
		// next render uses 0.75 rather than the 0.5 Lua gave Intensity.
		object[] r = LuaCutsceneTests.Lua(@"local b, s = ...
			local before = MotionBlurEffects.ChangeValue2
			b.startBlur = true; b.CurShader = s; b.Intensity = 0.5
			local set = {b.startBlur, b.CurShader, b.Intensity}
			MotionBlurEffects.ChangeValue2 = 0.75
			return before, set[1], set[2], set[3], pcall(function() b.OffsetX = 'far' end)", blur, shader);
		Assert.Equal(new object[] { (double)0.3f, true, shader, 0.5, false }, r[..5]);
		Assert.Contains("System.Double expected, got string", (string)r[5]);
		Engine.RunFrame(0.1f);
		Assert.Equal(new[] { 8, 0.75f, 0.2f, 0.7f }, Values(Render(blur)));
		// A field set from Lua reaches the material at the next render.
		LuaCutsceneTests.Lua("local b = ... b.IterationNumber = 4", blur);
		Engine.RunFrame(0.1f);
		Assert.Equal(new[] { 4, 0.75f, 0.2f, 0.7f }, Values(Render(blur)));
	}
}
