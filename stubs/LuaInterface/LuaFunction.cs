// Stand-in for ToLua's LuaInterface.LuaFunction, LuaTable, LuaDelegate, EventObject and LuaMisc:
// references to Lua values held in the registry, and the pieces the wraps use for delegates and events.
using System;
using System.Reflection;
using KeraLua;

namespace LuaInterface
{
	public class LuaBaseRef : IDisposable
	{
		protected readonly LuaState state;
		int reference;
		readonly IntPtr pointer;

		internal LuaBaseRef(LuaState state, Lua l, int pos)
		{
			this.state = state;
			l.PushCopy(pos);
			pointer = l.ToPointer(-1);
			reference = l.Ref(LuaRegistry.Index);
		}

		internal void Push(Lua l)
		{
			l.RawGetInteger(LuaRegistry.Index, reference);
		}

		public void Dispose()
		{
			if (reference != 0 && !state.disposed)
			{
				state.lua.Unref(LuaRegistry.Index, reference);
			}
			reference = 0;
		}

		/// <summary>Two references to the same Lua value are equal.</summary>
		public static bool operator ==(LuaBaseRef a, LuaBaseRef b)
		{
			return (object)a == null ? (object)b == null : (object)b != null && a.pointer == b.pointer;
		}

		public static bool operator !=(LuaBaseRef a, LuaBaseRef b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return this == o as LuaBaseRef;
		}

		public override int GetHashCode()
		{
			return pointer.GetHashCode();
		}
	}

	public class LuaTable : LuaBaseRef
	{
		internal LuaTable(LuaState state, Lua l, int pos) : base(state, l, pos) { }
	}

	public class LuaFunction : LuaBaseRef
	{
		internal LuaFunction(LuaState state, Lua l, int pos) : base(state, l, pos) { }

		/// <summary>Calls the function with args; returns its results; a Lua error throws a LuaException.</summary>
		public object[] Call(params object[] args)
		{
			Lua l = state.lua;
			int top = l.GetTop();
			Push(l);
			foreach (object a in args)
			{
				ToLua.Push(l.Handle, a);
			}
			if (l.PCall(args.Length, -1, 0) != LuaStatus.OK)
			{
				string message = l.ToString(-1, false);
				l.SetTop(top);
				throw new LuaException(message);
			}
			object[] results = new object[l.GetTop() - top];
			for (int i = 0; i < results.Length; i++)
			{
				results[i] = ToLua.ToObject(l.Handle, top + 1 + i);
			}
			l.SetTop(top);
			return results;
		}
	}

	/// <summary>The Target of a delegate that DelegateFactory makes for a Lua function.</summary>
	public class LuaDelegate
	{
		public LuaFunction func;
		public LuaTable self;

		public LuaDelegate(LuaFunction func, LuaTable self)
		{
			this.func = func;
			this.self = self;
		}

		/// <summary>Calls func with self first, when there is one; returns its first result.</summary>
		protected object Invoke(params object[] args)
		{
			if (self != null)
			{
				object[] all = new object[args.Length + 1];
				all[0] = self;
				args.CopyTo(all, 1);
				args = all;
			}
			object[] results = func.Call(args);
			return results.Length > 0 ? results[0] : null;
		}
	}

	public enum EventOp
	{
		None,
		Add,
		Sub,
	}

	/// <summary>What an event getter gives Lua: `ev + f` and `ev - f` set op and func, for the event's setter.</summary>
	public class EventObject
	{
		public EventOp op = EventOp.None;
		public LuaFunction func;

		public EventObject(string name)
		{
		}

		internal static int Add(IntPtr L)
		{
			return Op(L, EventOp.Add);
		}

		internal static int Sub(IntPtr L)
		{
			return Op(L, EventOp.Sub);
		}

		static int Op(IntPtr L, EventOp op)
		{
			EventObject ev = (EventObject)ToLua.CheckObject(L, 1, typeof(EventObject));
			ev.func = ToLua.CheckLuaFunction(L, 2);
			ev.op = op;
			Lua.FromIntPtr(L).PushCopy(1);
			return 1;
		}
	}

	public static class LuaMisc
	{
		/// <summary>The delegate behind event name of type t (on target, or static when target is null).</summary>
		public static Delegate GetEventHandler(object target, Type t, string name)
		{
			FieldInfo field = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
			return (Delegate)field.GetValue(target);
		}
	}
}
