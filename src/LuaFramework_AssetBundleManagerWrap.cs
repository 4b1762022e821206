/*
 * Exposes LuaFramework.AssetBundleManager to Lua through the tolua runtime, so that Lua scripts
 * can set download URLs, initialize from a manifest, load bundles, assets, levels and prefabs, and
 * read or set its static settings. Register binds every wrapper under a Lua name. Each wrapper
 * reads its arguments from the Lua stack by position, calls the matching manager member, pushes
 * any results and returns how many values it pushed. Exceptions are caught and turned into Lua
 * errors, so a failing call never unwinds through native Lua frames. Static members read arguments
 * from index 1, while instance methods expect the manager itself at index 1, as a colon call
 * passes it.
 */
using System;
using LuaInterface;

public class LuaFramework_AssetBundleManagerWrap
{
	/// <summary>
	/// Call between the state's other registrations. Manager is declared as the base type, so Lua
	/// lookups that miss here fall through to Manager's bindings. AssetBundleManifestObject gets a
	/// null getter and can only be assigned from Lua; overrideBaseDownloadingURL is an event and is
	/// driven by an EventObject rather than a plain value.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LuaFramework.AssetBundleManager), typeof(Manager), null);
		L.RegFunction("SetSourceAssetBundleURL", SetSourceAssetBundleURL);
		L.RegFunction("SetDevelopmentAssetBundleServer", SetDevelopmentAssetBundleServer);
		L.RegFunction("GetLoadedAssetBundle", GetLoadedAssetBundle);
		L.RegFunction("IsAssetBundleDownloaded", IsAssetBundleDownloaded);
		L.RegFunction("Initialize", Initialize);
		L.RegFunction("UnloadAssetBundle", UnloadAssetBundle);
		L.RegFunction("LoadAssetAsync", LoadAssetAsync);
		L.RegFunction("LoadLevelAsync", LoadLevelAsync);
		L.RegFunction("LoadAsyncPrefab", LoadAsyncPrefab);
		L.RegFunction("LoadAsyncPrefab2", LoadAsyncPrefab2);
		L.RegFunction("LoadPrefab", LoadPrefab);
		L.RegFunction("OnLoadAssetBundle", OnLoadAssetBundle);
		// __eq and __tostring are Lua metamethods, so == and tostring on a manager userdata route
		// to these functions.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("logMode", get_logMode, set_logMode);
		L.RegVar("ActiveVariants", get_ActiveVariants, set_ActiveVariants);
		L.RegVar("AssetBundleManifestObject", null, set_AssetBundleManifestObject);
		L.RegVar("overrideBaseDownloadingURL", get_overrideBaseDownloadingURL, set_overrideBaseDownloadingURL);
		L.RegFunction("OverrideBaseDownloadingURLDelegate", LuaFramework_AssetBundleManager_OverrideBaseDownloadingURLDelegate);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSourceAssetBundleURL(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string url = ToLua.CheckString(L, 1);
			LuaFramework.AssetBundleManager.SetSourceAssetBundleURL(url);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetDevelopmentAssetBundleServer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			LuaFramework.AssetBundleManager.SetDevelopmentAssetBundleServer();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly two stack values are required, but only the first is read. The Lua caller receives
	/// two results: the loaded bundle object (or nil) and the error string produced by the out
	/// parameter.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLoadedAssetBundle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string bundleName = ToLua.CheckString(L, 1);
			string error = null;
			LuaFramework.LoadedAssetBundle bundle = LuaFramework.AssetBundleManager.GetLoadedAssetBundle(bundleName, out error);
			ToLua.PushObject(L, bundle);
			LuaDLL.lua_pushstring(L, error);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsAssetBundleDownloaded(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string bundleName = ToLua.CheckString(L, 1);
			bool downloaded = LuaFramework.AssetBundleManager.IsAssetBundleDownloaded(bundleName);
			LuaDLL.lua_pushboolean(L, downloaded);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L)
	{
		try
		{
			// Overloads are chosen by argument count: no arguments uses the parameterless
			// Initialize, and a single string is taken as the manifest name. Any other shape
			// raises a Lua error instead of guessing.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LuaFramework.AssetBundleLoadManifestOperation operation = LuaFramework.AssetBundleManager.Initialize();
				ToLua.Push(L, operation);
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(string)))
			{
				string manifestName = ToLua.ToString(L, 1);
				LuaFramework.AssetBundleLoadManifestOperation operation = LuaFramework.AssetBundleManager.Initialize(manifestName);
				ToLua.Push(L, operation);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.AssetBundleManager.Initialize");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UnloadAssetBundle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string bundleName = ToLua.CheckString(L, 1);
			LuaFramework.AssetBundleManager.UnloadAssetBundle(bundleName);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadAssetAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			string bundleName = ToLua.CheckString(L, 1);
			string assetName = ToLua.CheckString(L, 2);
			// The third argument must be a System.Type userdata, such as typeof(GameObject) as
			// pushed by tolua, not a type name string.
			Type type = (Type)ToLua.CheckObject(L, 3, typeof(Type));
			LuaFramework.AssetBundleLoadAssetOperation operation = LuaFramework.AssetBundleManager.LoadAssetAsync(bundleName, assetName, type);
			ToLua.Push(L, operation);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadLevelAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			string bundleName = ToLua.CheckString(L, 1);
			string levelName = ToLua.CheckString(L, 2);
			// luaL_checkboolean fails unless the value is a Lua boolean, so passing nil for a
			// non-additive load is rejected.
			bool isAdditive = LuaDLL.luaL_checkboolean(L, 3);
			LuaFramework.AssetBundleLoadOperation operation = LuaFramework.AssetBundleManager.LoadLevelAsync(bundleName, levelName, isAdditive);
			ToLua.Push(L, operation);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadAsyncPrefab(IntPtr L)
	{
		try
		{
			// Four values, counting the manager at index 1, so a Lua colon call passes exactly
			// three explicit arguments.
			ToLua.CheckArgsCount(L, 4);
			LuaFramework.AssetBundleManager obj = (LuaFramework.AssetBundleManager)ToLua.CheckObject(L, 1, typeof(LuaFramework.AssetBundleManager));
			string bundleName = ToLua.CheckString(L, 2);
			string assetName = ToLua.CheckString(L, 3);
			LuaFunction func = ToLua.CheckLuaFunction(L, 4);
			obj.LoadAsyncPrefab(bundleName, assetName, func);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadAsyncPrefab2(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			LuaFramework.AssetBundleManager obj = (LuaFramework.AssetBundleManager)ToLua.CheckObject(L, 1, typeof(LuaFramework.AssetBundleManager));
			string bundleName = ToLua.CheckString(L, 2);
			string assetName = ToLua.CheckString(L, 3);
			Action<UnityEngine.Object> callback = null;
			// The callback may be either a Lua function, which is wrapped in a new Action delegate
			// through DelegateFactory, or an Action userdata already built on the C# side, which
			// is checked and cast directly.
			LuaTypes funcType = LuaDLL.lua_type(L, 4);

			if (funcType != LuaTypes.LUA_TFUNCTION)
			{
				callback = (Action<UnityEngine.Object>)ToLua.CheckObject(L, 4, typeof(Action<UnityEngine.Object>));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 4);
				callback = DelegateFactory.CreateDelegate(typeof(Action<UnityEngine.Object>), func) as Action<UnityEngine.Object>;
			}

			obj.LoadAsyncPrefab2(bundleName, assetName, callback);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadPrefab(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.AssetBundleManager obj = (LuaFramework.AssetBundleManager)ToLua.CheckObject(L, 1, typeof(LuaFramework.AssetBundleManager));
			string bundleName = ToLua.CheckString(L, 2);
			string assetName = ToLua.CheckString(L, 3);
			obj.LoadPrefab(bundleName, assetName);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnLoadAssetBundle(IntPtr L)
	{
		try
		{
			// Six values: the manager, bundle name, asset name, a Lua function, a callback (Lua
			// function or Action userdata, handled as in LoadAsyncPrefab2) and a System.Type.
			ToLua.CheckArgsCount(L, 6);
			LuaFramework.AssetBundleManager obj = (LuaFramework.AssetBundleManager)ToLua.CheckObject(L, 1, typeof(LuaFramework.AssetBundleManager));
			string bundleName = ToLua.CheckString(L, 2);
			string assetName = ToLua.CheckString(L, 3);
			LuaFunction func = ToLua.CheckLuaFunction(L, 4);
			Action<UnityEngine.Object> callback = null;
			LuaTypes funcType = LuaDLL.lua_type(L, 5);

			if (funcType != LuaTypes.LUA_TFUNCTION)
			{
				callback = (Action<UnityEngine.Object>)ToLua.CheckObject(L, 5, typeof(Action<UnityEngine.Object>));
			}
			else
			{
				LuaFunction callbackFunc = ToLua.ToLuaFunction(L, 5);
				callback = DelegateFactory.CreateDelegate(typeof(Action<UnityEngine.Object>), callbackFunc) as Action<UnityEngine.Object>;
			}

			Type type = (Type)ToLua.CheckObject(L, 6, typeof(Type));
			// The enumerator is only returned to Lua; this wrapper does not step it.
			System.Collections.IEnumerator routine = obj.OnLoadAssetBundle(bundleName, assetName, func, callback, type);
			ToLua.Push(L, routine);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject is used instead of a checked read, so nil on either side becomes null. The
			// comparison uses UnityEngine.Object's overloaded ==, under which a destroyed object
			// compares equal to nil.
			UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool equal = left == right;
			LuaDLL.lua_pushboolean(L, equal);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_logMode(IntPtr L)
	{
		try
		{
			ToLua.Push(L, LuaFramework.AssetBundleManager.logMode);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ActiveVariants(IntPtr L)
	{
		try
		{
			ToLua.Push(L, LuaFramework.AssetBundleManager.ActiveVariants);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_overrideBaseDownloadingURL(IntPtr L)
	{
		// Reading the event does not expose the delegate. Each read returns a new EventObject
		// naming the event, which tolua's += and -= helpers on the Lua side turn into a value
		// carrying an operation and a function for the setter below.
		ToLua.Push(L, new EventObject("LuaFramework.AssetBundleManager.overrideBaseDownloadingURL"));
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_logMode(IntPtr L)
	{
		try
		{
			// Setters read the new value from index 2, because index 1 holds the table or object
			// being assigned on.
			LuaFramework.AssetBundleManager.LogMode mode = (LuaFramework.AssetBundleManager.LogMode)ToLua.CheckObject(L, 2, typeof(LuaFramework.AssetBundleManager.LogMode));
			LuaFramework.AssetBundleManager.logMode = mode;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ActiveVariants(IntPtr L)
	{
		try
		{
			// The Lua value must be convertible to a string array; the manager receives the
			// converted array.
			string[] variants = ToLua.CheckStringArray(L, 2);
			LuaFramework.AssetBundleManager.ActiveVariants = variants;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_AssetBundleManifestObject(IntPtr L)
	{
		try
		{
			// CheckUnityObject also accepts nil, which clears the manifest reference.
			UnityEngine.AssetBundleManifest manifest = (UnityEngine.AssetBundleManifest)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.AssetBundleManifest));
			LuaFramework.AssetBundleManager.AssetBundleManifestObject = manifest;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_overrideBaseDownloadingURL(IntPtr L)
	{
		try
		{
			EventObject ev = null;

			// Only an EventObject userdata is accepted. Assigning a plain function or nil raises
			// an error, so Lua cannot replace the whole invocation list, only add or remove single
			// handlers.
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				ev = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'LuaFramework.AssetBundleManager.overrideBaseDownloadingURL' can only appear on the left hand side of += or -= when used outside of the type 'LuaFramework.AssetBundleManager'");
			}

			if (ev.op == EventOp.Add)
			{
				// Adding wraps the Lua function in a new delegate each time, so adding the same
				// function twice attaches two handlers.
				LuaFramework.AssetBundleManager.OverrideBaseDownloadingURLDelegate handler = (LuaFramework.AssetBundleManager.OverrideBaseDownloadingURLDelegate)DelegateFactory.CreateDelegate(typeof(LuaFramework.AssetBundleManager.OverrideBaseDownloadingURLDelegate), ev.func);
				LuaFramework.AssetBundleManager.overrideBaseDownloadingURL += handler;
			}
			else if (ev.op == EventOp.Sub)
			{
				// Removal cannot use a fresh wrapper, because it would not equal the delegate that
				// was attached. The current event value is read through reflection, and its
				// invocation list is searched for the delegate whose LuaDelegate target wraps the
				// same Lua function.
				LuaFramework.AssetBundleManager.OverrideBaseDownloadingURLDelegate handler = (LuaFramework.AssetBundleManager.OverrideBaseDownloadingURLDelegate)LuaMisc.GetEventHandler(null, typeof(LuaFramework.AssetBundleManager), "overrideBaseDownloadingURL");
				Delegate[] delegates = handler.GetInvocationList();
				LuaState state = LuaState.Get(L);

				for (int i = 0; i < delegates.Length; i++)
				{
					handler = (LuaFramework.AssetBundleManager.OverrideBaseDownloadingURLDelegate)delegates[i];
					LuaDelegate target = handler.Target as LuaDelegate;

					if (target != null && target.func == ev.func)
					{
						LuaFramework.AssetBundleManager.overrideBaseDownloadingURL -= handler;
						state.DelayDispose(target.func);
						// Only the first match is removed, so a function added twice needs two
						// removals. Its function reference is released later through DelayDispose
						// rather than at once.
						break;
					}
				}

				// The function reference carried by the EventObject is released on every removal,
				// whether or not a handler matched.
				ev.func.Dispose();
			}

			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LuaFramework_AssetBundleManager_OverrideBaseDownloadingURLDelegate(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);

			if (count == 1)
			{
				Delegate arg1 = DelegateFactory.CreateDelegate(typeof(LuaFramework.AssetBundleManager.OverrideBaseDownloadingURLDelegate), func);
				ToLua.Push(L, arg1);
			}
			else
			{
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate arg1 = DelegateFactory.CreateDelegate(typeof(LuaFramework.AssetBundleManager.OverrideBaseDownloadingURLDelegate), func, self);
				ToLua.Push(L, arg1);
			}
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
