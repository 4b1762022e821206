// Stand-in for Unity's trigger physics: tags, box colliders and the trigger-enter call of the frame loop;
// plain: boxes meet by their world-space axis-aligned bounds, nothing moves or collides.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class GameObject
	{
		public string tag { get; set; } = "Untagged";
	}

	public partial class Component
	{
		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}
	}

	public partial class BoxCollider
	{
		public Vector3 center { get; set; }

		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>The world-space bounds of the box's eight corners: min x, y, z, then max x, y, z.</summary>
		internal float[] Bounds()
		{
			float[] b = { float.MaxValue, float.MaxValue, float.MaxValue, float.MinValue, float.MinValue, float.MinValue };
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f)));
				float[] v = { p.x, p.y, p.z };
				for (int k = 0; k < 3; k++)
				{
					b[k] = Math.Min(b[k], v[k]);
					b[k + 3] = Math.Max(b[k + 3], v[k]);
				}
			}
			return b;
		}
	}

	public static partial class Engine
	{
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		/// <summary>Sends OnTriggerEnter to both objects when a box starts to overlap a trigger box; once per entry.</summary>
		static void Triggers()
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in objects)
			{
				if (go.loaded && go.activeInHierarchy)
				{
					boxes.AddRange(go.GetComponents<BoxCollider>());
				}
			}
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a.Bounds(), b.Bounds()) && now.Add((a, b)) && !touching.Contains((a, b)))
					{
						Enter(a, b);
						Enter(b, a);
					}
				}
			}
			touching = now;
		}

		static bool Overlap(float[] a, float[] b)
		{
			for (int k = 0; k < 3; k++)
			{
				if (a[k] > b[k + 3] || b[k] > a[k + 3])
				{
					return false;
				}
			}
			return true;
		}

		static void Enter(Collider self, Collider other)
		{
			foreach (Component c in self.gameObject.components.ToArray())
			{
				Send(c, "OnTriggerEnter", other);
			}
		}
	}
}
