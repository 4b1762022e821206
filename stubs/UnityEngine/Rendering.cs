// Stand-in for Unity's rendering, animation and collider components: plain, no pixels drawn; they keep
// the values the scripts set so that these can be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Material : Object
	{
		internal Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetTextureOffset(string name, Vector2 offset) { values[name + "_ST"] = offset; }
		public Vector2 GetTextureOffset(string name) { return values.TryGetValue(name + "_ST", out object v) ? (Vector2)v : Vector2.zero; }
		public void SetMatrix(string name, Matrix4x4 value) { values[name] = value; }
		public Matrix4x4 GetMatrix(string name) { return values.TryGetValue(name, out object v) ? (Matrix4x4)v : default(Matrix4x4); }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public Texture GetTexture(string name) { return values.TryGetValue(name, out object v) ? (Texture)v : null; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum RenderTextureFormat { ARGB32 = 0 }

	public partial class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}

		public bool isPowerOfTwo { get; set; }
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		public Material[] materials { get; set; } = new Material[0];
	}

	public class Projector : Behaviour
	{
		public Material material { get; set; }
	}

	public partial class Camera : Behaviour
	{
		public RenderTexture targetTexture { get; set; }

		/// <summary>A 60 degree perspective over the target's aspect, from 0.3 to 1000.</summary>
		public Matrix4x4 projectionMatrix
		{
			get
			{
				float f = 1 / (float)Math.Tan(Math.PI / 6), aspect = targetTexture == null ? 1 : (float)targetTexture.width / targetTexture.height;
				float near = 0.3f, far = 1000;
				return Matrix4x4.Scale(new Vector3(f / aspect, f, -(far + near) / (far - near))) * Matrix4x4.TR(new Vector3(0, 0, 2 * far * near / (far + near)), Quaternion.identity);
			}
		}

		/// <summary>World to camera space, where the camera looks down -z.</summary>
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Quaternion inverse = Quaternion.Inverse(transform.rotation);
				return Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TR(inverse * -transform.position, inverse);
			}
		}
	}

	public static class GL
	{
		/// <summary>On this stand-in's platform the projection is used as it is.</summary>
		public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture)
		{
			return proj;
		}
	}

	public static class Gizmos
	{
		/// <summary>Editor-only drawing: nothing is drawn here.</summary>
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public bool Play()
		{
			isPlaying = true;
			return true;
		}
	}

	public partial class Collider : Component
	{
		public bool isTrigger { get; set; }
	}

	public partial class BoxCollider : Collider { }
}
