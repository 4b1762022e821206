using LuaInterface;

namespace LuaFramework
{
	public static class Util
	{
		/// <summary>
		/// Calls module.func ("_G" is the globals) in the game's running Lua state and returns its
		/// results; null when no state runs or there is no such function.
		/// </summary>
		public static object[] CallMethod(string module, string func, params object[] args)
		{
			LuaState lua = LuaManager.running;
			if (lua == null)
			{
				return null;
			}
			LuaFunction f = lua.GetFunction(module + "." + func);
			if (f == null)
			{
				return null;
			}
			object[] results = f.Call(args);
			f.Dispose();
			return results;
		}
	}
}
