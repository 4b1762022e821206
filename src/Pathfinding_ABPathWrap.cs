/*
 * Exposes Pathfinding.ABPath to Lua: Register binds each static callback below to a Lua name, and
 * Lua calls them with a raw state pointer. Every callback reads its arguments from the Lua stack
 * by position, with position 1 holding the path object for instance members. It calls the matching
 * ABPath member, pushes any result, and returns how many values it pushed. Exceptions are caught
 * inside each callback and turned into a Lua error through toluaL_exception, so none leave the
 * callback. Field getters and setters share one pattern that reports a nil-index message when the
 * object at position 1 is missing.
 */
using System;
using LuaInterface;
using UnityEngine;
/// <summary>
/// Holds no state of its own; every member is static, and Register is the only public entry point.
/// </summary>
public class Pathfinding_ABPathWrap
{
	/// <summary>
	/// Called once per Lua state while that state is being set up. Every RegFunction and RegVar
	/// call must sit between BeginClass and EndClass so that it lands in the ABPath class table.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Passes Pathfinding.Path as the base type, so ABPath is registered as a subclass of Path
		// rather than as a standalone class.
		L.BeginClass(typeof(Pathfinding.ABPath), typeof(Pathfinding.Path), null);
		// Construct is a static factory taking start, end and callback, unlike New below, which
		// takes no arguments at all.
		L.RegFunction("Construct", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.Construct));
		L.RegFunction("GetConnectionSpecialCost", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.GetConnectionSpecialCost));
		L.RegFunction("Reset", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.Reset));
		L.RegFunction("Prepare", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.Prepare));
		L.RegFunction("Initialize", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.Initialize));
		L.RegFunction("Cleanup", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.Cleanup));
		L.RegFunction("CalculateStep", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.CalculateStep));
		L.RegFunction("ResetCosts", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.ResetCosts));
		L.RegFunction("DebugString", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.DebugString));
		L.RegFunction("GetMovementVector", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.GetMovementVector));
		// Lua's ABPath.New maps to the private creator below, which accepts only an empty argument
		// list.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap._CreatePathfinding_ABPath));
		// __tostring is handled by the shared ToLua helper instead of a wrapper from this class.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so every field registered here can be read and
		// written from Lua.
		L.RegVar("recalcStartEndCosts", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.get_recalcStartEndCosts), new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.set_recalcStartEndCosts));
		L.RegVar("startNode", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.get_startNode), new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.set_startNode));
		L.RegVar("endNode", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.get_endNode), new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.set_endNode));
		L.RegVar("startHint", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.get_startHint), new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.set_startHint));
		L.RegVar("endHint", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.get_endHint), new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.set_endHint));
		L.RegVar("originalStartPoint", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.get_originalStartPoint), new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.set_originalStartPoint));
		L.RegVar("originalEndPoint", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.get_originalEndPoint), new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.set_originalEndPoint));
		L.RegVar("startPoint", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.get_startPoint), new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.set_startPoint));
		L.RegVar("endPoint", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.get_endPoint), new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.set_endPoint));
		L.RegVar("startIntPoint", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.get_startIntPoint), new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.set_startIntPoint));
		L.RegVar("calculatePartial", new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.get_calculatePartial), new LuaInterface.LuaCSFunction(Pathfinding_ABPathWrap.set_calculatePartial));
		// Closes the class table that BeginClass opened; registrations placed after this line
		// would not belong to ABPath.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks each static callback as one that native code may call back into, which
	/// AOT-compiled Unity builds need for delegates handed to native code.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreatePathfinding_ABPath(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop returns the number of values on the stack, which here is the number of
			// arguments. For example, ABPath.New() gives 0 and creates a path, while ABPath.New(1)
			// gives 1 and raises the ctor error.
			int count = LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				Pathfinding.ABPath o = new Pathfinding.ABPath();
				// The new path is pushed as a userdata object, and the 1 returned tells Lua that
				// one value is on the stack.
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				// luaL_throw raises the Lua error, and its return value is passed straight back as
				// the callback result.
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Pathfinding.ABPath.New");
			}
		}
		catch (Exception e)
		{
			// Any exception during creation is reported to Lua through toluaL_exception with no
			// custom message.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Construct(IntPtr L)
	{
		int result;
		try
		{
			// Construct is static, so there is no self argument: the three positions are start,
			// end and callback.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			// Positions 1 and 2 are read as Vector3 values through ToVector3.
			Vector3 start = LuaInterface.ToLua.ToVector3(L, 1);
			Vector3 end = LuaInterface.ToLua.ToVector3(L, 2);
			OnPathDelegate callback = null;
			// The callback can come in two forms, checked by the Lua type at position 3.
			LuaTypes funcType = LuaDLL.lua_type(L, 3);
			if (funcType != LuaTypes.LUA_TFUNCTION)
			{
				// Any value that is not a Lua function goes through CheckObject and must already
				// be an OnPathDelegate object, or the check fails.
				callback = (OnPathDelegate)LuaInterface.ToLua.CheckObject(L, 3, typeof(OnPathDelegate));
			}
			else
			{
				LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
				// A Lua function is wrapped by DelegateFactory into an OnPathDelegate, so the path
				// can call back into Lua.
				callback = DelegateFactory.CreateDelegate(typeof(OnPathDelegate), func) as OnPathDelegate;
			}
			// The factory builds the path from the two points and the delegate, and the result is
			// pushed as one return value.
			Pathfinding.ABPath o = Pathfinding.ABPath.Construct(start, end, callback);
			LuaInterface.ToLua.PushObject(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetConnectionSpecialCost(IntPtr L)
	{
		int result;
		try
		{
			// Four arguments are expected: the path as self, two graph nodes and a number.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pathfinding.ABPath));
			Pathfinding.GraphNode a = (Pathfinding.GraphNode)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pathfinding.GraphNode));
			Pathfinding.GraphNode b = (Pathfinding.GraphNode)LuaInterface.ToLua.CheckObject(L, 3, typeof(Pathfinding.GraphNode));
			// luaL_checknumber yields a double, which the cast truncates toward zero. For example,
			// 3.7 becomes 3.
			uint c = (uint)LuaDLL.luaL_checknumber(L, 4);
			uint connectionSpecialCost = aBPath.GetConnectionSpecialCost(a, b, c);
			// The uint result goes back to Lua as a plain number.
			LuaDLL.lua_pushnumber(L, connectionSpecialCost);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Reset(IntPtr L)
	{
		int result;
		try
		{
			// Reset, Prepare, Initialize, Cleanup and CalculateStep each return 0 because they
			// push nothing. This wrapper does not enforce any order among these calls, so Lua code
			// must call them in whatever order ABPath needs.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pathfinding.ABPath));
			aBPath.Reset();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Prepare(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pathfinding.ABPath));
			aBPath.Prepare();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Initialize(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pathfinding.ABPath));
			// Like its neighbours, this only forwards the call; any state it changes lives inside
			// the ABPath object.
			aBPath.Initialize();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Cleanup(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pathfinding.ABPath));
			aBPath.Cleanup();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CalculateStep(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pathfinding.ABPath));
			// The target tick is read as a 64-bit integer with tolua_checkint64 rather than as a
			// double number.
			long targetTick = LuaDLL.tolua_checkint64(L, 2);
			// The method returns nothing to Lua, so any progress must be read afterwards through
			// the path's fields or other members.
			aBPath.CalculateStep(targetTick);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ResetCosts(IntPtr L)
	{
		int result;
		try
		{
			// Position 2 is a second path object, handed to ResetCosts on the path at position 1.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pathfinding.ABPath));
			Pathfinding.Path p = (Pathfinding.Path)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pathfinding.Path));
			aBPath.ResetCosts(p);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DebugString(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pathfinding.ABPath));
			// The log level is read with CheckObject as a PathLog object, not as a raw number.
			PathLog level = (PathLog)LuaInterface.ToLua.CheckObject(L, 2, typeof(PathLog));
			string value = aBPath.DebugString(level);
			// The debug text is pushed as a Lua string, giving one return value.
			LuaDLL.lua_pushstring(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetMovementVector(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)LuaInterface.ToLua.CheckObject(L, 1, typeof(Pathfinding.ABPath));
			// The query point is read as a Vector3, and the result vector is pushed back with the
			// Push overload for Vector3.
			Vector3 point = LuaInterface.ToLua.ToVector3(L, 2);
			Vector3 movementVector = aBPath.GetMovementVector(point);
			LuaInterface.ToLua.Push(L, movementVector);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Getters read self with ToObject rather than CheckObject, so position 1 gets no type check
	/// before the cast.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_recalcStartEndCosts(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// obj is assigned before the cast and the field read so the catch block can tell a
			// missing object from other failures. If obj is null, the cast succeeds and the field
			// access throws. If it is another type, the cast throws with obj set.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			bool recalcStartEndCosts = aBPath.recalcStartEndCosts;
			LuaDLL.lua_pushboolean(L, recalcStartEndCosts);
			result = 1;
		}
		catch (Exception e)
		{
			// When obj is null, the error reads like an ordinary Lua nil-index error naming the
			// field. Otherwise the exception's own message is used.
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index recalcStartEndCosts on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_startNode(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Pathfinding.GraphNode startNode = aBPath.startNode;
			// Graph node fields are pushed as objects with PushObject, the same call used for
			// paths.
			LuaInterface.ToLua.PushObject(L, startNode);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index startNode on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_endNode(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Pathfinding.GraphNode endNode = aBPath.endNode;
			LuaInterface.ToLua.PushObject(L, endNode);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index endNode on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_startHint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Pathfinding.GraphNode startHint = aBPath.startHint;
			LuaInterface.ToLua.PushObject(L, startHint);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index startHint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_endHint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Pathfinding.GraphNode endHint = aBPath.endHint;
			LuaInterface.ToLua.PushObject(L, endHint);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index endHint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_originalStartPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Vector3 originalStartPoint = aBPath.originalStartPoint;
			// Vector3 fields are pushed with the Push overload used for Vector3, matching how the
			// Vector3 setters read them with ToVector3.
			LuaInterface.ToLua.Push(L, originalStartPoint);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index originalStartPoint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_originalEndPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Vector3 originalEndPoint = aBPath.originalEndPoint;
			LuaInterface.ToLua.Push(L, originalEndPoint);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index originalEndPoint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_startPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Vector3 startPoint = aBPath.startPoint;
			LuaInterface.ToLua.Push(L, startPoint);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index startPoint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_endPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Vector3 endPoint = aBPath.endPoint;
			LuaInterface.ToLua.Push(L, endPoint);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index endPoint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_startIntPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Pathfinding.Int3 startIntPoint = aBPath.startIntPoint;
			// Int3 is pushed with PushValue rather than the Push overload used for Vector3, and
			// the matching setter reads it back with CheckObject.
			LuaInterface.ToLua.PushValue(L, startIntPoint);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index startIntPoint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_calculatePartial(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			bool calculatePartial = aBPath.calculatePartial;
			// Boolean fields come back as Lua booleans, each giving a single return value.
			LuaDLL.lua_pushboolean(L, calculatePartial);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index calculatePartial on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_recalcStartEndCosts(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// In setters, position 1 is the object and position 2 the new value, as Lua passes
			// them for field assignment.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			// luaL_checkboolean reads position 2 as a boolean for the flag.
			bool recalcStartEndCosts = LuaDLL.luaL_checkboolean(L, 2);
			aBPath.recalcStartEndCosts = recalcStartEndCosts;
			// Setters return 0 because an assignment leaves no value on the stack.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index recalcStartEndCosts on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_startNode(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			// Unlike self, the new node value is checked with CheckObject against GraphNode before
			// it is assigned.
			Pathfinding.GraphNode startNode = (Pathfinding.GraphNode)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pathfinding.GraphNode));
			aBPath.startNode = startNode;
			result = 0;
		}
		catch (Exception e)
		{
			// The message for a null obj names the field being set, using the same wording as the
			// getter.
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index startNode on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_endNode(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Pathfinding.GraphNode endNode = (Pathfinding.GraphNode)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pathfinding.GraphNode));
			aBPath.endNode = endNode;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index endNode on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_startHint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Pathfinding.GraphNode startHint = (Pathfinding.GraphNode)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pathfinding.GraphNode));
			aBPath.startHint = startHint;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index startHint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_endHint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Pathfinding.GraphNode endHint = (Pathfinding.GraphNode)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pathfinding.GraphNode));
			aBPath.endHint = endHint;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index endHint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_originalStartPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			// Point setters read the new value with ToVector3 and assign it straight to the field;
			// nothing else in the path is updated here.
			Vector3 originalStartPoint = LuaInterface.ToLua.ToVector3(L, 2);
			aBPath.originalStartPoint = originalStartPoint;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index originalStartPoint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_originalEndPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Vector3 originalEndPoint = LuaInterface.ToLua.ToVector3(L, 2);
			aBPath.originalEndPoint = originalEndPoint;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index originalEndPoint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_startPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Vector3 startPoint = LuaInterface.ToLua.ToVector3(L, 2);
			aBPath.startPoint = startPoint;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index startPoint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_endPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			Vector3 endPoint = LuaInterface.ToLua.ToVector3(L, 2);
			aBPath.endPoint = endPoint;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index endPoint on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_startIntPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			// CheckObject returns object, and the cast then unboxes it, so the value at position 2
			// must hold an Int3 exactly.
			Pathfinding.Int3 startIntPoint = (Pathfinding.Int3)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pathfinding.Int3));
			aBPath.startIntPoint = startIntPoint;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index startIntPoint on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_calculatePartial(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Pathfinding.ABPath aBPath = (Pathfinding.ABPath)obj;
			// The flag is only stored here; any effect it has on the search happens inside ABPath
			// code.
			bool calculatePartial = LuaDLL.luaL_checkboolean(L, 2);
			aBPath.calculatePartial = calculatePartial;
			result = 0;
		}
		catch (Exception e)
		{
			// Failures from reading the value at position 2 land in this catch too, and since obj
			// is already set they report the exception's own message.
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index calculatePartial on a nil value" : e.Message);
		}
		return result;
	}
}
