/*
 * Turns a Lua function, with an optional self table, into a C# delegate of a requested type.
 * CreateDelegate looks the type up in kinds, whose entry builds a LuaDelegate subclass and returns
 * its Call method bound as that delegate type, so the delegate's Target is that LuaDelegate. A
 * type without an entry throws a LuaException.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Makes C# delegates that call Lua functions. Each delegate type the wraps bind has its kind: a
/// LuaDelegate subclass whose Call has the delegate's signature, listed in kinds, one line each.
/// </summary>
public static class DelegateFactory
{
	static Dictionary<Type, Func<LuaFunction, LuaTable, Delegate>> kinds = new Dictionary<Type, Func<LuaFunction, LuaTable, Delegate>>
	{
		{ typeof(Action<UnityEngine.Object>), (f, s) => (Action<UnityEngine.Object>)new Action_UnityEngine_Object_Event(f, s).Call },
		{ typeof(LuaFramework.AssetBundleManager.OverrideBaseDownloadingURLDelegate), (f, s) => (LuaFramework.AssetBundleManager.OverrideBaseDownloadingURLDelegate)new LuaFramework_AssetBundleManager_OverrideBaseDownloadingURLDelegate_Event(f, s).Call },
		{ typeof(OnPathDelegate), (f, s) => (OnPathDelegate)new OnPathDelegate_Event(f, s).Call },
	};

	public static Delegate CreateDelegate(Type t, LuaFunction func)
	{
		return CreateDelegate(t, func, null);
	}

	public static Delegate CreateDelegate(Type t, LuaFunction func, LuaTable self)
	{
		Func<LuaFunction, LuaTable, Delegate> kind;
		if (!kinds.TryGetValue(t, out kind))
		{
			// Keys match the Type exactly, so a new delegate type needs both its subclass below
			// and its line in kinds.
			throw new LuaException(string.Format("Delegate {0} not registered", t.FullName));
		}
		return kind(func, self);
	}

	class Action_UnityEngine_Object_Event : LuaDelegate
	{
		public Action_UnityEngine_Object_Event(LuaFunction func, LuaTable self) : base(func, self) { }

		public void Call(UnityEngine.Object param0)
		{
			Invoke(param0);
		}
	}

	class LuaFramework_AssetBundleManager_OverrideBaseDownloadingURLDelegate_Event : LuaDelegate
	{
		public LuaFramework_AssetBundleManager_OverrideBaseDownloadingURLDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }

		public string Call(string param0)
		{
			// A Lua function that returns nothing gives null, which AssetBundleManager takes as no
			// answer; a first result that is not a C# string makes the cast throw.
			return (string)Invoke(param0);
		}
	}

	class OnPathDelegate_Event : LuaDelegate
	{
		public OnPathDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }

		public void Call(Pathfinding.Path param0)
		{
			Invoke(param0);
		}
	}
}
