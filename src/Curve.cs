using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A path through its CurvePoint children, in child order; smooth (Catmull-Rom) between the points
/// and passing through each. t runs 0..1 over the whole curve.
/// </summary>
public class Curve : MonoBehaviour
{
	Vector3[] GetPoints()
	{
		List<Vector3> points = new List<Vector3>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.GetComponent<CurvePoint>() != null)
			{
				points.Add(child.position);
			}
		}
		return points.ToArray();
	}

	public Vector3 GetPosition(float t)
	{
		Vector3[] p = GetPoints();
		int segments = p.Length - 1;
		if (segments < 1)
		{
			return segments == 0 ? p[0] : transform.position;
		}
		float f = Mathf.Clamp01(t) * segments;
		int i = Mathf.Min((int)f, segments - 1);
		float u = f - i, u2 = u * u, u3 = u2 * u;
		Vector3 p0 = p[Mathf.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Mathf.Min(i + 2, segments)];
		return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u2 + (3 * p1 - p0 - 3 * p2 + p3) * u3);
	}

	/// <summary>The unit direction of travel at t, looking delta ahead (behind, at the end).</summary>
	public Vector3 GetForwardNormal(float t, float delta)
	{
		if (t + delta > 1)
		{
			return (GetPosition(t) - GetPosition(t - delta)).normalized;
		}
		return (GetPosition(t + delta) - GetPosition(t)).normalized;
	}
}
