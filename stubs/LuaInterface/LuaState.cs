// Stand-in for ToLua's LuaInterface.LuaState: a Lua 5.4 state run by KeraLua, with the class tables the
// generated *Wrap.cs files register into. Plain: no loader, no looper, no debugger.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface
{
	public delegate int LuaCSFunction(IntPtr L);

	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) { }
	}

	public class LuaException : Exception
	{
		public LuaException(string message) : base(message) { }
	}

	public class LuaState : IDisposable
	{
		// A C# function never raises a Lua error itself (lua_error across managed frames hangs on Linux):
		// it returns the marker E and a message, and the Lua wrapper around it calls error().
		// An object's userdata finds members on its class table (functions, then ".get"/".set"), then on
		// its registered base classes (".base").
		const string Boot = @"
local E, free, log = ...
local rawget, rawequal, getmetatable = rawget, rawequal, getmetatable
local function chk(a, ...) if rawequal(a, E) then error((...), 2) end return a, ... end
local function wrap(f) return function(...) return chk(f(...)) end end
local function get(c, o, k)
	while c do
		local v = rawget(c, k)
		if v ~= nil then return v end
		v = rawget(c, '.get')[k]
		if v then return v(o) end
		c = rawget(c, '.base')
	end
end
local function set(c, o, k, v)
	while c do
		local s = rawget(c, '.set')[k]
		if s then return s(o, v) end
		c = rawget(c, '.base')
	end
	error('field or property ' .. tostring(k) .. ' cannot be set', 2)
end
local meta = {__index = function(c, k) return get(c, c, k) end, __newindex = function(c, k, v) return set(c, c, k, v) end}
local index = function(o, k) return get(getmetatable(o), o, k) end
local newindex = function(o, k, v) return set(getmetatable(o), o, k, v) end
print = function(...)
	local t = table.pack(...)
	for i = 1, t.n do t[i] = tostring(t[i]) end
	log(table.concat(t, '\t'))
end
return wrap, function(c)
	c['.get'], c['.set'], c.__index, c.__newindex, c.__gc = {}, {}, index, newindex, free
	return setmetatable(c, meta)
end";

		static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
		internal readonly Lua lua = new Lua();
		readonly List<object> objects = new List<object>();
		readonly Stack<int> freeIds = new Stack<int>();
		readonly List<KeraLua.LuaFunction> keep = new List<KeraLua.LuaFunction>();
		readonly Dictionary<Type, int> classes = new Dictionary<Type, int>();
		readonly List<LuaFunction> delayed = new List<LuaFunction>();
		readonly int wrapRef, newClassRef;
		int current;
		internal bool disposed;

		public LuaState()
		{
			states[lua.Handle] = this;
			lua.NewTable();
			lua.SetField((int)LuaRegistry.Index, "tolua_err");
			lua.LoadString(Boot, "tolua");
			lua.GetField(LuaRegistry.Index, "tolua_err");
			lua.PushCFunction(Keep(Free));
			lua.PushCFunction(Keep(Log));
			lua.Call(3, 2);
			newClassRef = lua.Ref(LuaRegistry.Index);
			wrapRef = lua.Ref(LuaRegistry.Index);
			lua.PushGlobalTable();
			PushFunction(TypeOf);
			ToLua.RawSetField(lua, -2, "typeof");
			lua.Pop(1);
			BeginClass(typeof(object), null);
			RegFunction("__tostring", ToLua.op_ToString);
			BeginClass(typeof(EventObject), typeof(object));
			RegFunction("__add", EventObject.Add);
			RegFunction("__sub", EventObject.Sub);
			EndClass();
		}

		/// <summary>The state that L, its main thread or one of its coroutines, belongs to.</summary>
		public static LuaState Get(IntPtr L)
		{
			LuaState state;
			states.TryGetValue(Lua.FromIntPtr(L).MainThread.Handle, out state);
			return state;
		}

		KeraLua.LuaFunction Keep(LuaCSFunction f)
		{
			KeraLua.LuaFunction k = L =>
			{
				try
				{
					return f(L);
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			};
			keep.Add(k);
			return k;
		}

		void PushFunction(LuaCSFunction f)
		{
			lua.RawGetInteger(LuaRegistry.Index, wrapRef);
			lua.PushCFunction(Keep(f));
			lua.Call(1, 1);
		}

		/// <summary>Makes the class table of t under its full name (namespaces as nested tables); the wraps pass no name of their own.</summary>
		public void BeginClass(Type t, Type baseType, string name = null)
		{
			lua.PushGlobalTable();
			string[] path = ((t.Namespace == null ? "" : t.Namespace + ".") + t.Name).Split('.');
			for (int i = 0; i < path.Length; i++)
			{
				if (ToLua.RawField(lua, -1, path[i]) != LuaType.Table)
				{
					lua.Pop(1);
					lua.NewTable();
					if (i == path.Length - 1)
					{
						lua.RawGetInteger(LuaRegistry.Index, newClassRef);
						lua.Insert(-2);
						lua.Call(1, 1);
					}
					lua.PushCopy(-1);
					ToLua.RawSetField(lua, -3, path[i]);
				}
				lua.Remove(-2);
			}
			ToLua.PushObject(lua.Handle, t);
			ToLua.RawSetField(lua, -2, ".type");
			current = classes[t] = lua.Ref(LuaRegistry.Index);
		}

		public void RegFunction(string name, LuaCSFunction f)
		{
			lua.RawGetInteger(LuaRegistry.Index, current);
			PushFunction(f);
			ToLua.RawSetField(lua, -2, name);
			lua.Pop(1);
		}

		public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
		{
			lua.RawGetInteger(LuaRegistry.Index, current);
			foreach (var pair in new[] { (".get", get), (".set", set) })
			{
				if (pair.Item2 != null)
				{
					ToLua.RawField(lua, -1, pair.Item1);
					PushFunction(pair.Item2);
					lua.SetField(-2, name);
					lua.Pop(1);
				}
			}
			lua.Pop(1);
		}

		/// <summary>Links every class table to the table of its nearest registered base class.</summary>
		public void EndClass()
		{
			foreach (KeyValuePair<Type, int> c in classes)
			{
				lua.RawGetInteger(LuaRegistry.Index, c.Value);
				PushClass(lua, c.Key.BaseType);
				ToLua.RawSetField(lua, -2, ".base");
				lua.Pop(1);
			}
		}

		void PushClass(Lua l, Type t)
		{
			while (t != null && !classes.ContainsKey(t))
			{
				t = t.BaseType;
			}
			if (t == null)
			{
				l.PushNil();
			}
			else
			{
				l.RawGetInteger(LuaRegistry.Index, classes[t]);
			}
		}

		internal void PushObject(Lua l, object o)
		{
			int id = freeIds.Count > 0 ? freeIds.Pop() : objects.Count;
			if (id == objects.Count)
			{
				objects.Add(o);
			}
			objects[id] = o;
			Marshal.WriteInt32(l.NewUserData(4), id);
			PushClass(l, o.GetType());
			l.SetMetaTable(-2);
		}

		internal object ToObject(Lua l, int pos)
		{
			return objects[Marshal.ReadInt32(l.ToUserData(pos))];
		}

		int Free(IntPtr L)
		{
			int id = Marshal.ReadInt32(Lua.FromIntPtr(L).ToUserData(1));
			objects[id] = null;
			freeIds.Push(id);
			return 0;
		}

		static int Log(IntPtr L)
		{
			UnityEngine.Debug.Log(Lua.FromIntPtr(L).ToString(1, false));
			return 0;
		}

		/// <summary>Lua's typeof(x): the System.Type of a registered class table, or of a full type name.</summary>
		static int TypeOf(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			if (l.Type(1) == LuaType.Table)
			{
				ToLua.RawField(l, 1, ".type");
				return 1;
			}
			string name = ToLua.CheckString(L, 1);
			Type t = Type.GetType(name);
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = t ?? a.GetType(name);
			}
			ToLua.PushObject(L, t);
			return 1;
		}

		public void DoFile(string fileName)
		{
			int top = lua.GetTop();
			if (lua.LoadFile(fileName) != LuaStatus.OK || lua.PCall(0, 0, 0) != LuaStatus.OK)
			{
				string message = lua.ToString(-1, false);
				lua.SetTop(top);
				throw new LuaException(message);
			}
		}

		/// <summary>The function at a dotted path from the globals ("_G.Main", "module.func"), or null.</summary>
		public LuaFunction GetFunction(string name)
		{
			lua.PushGlobalTable();
			foreach (string key in name.Split('.'))
			{
				if (lua.Type(-1) == LuaType.Table)
				{
					lua.PushString(key);
					lua.RawGet(-2);
				}
				else
				{
					lua.PushNil();
				}
				lua.Remove(-2);
			}
			LuaFunction f = lua.Type(-1) == LuaType.Function ? new LuaFunction(this, lua, -1) : null;
			lua.Pop(1);
			return f;
		}

		/// <summary>Disposes f at the next Collect, once calls under way are over.</summary>
		public void DelayDispose(LuaFunction f)
		{
			delayed.Add(f);
		}

		public void Collect()
		{
			foreach (LuaFunction f in delayed)
			{
				f.Dispose();
			}
			delayed.Clear();
		}

		public void Dispose()
		{
			if (!disposed)
			{
				disposed = true;
				states.Remove(lua.Handle);
				lua.Close();
				objects.Clear();
				keep.Clear();
			}
		}
	}
}
