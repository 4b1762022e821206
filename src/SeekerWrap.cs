/*
 * Exposes the Seeker component to Lua scripts through ToLua. Register must run against a LuaState
 * to bind each static callback into Seeker's class table. Each callback then reads its arguments
 * from the Lua stack, converts them to C# values, calls the matching Seeker member, pushes any
 * result, and returns how many values it pushed. Any exception is caught and turned into a Lua
 * error, so a C# failure does not escape the callback. Delegate-typed arguments and fields accept
 * either a Lua function, which DelegateFactory wraps as an OnPathDelegate, or an existing delegate
 * object.
 */
using System;
using LuaInterface;
using UnityEngine;

public class SeekerWrap {
	/// <summary>
	/// Run once while the LuaState builds its class tables. BeginClass records MonoBehaviour as
	/// Seeker's base type, and every RegFunction and RegVar between BeginClass and EndClass goes
	/// into Seeker's table, so EndClass must come after the last registration.
	/// </summary>
	public static void Register (LuaState L) {
		L.BeginClass(typeof(Seeker), typeof(MonoBehaviour), null);
		L.RegFunction("GetCurrentPath", GetCurrentPath);
		L.RegFunction("OnDestroy", OnDestroy);
		L.RegFunction("ReleaseClaimedPath", ReleaseClaimedPath);
		L.RegFunction("RegisterModifier", RegisterModifier);
		L.RegFunction("DeregisterModifier", DeregisterModifier);
		L.RegFunction("PostProcess", PostProcess);
		L.RegFunction("RunModifiers", RunModifiers);
		L.RegFunction("IsDone", IsDone);
		L.RegFunction("GetNewPath", GetNewPath);
		L.RegFunction("StartPath", StartPath);
		L.RegFunction("StartMultiTargetPath", StartMultiTargetPath);
		L.RegFunction("OnDrawGizmos", OnDrawGizmos);
		// "__eq" routes Lua's == on two Seekers to op_Equality. "__tostring" uses ToLua's shared
		// converter instead of a Seeker-specific one.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter, so reading or assigning this field on a Seeker
		// from Lua runs the matching get_ or set_ callback below.
		L.RegVar("drawGizmos", get_drawGizmos, set_drawGizmos);
		L.RegVar("detailedGizmos", get_detailedGizmos, set_detailedGizmos);
		L.RegVar("startEndModifier", get_startEndModifier, set_startEndModifier);
		L.RegVar("traversableTags", get_traversableTags, set_traversableTags);
		L.RegVar("tagPenalties", get_tagPenalties, set_tagPenalties);
		L.RegVar("pathCallback", get_pathCallback, set_pathCallback);
		L.RegVar("preProcessPath", get_preProcessPath, set_preProcessPath);
		L.RegVar("postProcessPath", get_postProcessPath, set_postProcessPath);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCurrentPath (IntPtr L) {
		try {
			// The single argument is the Seeker itself, as passed by Lua's colon-call syntax. Any
			// other argument count raises a Lua error before the call. CheckObject also rejects a
			// value that is not a Seeker.
			ToLua.CheckArgsCount(L, 1);
			Seeker obj = (Seeker)ToLua.CheckObject(L, 1, typeof(Seeker));
			Pathfinding.Path result = obj.GetCurrentPath();
			ToLua.PushObject(L, result);
			// Returning 1 tells Lua that one value, the pushed path, is the call's result.
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnDestroy (IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			Seeker obj = (Seeker)ToLua.CheckObject(L, 1, typeof(Seeker));
			obj.OnDestroy();
			// Returning 0 means the call yields no values in Lua.
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReleaseClaimedPath (IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			Seeker obj = (Seeker)ToLua.CheckObject(L, 1, typeof(Seeker));
			obj.ReleaseClaimedPath();
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RegisterModifier (IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			Seeker obj = (Seeker)ToLua.CheckObject(L, 1, typeof(Seeker));
			// The second argument must be an object implementing IPathModifier; a Lua table or
			// function is rejected by CheckObject.
			Pathfinding.IPathModifier modifier = (Pathfinding.IPathModifier)ToLua.CheckObject(L, 2, typeof(Pathfinding.IPathModifier));
			obj.RegisterModifier(modifier);
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DeregisterModifier (IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			Seeker obj = (Seeker)ToLua.CheckObject(L, 1, typeof(Seeker));
			Pathfinding.IPathModifier modifier = (Pathfinding.IPathModifier)ToLua.CheckObject(L, 2, typeof(Pathfinding.IPathModifier));
			obj.DeregisterModifier(modifier);
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PostProcess (IntPtr L) {
		try {
			// Exactly two arguments are required: the Seeker and the Path to post-process.
			ToLua.CheckArgsCount(L, 2);
			Seeker obj = (Seeker)ToLua.CheckObject(L, 1, typeof(Seeker));
			Pathfinding.Path path = (Pathfinding.Path)ToLua.CheckObject(L, 2, typeof(Pathfinding.Path));
			obj.PostProcess(path);
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RunModifiers (IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 3);
			Seeker obj = (Seeker)ToLua.CheckObject(L, 1, typeof(Seeker));
			// The pass is checked with CheckObject against Seeker.ModifierPass, just like the
			// Seeker and Path arguments around it.
			Seeker.ModifierPass pass = (Seeker.ModifierPass)ToLua.CheckObject(L, 2, typeof(Seeker.ModifierPass));
			Pathfinding.Path path = (Pathfinding.Path)ToLua.CheckObject(L, 3, typeof(Pathfinding.Path));
			obj.RunModifiers(pass, path);
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsDone (IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			Seeker obj = (Seeker)ToLua.CheckObject(L, 1, typeof(Seeker));
			bool result = obj.IsDone();
			// The C# bool becomes a Lua boolean, so Lua tests it with plain truthiness.
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNewPath (IntPtr L) {
		try {
			// Exactly three arguments are required. The two positions are then read with
			// ToVector3, without a separate type check.
			ToLua.CheckArgsCount(L, 3);
			Seeker obj = (Seeker)ToLua.CheckObject(L, 1, typeof(Seeker));
			Vector3 start = ToLua.ToVector3(L, 2);
			Vector3 end = ToLua.ToVector3(L, 3);
			Pathfinding.ABPath result = obj.GetNewPath(start, end);
			ToLua.PushObject(L, result);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartPath (IntPtr L) {
		try {
			// The count includes the Seeker itself. The branches below try the StartPath overloads
			// in order, each pairing an exact count with a type check. A call is accepted only if
			// some branch matches both.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Seeker), typeof(Vector3), typeof(Vector3))) {
				Seeker obj = (Seeker)ToLua.ToObject(L, 1);
				Vector3 start = ToLua.ToVector3(L, 2);
				Vector3 end = ToLua.ToVector3(L, 3);
				Pathfinding.Path result = obj.StartPath(start, end);
				ToLua.PushObject(L, result);
				return 1;
			}

			// Two overloads take four arguments, and this one is tried first; they differ at
			// position 2. For example, seeker:StartPath(a, b, fn) gives a count of 4. It fails
			// here because a is a Vector3, not a Path, and it matches the next branch.
			if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(Seeker), typeof(Pathfinding.Path), typeof(OnPathDelegate), typeof(int))) {
				Seeker obj = (Seeker)ToLua.ToObject(L, 1);
				Pathfinding.Path path = (Pathfinding.Path)ToLua.ToObject(L, 2);
				OnPathDelegate callback = null;
				LuaTypes funcType = LuaDLL.lua_type(L, 3);

				// TypeChecker has already accepted position 3 as an OnPathDelegate. A non-function
				// value is therefore taken as an existing delegate object, while a Lua function is
				// wrapped in a new delegate that calls it.
				if (funcType != LuaTypes.LUA_TFUNCTION) {
					callback = (OnPathDelegate)ToLua.ToObject(L, 3);
				} else {
					LuaFunction func = ToLua.ToLuaFunction(L, 3);
					callback = DelegateFactory.CreateDelegate(typeof(OnPathDelegate), func) as OnPathDelegate;
				}

				// lua_tonumber yields a double, and the cast truncates toward zero, so 3.7 becomes
				// mask 3.
				int graphMask = (int)LuaDLL.lua_tonumber(L, 4);
				Pathfinding.Path result = obj.StartPath(path, callback, graphMask);
				ToLua.PushObject(L, result);
				return 1;
			}

			// This branch is reached only when position 2 is not a Path but all four positions fit
			// Seeker, Vector3, Vector3 and OnPathDelegate.
			if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(Seeker), typeof(Vector3), typeof(Vector3), typeof(OnPathDelegate))) {
				Seeker obj = (Seeker)ToLua.ToObject(L, 1);
				Vector3 start = ToLua.ToVector3(L, 2);
				Vector3 end = ToLua.ToVector3(L, 3);
				OnPathDelegate callback = null;
				LuaTypes funcType = LuaDLL.lua_type(L, 4);

				if (funcType != LuaTypes.LUA_TFUNCTION) {
					callback = (OnPathDelegate)ToLua.ToObject(L, 4);
				} else {
					LuaFunction func = ToLua.ToLuaFunction(L, 4);
					callback = DelegateFactory.CreateDelegate(typeof(OnPathDelegate), func) as OnPathDelegate;
				}

				Pathfinding.Path result = obj.StartPath(start, end, callback);
				ToLua.PushObject(L, result);
				return 1;
			}

			// The five-argument form adds the graph mask after the callback. It is read and
			// truncated the same way as in the Path overload.
			if (count == 5 && TypeChecker.CheckTypes(L, 1, typeof(Seeker), typeof(Vector3), typeof(Vector3), typeof(OnPathDelegate), typeof(int))) {
				Seeker obj = (Seeker)ToLua.ToObject(L, 1);
				Vector3 start = ToLua.ToVector3(L, 2);
				Vector3 end = ToLua.ToVector3(L, 3);
				OnPathDelegate callback = null;
				LuaTypes funcType = LuaDLL.lua_type(L, 4);

				if (funcType != LuaTypes.LUA_TFUNCTION) {
					callback = (OnPathDelegate)ToLua.ToObject(L, 4);
				} else {
					LuaFunction func = ToLua.ToLuaFunction(L, 4);
					callback = DelegateFactory.CreateDelegate(typeof(OnPathDelegate), func) as OnPathDelegate;
				}

				int graphMask = (int)LuaDLL.lua_tonumber(L, 5);
				Pathfinding.Path result = obj.StartPath(start, end, callback, graphMask);
				ToLua.PushObject(L, result);
				return 1;
			}

			// No branch matched the count and types, so a Lua error naming Seeker.StartPath is
			// raised instead of guessing an overload.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Seeker.StartPath");
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartMultiTargetPath (IntPtr L) {
		try {
			// The count includes the Seeker. Two overloads take six arguments and differ only in
			// which of positions 2 and 3 holds the Vector3 array.
			int count = LuaDLL.lua_gettop(L);

			// Here position 2 is a prepared MultiTargetPath rather than a point, and the mask at
			// position 4 is truncated to int.
			if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(Seeker), typeof(Pathfinding.MultiTargetPath), typeof(OnPathDelegate), typeof(int))) {
				Seeker obj = (Seeker)ToLua.ToObject(L, 1);
				Pathfinding.MultiTargetPath path = (Pathfinding.MultiTargetPath)ToLua.ToObject(L, 2);
				OnPathDelegate callback = null;
				LuaTypes funcType = LuaDLL.lua_type(L, 3);

				if (funcType != LuaTypes.LUA_TFUNCTION) {
					callback = (OnPathDelegate)ToLua.ToObject(L, 3);
				} else {
					LuaFunction func = ToLua.ToLuaFunction(L, 3);
					callback = DelegateFactory.CreateDelegate(typeof(OnPathDelegate), func) as OnPathDelegate;
				}

				int graphMask = (int)LuaDLL.lua_tonumber(L, 4);
				Pathfinding.MultiTargetPath result = obj.StartMultiTargetPath(path, callback, graphMask);
				ToLua.PushObject(L, result);
				return 1;
			}

			// The array-of-starts form is tested first. For example,
			// seeker:StartMultiTargetPath(p, {a, b}, true, fn, -1) fails this check at position 2
			// and matches the next branch.
			if (count == 6 && TypeChecker.CheckTypes(L, 1, typeof(Seeker), typeof(Vector3[]), typeof(Vector3), typeof(bool), typeof(OnPathDelegate), typeof(int))) {
				Seeker obj = (Seeker)ToLua.ToObject(L, 1);
				// CheckObjectArray converts the Lua value at position 2 into a new Vector3 array
				// for the call.
				Vector3[] startPoints = ToLua.CheckObjectArray<Vector3>(L, 2);
				Vector3 end = ToLua.ToVector3(L, 3);
				// lua_toboolean follows Lua truthiness: nil and false give false, and any other
				// value gives true.
				bool pathsForAll = LuaDLL.lua_toboolean(L, 4);
				OnPathDelegate callback = null;
				LuaTypes funcType = LuaDLL.lua_type(L, 5);

				if (funcType != LuaTypes.LUA_TFUNCTION) {
					callback = (OnPathDelegate)ToLua.ToObject(L, 5);
				} else {
					LuaFunction func = ToLua.ToLuaFunction(L, 5);
					callback = DelegateFactory.CreateDelegate(typeof(OnPathDelegate), func) as OnPathDelegate;
				}

				int graphMask = (int)LuaDLL.lua_tonumber(L, 6);
				Pathfinding.MultiTargetPath result = obj.StartMultiTargetPath(startPoints, end, pathsForAll, callback, graphMask);
				ToLua.PushObject(L, result);
				return 1;
			}

			// Mirror of the previous branch: one start point and an array of end points, with the
			// flag, callback and mask in the same positions.
			if (count == 6 && TypeChecker.CheckTypes(L, 1, typeof(Seeker), typeof(Vector3), typeof(Vector3[]), typeof(bool), typeof(OnPathDelegate), typeof(int))) {
				Seeker obj = (Seeker)ToLua.ToObject(L, 1);
				Vector3 start = ToLua.ToVector3(L, 2);
				Vector3[] endPoints = ToLua.CheckObjectArray<Vector3>(L, 3);
				bool pathsForAll = LuaDLL.lua_toboolean(L, 4);
				OnPathDelegate callback = null;
				LuaTypes funcType = LuaDLL.lua_type(L, 5);

				if (funcType != LuaTypes.LUA_TFUNCTION) {
					callback = (OnPathDelegate)ToLua.ToObject(L, 5);
				} else {
					LuaFunction func = ToLua.ToLuaFunction(L, 5);
					callback = DelegateFactory.CreateDelegate(typeof(OnPathDelegate), func) as OnPathDelegate;
				}

				int graphMask = (int)LuaDLL.lua_tonumber(L, 6);
				Pathfinding.MultiTargetPath result = obj.StartMultiTargetPath(start, endPoints, pathsForAll, callback, graphMask);
				ToLua.PushObject(L, result);
				return 1;
			}

			// Neither the four-argument form nor either six-argument form matched, so a Lua error
			// naming the method is raised.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Seeker.StartMultiTargetPath");
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnDrawGizmos (IntPtr L) {
		try {
			// One argument, the Seeker. Calling this from Lua runs the component's gizmo drawing
			// directly.
			ToLua.CheckArgsCount(L, 1);
			Seeker obj = (Seeker)ToLua.CheckObject(L, 1, typeof(Seeker));
			obj.OnDrawGizmos();
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality (IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			// The operands are taken with ToObject, without a type check, and cast to
			// UnityEngine.Object. That cast makes Unity's overloaded == decide, which counts a
			// destroyed object as equal to null.
			UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool result = left == right;
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_drawGizmos (IntPtr L) {
		// o is declared outside the try so the catch can tell why the access failed. If ToObject
		// gave null, the cast succeeds, the field read throws, and the catch reports "attempt to
		// index ... on a nil value"; otherwise the exception's own message is passed on.
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			bool ret = obj.drawGizmos;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index drawGizmos on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_detailedGizmos (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			bool ret = obj.detailedGizmos;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index detailedGizmos on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_startEndModifier (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			Pathfinding.StartEndModifier ret = obj.startEndModifier;
			ToLua.PushObject(L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index startEndModifier on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_traversableTags (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			int ret = obj.traversableTags;
			// The int field is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index traversableTags on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_tagPenalties (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			int[] ret = obj.tagPenalties;
			// The cast to Array selects ToLua's array overload of Push, so Lua receives the int
			// array object.
			ToLua.Push(L, (Array)ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index tagPenalties on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_pathCallback (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			OnPathDelegate ret = obj.pathCallback;
			// The cast to Delegate selects ToLua's delegate overload of Push.
			ToLua.Push(L, (Delegate)ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index pathCallback on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_preProcessPath (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			OnPathDelegate ret = obj.preProcessPath;
			ToLua.Push(L, (Delegate)ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index preProcessPath on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_postProcessPath (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			OnPathDelegate ret = obj.postProcessPath;
			ToLua.Push(L, (Delegate)ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index postProcessPath on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_drawGizmos (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			// luaL_checkboolean rejects a non-boolean value at position 2 with a Lua error before
			// the field is assigned.
			bool value = LuaDLL.luaL_checkboolean(L, 2);
			obj.drawGizmos = value;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index drawGizmos on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_detailedGizmos (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			bool value = LuaDLL.luaL_checkboolean(L, 2);
			obj.detailedGizmos = value;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index detailedGizmos on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_startEndModifier (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			// CheckObject requires a StartEndModifier at position 2 before it replaces the
			// Seeker's current modifier.
			Pathfinding.StartEndModifier value = (Pathfinding.StartEndModifier)ToLua.CheckObject(L, 2, typeof(Pathfinding.StartEndModifier));
			obj.startEndModifier = value;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index startEndModifier on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_traversableTags (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			// luaL_checknumber rejects non-numbers. The cast then truncates, so assigning 5.9
			// stores 5.
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.traversableTags = value;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index traversableTags on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_tagPenalties (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			// CheckNumberArray converts the Lua value into an int array, and the field is set to
			// that array.
			int[] value = ToLua.CheckNumberArray<int>(L, 2);
			obj.tagPenalties = value;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index tagPenalties on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_pathCallback (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			OnPathDelegate value = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 2);

			// This setter has no prior TypeChecker pass, so a non-function value goes through
			// CheckObject, which raises a Lua error if it is not an OnPathDelegate. A Lua function
			// is wrapped into a new delegate.
			if (funcType != LuaTypes.LUA_TFUNCTION) {
				value = (OnPathDelegate)ToLua.CheckObject(L, 2, typeof(OnPathDelegate));
			} else {
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				value = DelegateFactory.CreateDelegate(typeof(OnPathDelegate), func) as OnPathDelegate;
			}

			// The assignment replaces the whole delegate on the Seeker rather than adding to it.
			obj.pathCallback = value;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index pathCallback on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_preProcessPath (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			OnPathDelegate value = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 2);

			// Same conversion as set_pathCallback. A non-function must already be an
			// OnPathDelegate, and a Lua function is wrapped through DelegateFactory.
			if (funcType != LuaTypes.LUA_TFUNCTION) {
				value = (OnPathDelegate)ToLua.CheckObject(L, 2, typeof(OnPathDelegate));
			} else {
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				value = DelegateFactory.CreateDelegate(typeof(OnPathDelegate), func) as OnPathDelegate;
			}

			// Assignment replaces the Seeker's current preProcessPath delegate.
			obj.preProcessPath = value;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index preProcessPath on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_postProcessPath (IntPtr L) {
		object o = null;

		try {
			o = ToLua.ToObject(L, 1);
			Seeker obj = (Seeker)o;
			OnPathDelegate value = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 2);

			// Same conversion rule as the other delegate setters: CheckObject for delegate
			// objects, and DelegateFactory for Lua functions.
			if (funcType != LuaTypes.LUA_TFUNCTION) {
				value = (OnPathDelegate)ToLua.CheckObject(L, 2, typeof(OnPathDelegate));
			} else {
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				value = DelegateFactory.CreateDelegate(typeof(OnPathDelegate), func) as OnPathDelegate;
			}

			// Assignment replaces the Seeker's current postProcessPath delegate.
			obj.postProcessPath = value;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index postProcessPath on a nil value" : e.Message);
		}
	}
}
