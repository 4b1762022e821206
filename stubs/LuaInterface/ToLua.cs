// Stand-in for ToLua's LuaInterface.ToLua and TypeChecker: moves values between C# and the Lua stack.
// Vector3 travels as a table {x, y, z}, an array as a sequence, a number, string or bool as itself, an
// enum as its number, any other object as a userdata of its class. Wrong values throw a LuaException,
// which the wraps hand to LuaDLL.toluaL_exception.
using System;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
	public static class ToLua
	{
		internal static LuaType RawField(Lua l, int pos, string key)
		{
			pos = l.AbsIndex(pos);
			l.PushString(key);
			return l.RawGet(pos);
		}

		internal static void RawSetField(Lua l, int pos, string key)
		{
			pos = l.AbsIndex(pos);
			l.PushString(key);
			l.Insert(-2);
			l.RawSet(pos);
		}

		public static void CheckArgsCount(IntPtr L, int count)
		{
			int n = LuaDLL.lua_gettop(L);
			if (n != count)
			{
				throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
			}
		}

		public static void Push(IntPtr L, object o)
		{
			Lua l = Lua.FromIntPtr(L);
			IConvertible c = o as IConvertible;
			TypeCode code = c == null ? TypeCode.Object : c.GetTypeCode();
			if (o == null)
			{
				l.PushNil();
			}
			else if (o is LuaBaseRef r)
			{
				r.Push(l);
			}
			else if (o is string s)
			{
				l.PushString(s);
			}
			else if (o is bool b)
			{
				l.PushBoolean(b);
			}
			else if (code >= TypeCode.SByte && code <= TypeCode.UInt64)
			{
				l.PushInteger(Convert.ToInt64(o));
			}
			else if (code >= TypeCode.Single && code <= TypeCode.Decimal)
			{
				l.PushNumber(Convert.ToDouble(o));
			}
			else if (o is Vector3 v)
			{
				l.CreateTable(0, 3);
				foreach (var f in new[] { ("x", v.x), ("y", v.y), ("z", v.z) })
				{
					l.PushNumber(f.Item2);
					RawSetField(l, -2, f.Item1);
				}
			}
			else if (o is Array a)
			{
				l.CreateTable(a.Length, 0);
				for (int i = 0; i < a.Length; i++)
				{
					Push(L, a.GetValue(i));
					l.RawSetInteger(-2, i + 1);
				}
			}
			else
			{
				PushObject(L, o);
			}
		}

		public static void PushValue(IntPtr L, object o)
		{
			Push(L, o);
		}

		/// <summary>A userdata of o's class, whatever o is; nil for null.</summary>
		public static void PushObject(IntPtr L, object o)
		{
			if (o == null)
			{
				Lua.FromIntPtr(L).PushNil();
			}
			else
			{
				LuaState.Get(L).PushObject(Lua.FromIntPtr(L), o);
			}
		}

		/// <summary>The C# value at pos: a userdata's object, a number (double), string or bool; null otherwise.</summary>
		public static object ToObject(IntPtr L, int pos)
		{
			Lua l = Lua.FromIntPtr(L);
			switch (l.Type(pos))
			{
				case LuaType.UserData: return LuaState.Get(L).ToObject(l, pos);
				case LuaType.Number: return l.ToNumber(pos);
				case LuaType.String: return l.ToString(pos, false);
				case LuaType.Boolean: return l.ToBoolean(pos);
			}
			return null;
		}

		/// <summary>The value at pos as a t; nil gives null.</summary>
		static object To(Lua l, int pos, Type t)
		{
			pos = l.AbsIndex(pos);
			if (!TypeChecker.CheckType(l, pos, t))
			{
				throw new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", pos, t.FullName, l.TypeName(pos)));
			}
			LuaState state = LuaState.Get(l.Handle);
			switch (l.Type(pos))
			{
				case LuaType.Number: return t.IsEnum ? Enum.ToObject(t, (long)l.ToNumber(pos)) : Convert.ChangeType(l.ToNumber(pos), t == typeof(object) ? typeof(double) : t);
				case LuaType.Function: return new LuaFunction(state, l, pos);
				case LuaType.Table:
					if (t == typeof(LuaTable))
					{
						return new LuaTable(state, l, pos);
					}
					if (t == typeof(Vector3))
					{
						float[] xyz = new float[3];
						for (int i = 0; i < 3; i++)
						{
							RawField(l, pos, "xyz".Substring(i, 1));
							xyz[i] = (float)l.ToNumber(-1);
							l.Pop(1);
						}
						return new Vector3(xyz[0], xyz[1], xyz[2]);
					}
					Array a = Array.CreateInstance(t.GetElementType(), (int)l.RawLen(pos));
					for (int i = 0; i < a.Length; i++)
					{
						l.RawGetInteger(pos, i + 1);
						a.SetValue(To(l, -1, t.GetElementType()), i);
						l.Pop(1);
					}
					return a;
			}
			return ToObject(l.Handle, pos);
		}

		public static object CheckObject(IntPtr L, int pos, Type t)
		{
			return To(Lua.FromIntPtr(L), pos, t);
		}

		public static object CheckUnityObject(IntPtr L, int pos, Type t)
		{
			return CheckObject(L, pos, t);
		}

		public static string CheckString(IntPtr L, int pos)
		{
			return (string)CheckObject(L, pos, typeof(string));
		}

		public static string ToString(IntPtr L, int pos)
		{
			return Lua.FromIntPtr(L).ToString(pos, false);
		}

		public static Vector3 ToVector3(IntPtr L, int pos)
		{
			return (Vector3)CheckObject(L, pos, typeof(Vector3));
		}

		public static T[] CheckObjectArray<T>(IntPtr L, int pos)
		{
			return (T[])CheckObject(L, pos, typeof(T[]));
		}

		public static T[] CheckNumberArray<T>(IntPtr L, int pos)
		{
			return CheckObjectArray<T>(L, pos);
		}

		public static string[] CheckStringArray(IntPtr L, int pos)
		{
			return CheckObjectArray<string>(L, pos);
		}

		public static LuaFunction CheckLuaFunction(IntPtr L, int pos)
		{
			return (LuaFunction)CheckObject(L, pos, typeof(LuaFunction));
		}

		public static LuaFunction ToLuaFunction(IntPtr L, int pos)
		{
			return CheckLuaFunction(L, pos);
		}

		public static LuaTable CheckLuaTable(IntPtr L, int pos)
		{
			return (LuaTable)CheckObject(L, pos, typeof(LuaTable));
		}

		/// <summary>__tostring: the object's ToString().</summary>
		public static int op_ToString(IntPtr L)
		{
			object o = ToObject(L, 1);
			LuaDLL.lua_pushstring(L, o == null ? "null" : o.ToString());
			return 1;
		}
	}

	public static class TypeChecker
	{
		/// <summary>Whether the values from pos on fit types, in order (the wraps pick an overload by it).</summary>
		public static bool CheckTypes(IntPtr L, int pos, params Type[] types)
		{
			Lua l = Lua.FromIntPtr(L);
			for (int i = 0; i < types.Length; i++)
			{
				if (!CheckType(l, pos + i, types[i]))
				{
					return false;
				}
			}
			return true;
		}

		internal static bool CheckType(Lua l, int pos, Type t)
		{
			pos = l.AbsIndex(pos);
			switch (l.Type(pos))
			{
				case LuaType.Nil: return !t.IsValueType;
				case LuaType.Boolean: return t == typeof(bool) || t == typeof(object);
				case LuaType.Number: return t.IsPrimitive && t != typeof(bool) || t.IsEnum || t == typeof(object);
				case LuaType.String: return t == typeof(string) || t == typeof(object);
				case LuaType.Function: return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
				case LuaType.UserData: return t.IsInstanceOfType(ToLua.ToObject(l.Handle, pos));
				case LuaType.Table:
					// A Vector3 is a table with a number x; an array, a sequence whose first value fits.
					bool vector = ToLua.RawField(l, pos, "x") == LuaType.Number;
					l.Pop(1);
					if (t == typeof(LuaTable) || t == typeof(Vector3))
					{
						return t == typeof(LuaTable) || vector;
					}
					if (!t.IsArray || vector)
					{
						return false;
					}
					l.RawGetInteger(pos, 1);
					bool fits = l.IsNil(-1) || CheckType(l, l.GetTop(), t.GetElementType());
					l.Pop(1);
					return fits;
			}
			return false;
		}
	}
}
