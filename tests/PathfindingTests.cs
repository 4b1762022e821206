/*
 * Drives a Seeker from Lua. StartGame gives Lua the seeker global and V for building points as
 * tables. Each test starts paths from Lua, runs frames, and reads what the callbacks stored in Lua
 * globals. Paths come back as C# objects and numbers come back as doubles.
 */
using Pathfinding;
using UnityEngine;
using Xunit;
using static LuaCutsceneTests;

// The seeker as Lua drives it: a path started from Lua is worked out in the seeker's next frame.
public class PathfindingTests
{
	// The game started; Lua holds the seeker as `seeker` and makes points with V(x, y, z).
	static Seeker StartGame()
	{
		LuaCutsceneTests.StartGame();
		Seeker seeker = new GameObject("Walker").AddComponent<Seeker>();
		Lua("seeker = ... function V(x, y, z) return {x = x, y = y, z = z} end", seeker);
		return seeker;
	}

	[Fact]
	public void StartPathCallsBackWithAStraightPath()
	{
		Seeker seeker = StartGame();
		// The callback does not run inside StartPath, so got is nil and IsDone is false.
		object[] r = Lua(@"seeker:StartPath(V(0, 0, 0), V(3, 0, 4), function(p) calls = (calls or 0) + 1; got = p end)
			return seeker:IsDone(), got");
		Assert.Equal(new object[] { false, null }, r);
		Engine.RunFrame(0.1f);
		Engine.RunFrame(0.1f);
		// From (1.5, 0, 2), the midpoint of a straight path to (3, 0, 4), the movement vector is
		// what is left: (1.5, 2).
		r = Lua(@"local v = got:GetMovementVector(V(1.5, 0, 2))
			return got, calls, seeker:IsDone(), got.startPoint.x, got.endPoint.z, v.x, v.z");
		Assert.Same(seeker.GetCurrentPath(), r[0]);
		Assert.Equal(new object[] { 1.0, true, 0.0, 4.0, 1.5, 2.0 }, r[1..]);
	}

	[Fact]
	public void LuaConstructsAPathAndSetsItsFields()
	{
		Seeker seeker = StartGame();
		// The constructed path keeps its own callback (got), while StartPath adds mine; one frame
		// completes it.
		Lua(@"seeker:StartPath(Pathfinding.ABPath.Construct(V(1, 0, 0), V(1, 0, 5), function(p) got = p end), function(p) mine = p end, -1)");
		Engine.RunFrame(0.1f);
		Assert.Same(seeker.GetCurrentPath(), Lua("return mine")[0]);
		object[] r = Lua(@"local e = Pathfinding.ABPath.New()
			local before = e:DebugString(1)
			e.startPoint = V(2, 0, 0); e.calculatePartial = true; e.startIntPoint = got.startIntPoint
			return e, before, e.startPoint.x, e.calculatePartial, got:DebugString(1), got:GetMovementVector(V(1, 0, 0)).z");
		Assert.Equal(new object[] { "Path Not Completed: 0 points, length 0.0", 2.0, true, "Path Completed: 2 points, length 5.0", 5.0 }, r[1..]);
		Assert.Equal(1000, ((ABPath)r[0]).startIntPoint.x);
	}

	[Fact]
	public void MultiTargetPathLeadsToTheNearestTarget()
	{
		Seeker seeker = StartGame();
		// Of the three targets, (0, 0, 2) is nearest, at index 1. With the flag false, only that
		// target keeps a vector path, and the callback fires once.
		Lua(@"seeker:StartMultiTargetPath(V(0, 0, 0), {V(9, 0, 0), V(0, 0, 2), V(5, 5, 5)}, false, function(p) calls = (calls or 0) + 1; got = p end, -1)");
		Engine.RunFrame(0.1f);
		Engine.RunFrame(0.1f);
		object[] r = Lua("return got, calls, got.endPoint.z, got:GetMovementVector(V(0, 0, 0)).z");
		Assert.Equal(new object[] { 1.0, 2.0, 2.0 }, r[1..]);
		MultiTargetPath p = (MultiTargetPath)r[0];
		Assert.Equal(1, p.chosenTarget);
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(p.vectorPaths, v => v != null));
	}

	[Fact]
	public void MultiTargetPathFromManyStartsKeepsAllForPathsForAll()
	{
		Seeker seeker = StartGame();
		// preProcessPath runs before the search and moves the end to (0, 0, 6), so both paths from
		// the two starts end there; with the flag true, each start keeps its path.
		Lua(@"seeker.preProcessPath = function(p) p.endPoint = V(0, 0, 6) end
			seeker:StartMultiTargetPath({V(0, 0, 9), V(0, 0, -1)}, V(0, 0, 0), true, function(p) got = p end, -1)");
		Engine.RunFrame(0.1f);
		MultiTargetPath p = (MultiTargetPath)Lua("return got")[0];
		Assert.Equal(new Vector3(0, 0, 9), p.startPoint);
		Assert.Equal(new[] { new Vector3(0, 0, 9), new Vector3(0, 0, 6) }, p.vectorPaths[0]);
		Assert.Equal(new[] { new Vector3(0, 0, -1), new Vector3(0, 0, 6) }, p.vectorPaths[1]);
	}

	[Fact]
	public void SeekerRunsItsCallbacksAndModifiersOnEachPath()
	{
		Seeker seeker = StartGame();
		// postProcessPath runs before pathCallback on each path. The first path still measures 10
		// from the origin after endPoint is set to 4, and a one-point StartPath matches no
		// overload.
		object[] r = Lua(@"order = {}
			seeker.pathCallback = function(p) order[#order + 1] = 'callback' end
			seeker.postProcessPath = function(p) order[#order + 1] = 'post ' .. p:GetMovementVector(V(0, 0, 0)).x end
			local p = seeker:GetNewPath(V(0, 0, 0), V(10, 0, 0))
			p.endPoint = V(4, 0, 0)
			seeker:StartPath(p, nil, -1)
			return pcall(seeker.StartPath, seeker, V(0, 0, 0))");
		Assert.Equal(false, r[0]);
		Assert.Contains("invalid arguments to method: Seeker.StartPath", (string)r[1]);
		Engine.RunFrame(0.1f);
		Lua("seeker:StartPath(V(0, 0, 0), V(2, 0, 0))");
		Engine.RunFrame(0.1f);
		Assert.Equal("post 10.0|callback|post 2.0|callback", Lua("return table.concat(order, '|')")[0]);
	}

	[Fact]
	public void ANewPathOrTheSeekersEndDropsThePathUnderWay()
	{
		Seeker seeker = StartGame();
		// Two paths started in one frame: only the second calls back, with x 2.
		Lua(@"got = {}
			local cb = function(p) got[#got + 1] = p.endPoint.x end
			seeker:StartPath(V(0, 0, 0), V(1, 0, 0), cb)
			seeker:StartPath(V(0, 0, 0), V(2, 0, 0), cb)");
		Engine.RunFrame(0.1f);
		Lua("seeker:StartPath(V(0, 0, 0), V(3, 0, 0), function(p) got[#got + 1] = 3 end)");
		// The seeker is destroyed before its pending path runs, so that callback never fires and
		// no current path remains.
		Object.DestroyImmediate(seeker.gameObject);
		Engine.RunFrame(0.1f);
		Engine.RunFrame(0.1f);
		Assert.Equal("2.0", Lua("return table.concat(got, '|')")[0]);
		Assert.Null(seeker.GetCurrentPath());
	}
}
