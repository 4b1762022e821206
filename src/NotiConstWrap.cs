/*
 * Exposes NotiConst to Lua: Register creates a class table with a zero-argument constructor and a
 * set of read-only string constants, each served by its own getter callback. The getters push
 * literal strings and never read a NotiConst instance, so Lua code can read them from the class
 * table without constructing anything. Exceptions thrown inside any callback become Lua errors
 * through toluaL_exception.
 */
using System;
using LuaInterface;

public class NotiConstWrap
{
    public static void Register(LuaState L)
    {
        // The base is plain object, so this class table has no Unity base type above it.
        L.BeginClass(typeof(NotiConst), typeof (object), null);
        L.RegFunction("New", new LuaCSFunction(NotiConstWrap._CreateNotiConst));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // Each constant is registered with a null setter, so Lua has no path here to change these
        // values.
        L.RegVar("START_UP", new LuaCSFunction(NotiConstWrap.get_START_UP), null);
        L.RegVar("DISPATCH_MESSAGE", new LuaCSFunction(NotiConstWrap.get_DISPATCH_MESSAGE), null);
        L.RegVar("UPDATE_MESSAGE", new LuaCSFunction(NotiConstWrap.get_UPDATE_MESSAGE), null);
        L.RegVar("UPDATE_EXTRACT", new LuaCSFunction(NotiConstWrap.get_UPDATE_EXTRACT), null);
        L.RegVar("UPDATE_DOWNLOAD", new LuaCSFunction(NotiConstWrap.get_UPDATE_DOWNLOAD), null);
        L.RegVar("UPDATE_PROGRESS", new LuaCSFunction(NotiConstWrap.get_UPDATE_PROGRESS), null);
        L.RegVar("REBOOT_GAME", new LuaCSFunction(NotiConstWrap.get_REBOOT_GAME), null);
        L.RegVar("LOADING_START", new LuaCSFunction(NotiConstWrap.get_LOADING_START), null);
        L.RegVar("LOADING_PROGRESS", new LuaCSFunction(NotiConstWrap.get_LOADING_PROGRESS), null);
        L.RegVar("LOADING_END", new LuaCSFunction(NotiConstWrap.get_LOADING_END), null);
        L.EndClass();
    }

    /// <summary>
    /// Backs NotiConst.New and supports only the zero-argument form.
    /// </summary>
    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int _CreateNotiConst(IntPtr L)
    {
        try
        {
            // lua_gettop returns the number of arguments. NotiConst.New() gives 0, while
            // NotiConst:New() passes the class table as self and gives 1, which goes to the throw
            // branch.
            int count = LuaDLL.lua_gettop(L);
            if (count == 0)
            {
                NotiConst notiConst = new NotiConst();
                // PushObject wraps the new instance as userdata so it can be returned as the
                // single result.
                ToLua.PushObject(L, notiConst);
                return 1;
            }
            else
            {
                // Any argument count above zero raises this error rather than ignoring the extra
                // arguments.
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: NotiConst.New");
            }
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    /// <summary>
    /// Lua receives the literal below. Nothing here reads NotiConst, so changing a constant in the
    /// C# type does not change what Lua gets.
    /// </summary>
    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_START_UP(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushstring(L, "StartUp");
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_DISPATCH_MESSAGE(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushstring(L, "DispatchMessage");
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_UPDATE_MESSAGE(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushstring(L, "UpdateMessage");
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_UPDATE_EXTRACT(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushstring(L, "UpdateExtract");
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_UPDATE_DOWNLOAD(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushstring(L, "UpdateDownload");
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_UPDATE_PROGRESS(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushstring(L, "UpdateProgress");
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_REBOOT_GAME(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushstring(L, "RebootGame");
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_LOADING_START(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushstring(L, "LoadingStart");
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_LOADING_PROGRESS(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushstring(L, "LoadingProgress");
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    /// <summary>
    /// Like every getter in this class, it ignores its stack arguments and returns exactly one
    /// string.
    /// </summary>
    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_LOADING_END(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushstring(L, "LoadingEnd");
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }
}
