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
		{ typeof(OnPathDelegate), (f, self) => new OnPathDelegate(new OnPathDelegate_Event(f, self).Call) },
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
			throw new LuaException(string.Format("Delegate {0} not registered", t.FullName));
		}
		return kind(func, self);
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
