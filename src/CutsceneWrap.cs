/*
 * Lets Lua scripts drive a Cutscene component. Register builds one Lua class entry that maps two
 * methods, two metamethods and eight properties onto the C# callbacks below. Each callback reads
 * its arguments by Lua stack index, with index 1 holding the Cutscene itself. Each callback
 * returns how many values it pushed: 1 for getters and equality, and 0 for setters, Play and Stop.
 * Every callback wraps its body in try/catch, so a C# exception is reported through
 * toluaL_exception rather than escaping the callback. Register must run before scripts can use any
 * of these names.
 */
using UnityEngine;

public class CutsceneWrap {
	/// <summary>
	/// Each delegate is created once and held in a static field, so Register reuses the same
	/// instances and they stay referenced while the class is loaded; the __eq and __tostring
	/// delegates are instead created inline in Register.
	/// </summary>
	static LuaInterface.LuaCSFunction _fn_Play = new LuaInterface.LuaCSFunction(Play);
	static LuaInterface.LuaCSFunction _fn_Stop = new LuaInterface.LuaCSFunction(Stop);
	static LuaInterface.LuaCSFunction _fn_get_totalTime = new LuaInterface.LuaCSFunction(get_totalTime);
	static LuaInterface.LuaCSFunction _fn_set_totalTime = new LuaInterface.LuaCSFunction(set_totalTime);
	static LuaInterface.LuaCSFunction _fn_get_playOnStart = new LuaInterface.LuaCSFunction(get_playOnStart);
	static LuaInterface.LuaCSFunction _fn_set_playOnStart = new LuaInterface.LuaCSFunction(set_playOnStart);
	static LuaInterface.LuaCSFunction _fn_get_playEndDestroy = new LuaInterface.LuaCSFunction(get_playEndDestroy);
	static LuaInterface.LuaCSFunction _fn_set_playEndDestroy = new LuaInterface.LuaCSFunction(set_playEndDestroy);
	static LuaInterface.LuaCSFunction _fn_get_sendMsg = new LuaInterface.LuaCSFunction(get_sendMsg);
	static LuaInterface.LuaCSFunction _fn_set_sendMsg = new LuaInterface.LuaCSFunction(set_sendMsg);
	static LuaInterface.LuaCSFunction _fn_get_colliderTag = new LuaInterface.LuaCSFunction(get_colliderTag);
	static LuaInterface.LuaCSFunction _fn_set_colliderTag = new LuaInterface.LuaCSFunction(set_colliderTag);
	static LuaInterface.LuaCSFunction _fn_get_scriptName = new LuaInterface.LuaCSFunction(get_scriptName);
	static LuaInterface.LuaCSFunction _fn_set_scriptName = new LuaInterface.LuaCSFunction(set_scriptName);
	static LuaInterface.LuaCSFunction _fn_get_actions = new LuaInterface.LuaCSFunction(get_actions);
	static LuaInterface.LuaCSFunction _fn_set_actions = new LuaInterface.LuaCSFunction(set_actions);
	static LuaInterface.LuaCSFunction _fn_get_events = new LuaInterface.LuaCSFunction(get_events);
	static LuaInterface.LuaCSFunction _fn_set_events = new LuaInterface.LuaCSFunction(set_events);

	/// <summary>
	/// Every RegFunction and RegVar call must sit between BeginClass and EndClass; MonoBehaviour is
	/// passed as the base type of the Lua class.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(Cutscene), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Play", _fn_Play);
		L.RegFunction("Stop", _fn_Stop);
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter and a setter under one name, so reading totalTime from Lua runs
		// get_totalTime and assigning it runs set_totalTime.
		L.RegVar("totalTime", _fn_get_totalTime, _fn_set_totalTime);
		L.RegVar("playOnStart", _fn_get_playOnStart, _fn_set_playOnStart);
		L.RegVar("playEndDestroy", _fn_get_playEndDestroy, _fn_set_playEndDestroy);
		L.RegVar("sendMsg", _fn_get_sendMsg, _fn_set_sendMsg);
		L.RegVar("colliderTag", _fn_get_colliderTag, _fn_set_colliderTag);
		L.RegVar("scriptName", _fn_get_scriptName, _fn_set_scriptName);
		L.RegVar("actions", _fn_get_actions, _fn_set_actions);
		L.RegVar("events", _fn_get_events, _fn_set_events);
		L.EndClass();
	}

	/// <summary>
	/// Expects exactly one argument, the Cutscene receiver, as passed by Lua colon-call syntax;
	/// CheckObject verifies its type before Play runs, and nothing is pushed back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Play(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Cutscene obj = (Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(Cutscene));
			obj.Play();
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same argument rules as Play: one argument, checked to be a Cutscene, and no return values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Stop(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Cutscene obj = (Cutscene)LuaInterface.ToLua.CheckObject(L, 1, typeof(Cutscene));
			obj.Stop();
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs the Lua == operator; both arguments are read without a type check and cast to
	/// UnityEngine.Object, so a non-Unity value makes the cast throw and the catch reports it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses Unity's overloaded == operator, so a destroyed component equals null here.
			bool o = arg0==arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Every property getter follows this pattern: ToObject reads index 1 without a type check, and
	/// a wrong type makes the cast throw.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_totalTime(System.IntPtr L) {
		// o is declared outside the try so the catch can tell the two failures apart. If o is
		// still null, the receiver was nil, and the nil-index message is chosen. For example,
		// calling the getter on nil leaves obj null, and the field read throws. If o is set, the
		// cast or the read failed, and the exception's own message is kept.
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			float ret = (float)obj.totalTime;
			// lua_pushnumber takes a double, so the float widens exactly; 2.5 reads back in Lua as
			// 2.5.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}		
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index totalTime on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Same receiver handling as get_totalTime; the flag is pushed as a Lua boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_playOnStart(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			bool ret = obj.playOnStart;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}		
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index playOnStart on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_playEndDestroy(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			bool ret = obj.playEndDestroy;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}		
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index playEndDestroy on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_sendMsg(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			bool ret = obj.sendMsg;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}		
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sendMsg on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Same receiver handling; the tag is returned to Lua as a string.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_colliderTag(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			string ret = (string)obj.colliderTag;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}		
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index colliderTag on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Same pattern as get_colliderTag, returning scriptName as a Lua string.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_scriptName(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			string ret = (string)obj.scriptName;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}		
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index scriptName on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// ToLua.Push hands the whole CutsceneAction array back as a single return value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_actions(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			CutsceneAction[] ret = obj.actions;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}		
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index actions on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Same as get_actions, for the CutsceneEvent array.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_events(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			CutsceneEvent[] ret = obj.events;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}		
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index events on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Setters read the receiver the same way as getters and take the new value from index 2. They
	/// assign it and return 0, since nothing is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_totalTime(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			// luaL_checknumber yields a double that is narrowed to float, so precision is lost;
			// 0.1 from Lua is stored as about 0.100000001.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.totalTime = arg0;
			return 0;
		} 
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index totalTime on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// luaL_checkboolean validates index 2 before the assignment, so a non-boolean value leaves
	/// playOnStart unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_playOnStart(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.playOnStart = arg0;
			return 0;
		} 
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index playOnStart on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Same boolean check-then-assign pattern as set_playOnStart.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_playEndDestroy(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.playEndDestroy = arg0;
			return 0;
		} 
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index playEndDestroy on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Same boolean check-then-assign pattern, for sendMsg.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_sendMsg(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.sendMsg = arg0;
			return 0;
		} 
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sendMsg on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// CheckString reads index 2 before the tag is replaced, so a failed check leaves the old tag
	/// in place.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_colliderTag(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.colliderTag = arg0;
			return 0;
		} 
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index colliderTag on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Same string check-then-assign pattern as set_colliderTag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_scriptName(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.scriptName = arg0;
			return 0;
		} 
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index scriptName on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// CheckObjectArray converts the Lua value at index 2 into a CutsceneAction array, which then
	/// replaces the field as a whole.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_actions(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			CutsceneAction[] arg0 = LuaInterface.ToLua.CheckObjectArray<CutsceneAction>(L, 2);
			obj.actions = arg0;
			return 0;
		} 
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index actions on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Same as set_actions, for the CutsceneEvent array held in events.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_events(System.IntPtr L) {
		object o = null;
	
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Cutscene obj = (Cutscene)o;
			CutsceneEvent[] arg0 = LuaInterface.ToLua.CheckObjectArray<CutsceneEvent>(L, 2);
			obj.events = arg0;
			return 0;
		} 
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index events on a nil value" : e.Message);
		}
	}
}
