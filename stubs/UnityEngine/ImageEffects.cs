// Stand-in for Unity's shaders, Material's float values, Graphics.Blit and the camera's image-effect pass:
// plain, no pixels; a blit keeps in its destination what it drew from and through which material.
namespace UnityEngine
{
	public class Shader : Object { }

	public partial class Material
	{
		public Material() { }

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Shader shader { get; set; }

		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0; }
	}

	public partial class RenderTexture
	{
		public Texture blitSource { get; internal set; }
		public Material blitMaterial { get; internal set; }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest)
		{
			Blit(source, dest, null);
		}

		/// <summary>A null destination is the screen, which keeps nothing.</summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			if (dest != null)
			{
				dest.blitSource = source;
				dest.blitMaterial = mat;
			}
		}
	}

	public partial class Camera
	{
		/// <summary>Draws the scene into a fresh texture, then hands it to OnRenderImage of the object's enabled behaviours.</summary>
		public void Render()
		{
			RenderTexture scene = new RenderTexture(targetTexture ? targetTexture.width : 0, targetTexture ? targetTexture.height : 0, 24, RenderTextureFormat.ARGB32);
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
			{
				if (b.isActiveAndEnabled)
				{
					Engine.Send(b, "OnRenderImage", scene, targetTexture);
				}
			}
		}
	}
}
