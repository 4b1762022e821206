// Stand-in for the A* pathfinding plug-in's Seeker and path modifiers. Plain: there is no navigation
// graph, so a path is planned in open space (see Path.cs). In the seeker's next Update a started path goes
// through preProcessPath, is worked out, then goes through the seeker's startEndModifier, the registered
// modifiers, postProcessPath, the path's own callback and the seeker's.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public delegate void OnPathDelegate(Path p);

public class Seeker : MonoBehaviour
{
	public enum ModifierPass { PreProcess, PostProcess }

	public bool drawGizmos = true;
	public bool detailedGizmos;
	public StartEndModifier startEndModifier = new StartEndModifier();
	public int traversableTags = -1;
	public int[] tagPenalties = new int[32];
	public OnPathDelegate pathCallback;
	public OnPathDelegate preProcessPath;
	public OnPathDelegate postProcessPath;
	Path path;
	OnPathDelegate callback;
	bool pending;
	List<IPathModifier> modifiers = new List<IPathModifier>();

	public Path GetCurrentPath()
	{
		return path;
	}

	/// <summary>A path under way is dropped: it never calls back.</summary>
	public void OnDestroy()
	{
		pending = false;
		ReleaseClaimedPath();
	}

	/// <summary>Lets go of the finished path the seeker holds.</summary>
	public void ReleaseClaimedPath()
	{
		if (!pending)
		{
			path = null;
		}
	}

	public void RegisterModifier(IPathModifier modifier)
	{
		if (!modifiers.Contains(modifier))
		{
			modifiers.Add(modifier);
		}
	}

	public void DeregisterModifier(IPathModifier modifier)
	{
		modifiers.Remove(modifier);
	}

	public void PostProcess(Path p)
	{
		RunModifiers(ModifierPass.PostProcess, p);
	}

	/// <summary>PreProcess runs preProcessPath; PostProcess runs startEndModifier and the registered modifiers, then postProcessPath.</summary>
	public void RunModifiers(ModifierPass pass, Path p)
	{
		if (pass == ModifierPass.PostProcess)
		{
			startEndModifier.Apply(p);
			foreach (IPathModifier m in modifiers.ToArray())
			{
				m.Apply(p);
			}
		}
		OnPathDelegate d = pass == ModifierPass.PreProcess ? preProcessPath : postProcessPath;
		if (d != null)
		{
			d(p);
		}
	}

	public bool IsDone()
	{
		return !pending;
	}

	public ABPath GetNewPath(Vector3 start, Vector3 end)
	{
		return ABPath.Construct(start, end, null);
	}

	public Path StartPath(Vector3 start, Vector3 end)
	{
		return StartPath(start, end, null);
	}

	public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
	{
		return StartPath(start, end, callback, -1);
	}

	public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback, int graphMask)
	{
		return StartPath(GetNewPath(start, end), callback, graphMask);
	}

	/// <summary>Replaces any path under way; after the path's own callback comes the one given, else pathCallback. graphMask picks graphs: there are none.</summary>
	public Path StartPath(Path p, OnPathDelegate callback, int graphMask)
	{
		this.callback = callback;
		path = p;
		pending = true;
		return p;
	}

	public MultiTargetPath StartMultiTargetPath(MultiTargetPath p, OnPathDelegate callback, int graphMask)
	{
		StartPath(p, callback, graphMask);
		return p;
	}

	public MultiTargetPath StartMultiTargetPath(Vector3[] startPoints, Vector3 end, bool pathsForAll, OnPathDelegate callback, int graphMask)
	{
		MultiTargetPath p = new MultiTargetPath { targetPoints = startPoints, inverted = true, pathsForAll = pathsForAll, endPoint = end, originalEndPoint = end };
		return StartMultiTargetPath(p, callback, graphMask);
	}

	public MultiTargetPath StartMultiTargetPath(Vector3 start, Vector3[] endPoints, bool pathsForAll, OnPathDelegate callback, int graphMask)
	{
		MultiTargetPath p = new MultiTargetPath { targetPoints = endPoints, pathsForAll = pathsForAll, startPoint = start, originalStartPoint = start };
		return StartMultiTargetPath(p, callback, graphMask);
	}

	/// <summary>No rendering: gizmos are not drawn.</summary>
	public void OnDrawGizmos()
	{
	}

	void Update()
	{
		if (!pending)
		{
			return;
		}
		Path p = path;
		RunModifiers(ModifierPass.PreProcess, p);
		p.Prepare();
		p.Initialize();
		p.CalculateStep(long.MaxValue);
		p.Cleanup();
		PostProcess(p);
		pending = false;
		if (p.callback != null)
		{
			p.callback(p);
		}
		OnPathDelegate seekerCallback = callback ?? pathCallback;
		if (seekerCallback != null)
		{
			seekerCallback(p);
		}
	}
}

namespace Pathfinding
{
	public interface IPathModifier
	{
		void Apply(Path p);
	}

	/// <summary>Puts an ABPath's ends on the points first asked for (originalStartPoint, originalEndPoint).</summary>
	public class StartEndModifier : IPathModifier
	{
		public void Apply(Path p)
		{
			ABPath ab = p as ABPath;
			if (ab != null && ab.vectorPath.Count > 0)
			{
				ab.vectorPath[0] = ab.originalStartPoint;
				ab.vectorPath[ab.vectorPath.Count - 1] = ab.originalEndPoint;
			}
		}
	}
}
