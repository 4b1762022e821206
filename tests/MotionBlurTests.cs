using System.Linq;
using UnityEngine;
using Xunit;

public class MotionBlurTests : SceneTest
{
	[Fact]
	public void RenderGoesThroughCurShadersMaterialOnlyWithBlurOnAndAShader()
	{
		MotionBlurEffects blur = Add<MotionBlurEffects>("Camera");
		Camera camera = blur.GetComponent<Camera>();
		Shader shader = new Shader();
		blur.CurShader = shader;
		blur.IterationNumber = 8;
		blur.Intensity = 0.3f;
		blur.OffsetX = 0.2f;
		blur.OffsetY = 0.7f;
		Frames(1);
		RenderTexture Render()
		{
			camera.targetTexture = new RenderTexture(4, 4, 0, RenderTextureFormat.ARGB32);
			camera.Render();
			Assert.NotNull(camera.targetTexture.blitSource);
			return camera.targetTexture;
		}
		Assert.Null(Render().blitMaterial);
		blur.startBlur = true;
		Material material = Render().blitMaterial;
		Assert.Same(shader, material.shader);
		Assert.Equal(new[] { 8, 0.3f, 0.2f, 0.7f }, new[] { "_IterationNumber", "_Intensity", "_OffsetX", "_OffsetY" }.Select(material.GetFloat));
		blur.CurShader = null;
		Assert.Null(Render().blitMaterial);
	}
}
