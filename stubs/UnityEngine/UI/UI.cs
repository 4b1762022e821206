// Stand-in for Unity's UI package (UnityEngine.UI): the graphics and mesh effect types the scripts use,
// plain, with no drawing.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class RawImage : MonoBehaviour { }

	public class Image : MonoBehaviour
	{
		public Sprite sprite { get; set; }
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	/// <summary>A mesh as vertices and triangle indices.</summary>
	public class VertexHelper
	{
		readonly List<UIVertex> vertices = new List<UIVertex>();
		readonly List<int> indices = new List<int>();

		public void Clear()
		{
			vertices.Clear();
			indices.Clear();
		}

		/// <summary>Fills stream with one vertex per triangle corner.</summary>
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in indices)
			{
				stream.Add(vertices[i]);
			}
		}

		public void AddUIVertexTriangleStream(List<UIVertex> verts)
		{
			foreach (UIVertex v in verts)
			{
				indices.Add(vertices.Count);
				vertices.Add(v);
			}
		}
	}

	public abstract class BaseMeshEffect : MonoBehaviour
	{
		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}

		public abstract void ModifyMesh(VertexHelper vh);
	}
}
