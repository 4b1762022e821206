// Stand-in for the A* pathfinding plug-in's paths (Path, ABPath, MultiTargetPath) and PathLog. Plain:
// there is no navigation graph, so a path is planned in open space, straight from its start point to
// its end point, in one step.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum PathLog { None, Normal, Heavy }

namespace Pathfinding
{
	public abstract class GraphNode
	{
	}

	/// <summary>A point in the plug-in's integer coordinates (millimetres).</summary>
	public struct Int3
	{
		public const int Precision = 1000;
		public int x, y, z;

		public static explicit operator Int3(Vector3 v)
		{
			return new Int3 { x = (int)Math.Round(v.x * Precision), y = (int)Math.Round(v.y * Precision), z = (int)Math.Round(v.z * Precision) };
		}
	}

	public abstract class Path
	{
		public List<Vector3> vectorPath = new List<Vector3>();
		public OnPathDelegate callback;
		public bool completed;

		public abstract void Prepare();

		public abstract void CalculateStep(long targetTick);

		public void Initialize()
		{
			vectorPath.Clear();
			completed = false;
		}

		/// <summary>No graph nodes were touched: nothing to clean up.</summary>
		public void Cleanup()
		{
		}

		public string DebugString(PathLog logMode)
		{
			if (logMode == PathLog.None)
			{
				return "";
			}
			float length = 0;
			for (int i = 1; i < vectorPath.Count; i++)
			{
				length += Vector3.Distance(vectorPath[i - 1], vectorPath[i]);
			}
			string s = string.Format("Path {0}: {1} points, length {2:F1}", completed ? "Completed" : "Not Completed", vectorPath.Count, length);
			return logMode == PathLog.Heavy ? s + ": " + string.Join(" ", vectorPath) : s;
		}

		/// <summary>From point to the path point after the one nearest to it (the last point at the end).</summary>
		public Vector3 GetMovementVector(Vector3 point)
		{
			if (vectorPath.Count == 0)
			{
				return Vector3.zero;
			}
			int nearest = 0;
			for (int i = 1; i < vectorPath.Count; i++)
			{
				if (Vector3.Distance(vectorPath[i], point) < Vector3.Distance(vectorPath[nearest], point))
				{
					nearest = i;
				}
			}
			return vectorPath[Mathf.Min(nearest + 1, vectorPath.Count - 1)] - point;
		}
	}

	public class ABPath : Path
	{
		public bool recalcStartEndCosts = true;
		public GraphNode startNode, endNode, startHint, endHint;
		public Vector3 originalStartPoint, originalEndPoint, startPoint, endPoint;
		public Int3 startIntPoint;
		public bool calculatePartial;

		public static ABPath Construct(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			return new ABPath { originalStartPoint = start, startPoint = start, originalEndPoint = end, endPoint = end, callback = callback };
		}

		/// <summary>Open space has no start or end nodes whose costs differ: the cost stands.</summary>
		public uint GetConnectionSpecialCost(GraphNode a, GraphNode b, uint currentCost)
		{
			return currentCost;
		}

		public void Reset()
		{
			Initialize();
			callback = null;
			startNode = endNode = startHint = endHint = null;
			originalStartPoint = originalEndPoint = startPoint = endPoint = Vector3.zero;
			startIntPoint = new Int3();
		}

		public override void Prepare()
		{
			startIntPoint = (Int3)startPoint;
		}

		public override void CalculateStep(long targetTick)
		{
			vectorPath = new List<Vector3> { startPoint, endPoint };
			completed = true;
		}

		/// <summary>No node costs in open space.</summary>
		public void ResetCosts(Path p)
		{
		}
	}

	/// <summary>From one start to several targets, or (inverted) from several starts to one end; the nearest is chosen.</summary>
	public class MultiTargetPath : ABPath
	{
		public Vector3[] targetPoints;
		public bool inverted;
		public bool pathsForAll;
		public List<Vector3>[] vectorPaths;
		public int chosenTarget;

		/// <summary>A path to each target when pathsForAll, else to the nearest only; the path itself leads to the nearest.</summary>
		public override void CalculateStep(long targetTick)
		{
			Vector3 from = inverted ? endPoint : startPoint;
			chosenTarget = 0;
			for (int i = 1; i < targetPoints.Length; i++)
			{
				if (Vector3.Distance(from, targetPoints[i]) < Vector3.Distance(from, targetPoints[chosenTarget]))
				{
					chosenTarget = i;
				}
			}
			vectorPaths = new List<Vector3>[targetPoints.Length];
			for (int i = 0; i < targetPoints.Length; i++)
			{
				if (pathsForAll || i == chosenTarget)
				{
					vectorPaths[i] = inverted ? new List<Vector3> { targetPoints[i], endPoint } : new List<Vector3> { startPoint, targetPoints[i] };
				}
			}
			if (inverted)
			{
				startPoint = originalStartPoint = targetPoints[chosenTarget];
			}
			else
			{
				endPoint = originalEndPoint = targetPoints[chosenTarget];
			}
			base.CalculateStep(targetTick);
		}
	}
}
