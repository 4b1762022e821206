// Stand-in for ToLua's LuaInterface.LuaDLL: the few Lua C API calls the wraps make, through KeraLua.
using System;
using KeraLua;

namespace LuaInterface
{
	/// <summary>
	/// Only the function tag is named here, while ToLua's enum names every Lua type; lua_type still
	/// returns the other type numbers, unnamed.
	/// </summary>
	public enum LuaTypes
	{
		LUA_TFUNCTION = 6,
	}

	public static class LuaDLL
	{
		public static int lua_gettop(IntPtr L)
		{
			return Lua.FromIntPtr(L).GetTop();
		}

		public static LuaTypes lua_type(IntPtr L, int pos)
		{
			return (LuaTypes)Lua.FromIntPtr(L).Type(pos);
		}

		public static int lua_isuserdata(IntPtr L, int pos)
		{
			return Lua.FromIntPtr(L).IsUserData(pos) ? 1 : 0;
		}

		public static double lua_tonumber(IntPtr L, int pos)
		{
			return Lua.FromIntPtr(L).ToNumber(pos);
		}

		public static bool lua_toboolean(IntPtr L, int pos)
		{
			return Lua.FromIntPtr(L).ToBoolean(pos);
		}

		public static void lua_pushboolean(IntPtr L, bool b)
		{
			Lua.FromIntPtr(L).PushBoolean(b);
		}

		public static void lua_pushnumber(IntPtr L, double n)
		{
			Lua.FromIntPtr(L).PushNumber(n);
		}

		public static void lua_pushinteger(IntPtr L, long n)
		{
			Lua.FromIntPtr(L).PushInteger(n);
		}

		public static void lua_pushstring(IntPtr L, string s)
		{
			Lua.FromIntPtr(L).PushString(s);
		}

		public static double luaL_checknumber(IntPtr L, int pos)
		{
			return (double)ToLua.CheckObject(L, pos, typeof(double));
		}

		public static bool luaL_checkboolean(IntPtr L, int pos)
		{
			return (bool)ToLua.CheckObject(L, pos, typeof(bool));
		}

		public static long tolua_checkint64(IntPtr L, int pos)
		{
			return (long)ToLua.CheckObject(L, pos, typeof(long));
		}

		/// <summary>Returns the Lua error message to the function's wrapper, which raises it.</summary>
		public static int luaL_throw(IntPtr L, string message)
		{
			Lua l = Lua.FromIntPtr(L);
			l.GetField(LuaRegistry.Index, "tolua_err");
			l.PushString(message);
			return 2;
		}

		public static int toluaL_exception(IntPtr L, Exception e, string message = null)
		{
			return luaL_throw(L, message ?? e.Message);
		}
	}
}
