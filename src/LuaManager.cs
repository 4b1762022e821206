using System.IO;
using LuaInterface;

namespace LuaFramework
{
	/// <summary>
	/// The start, on the game's first object: makes the Lua state, binds the wraps, runs
	/// luaFolder/Main.lua and its global Main().
	/// </summary>
	public class LuaManager : Manager
	{
		public string luaFolder = "Lua";

		/// <summary>The game's running state, the one Util.CallMethod uses.</summary>
		internal static LuaState running;
		LuaState lua;

		void Awake()
		{
			lua = new LuaState();
			LuaBinder.Bind(lua);
			running = lua;
			lua.DoFile(Path.Combine(luaFolder, "Main.lua"));
			LuaFunction main = lua.GetFunction("Main");
			if (main != null)
			{
				main.Call();
				main.Dispose();
			}
		}

		void Update()
		{
			lua.Collect();
		}

		void OnDestroy()
		{
			if (running == lua)
			{
				running = null;
			}
			lua.Dispose();
		}
	}
}
