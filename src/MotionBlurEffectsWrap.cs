/*
 * Exposes the MotionBlurEffects component to Lua through ToLua. Register builds a Lua class table
 * and binds each exposed member to a getter and setter pair of callbacks below. Every callback
 * reads its arguments from the Lua stack, reads or writes the component or its static fields,
 * pushes at most one result and returns the count of pushed values. Instance accessors take the
 * component from stack slot 1, while the ChangeValue accessors ignore the receiver and use the
 * type's static members directly. Exceptions are turned into Lua errors by toluaL_exception
 * instead of escaping into native code.
 */
using System;
using LuaInterface;
using UnityEngine;

public class MotionBlurEffectsWrap
{
    /// <summary>
    /// BeginClass and EndClass bracket the registration, and every RegFunction and RegVar between
    /// them attaches to the MotionBlurEffects table, so any new member must be registered before
    /// EndClass.
    /// </summary>
    public static void Register(LuaState L)
    {
        // MonoBehaviour is named as the base type, which links this class table to its base in the
        // ToLua type hierarchy.
        L.BeginClass(typeof(MotionBlurEffects), typeof(MonoBehaviour), null);
        // __eq compares with UnityEngine.Object's overloaded == rather than Lua reference
        // identity, so two userdata that wrap the same component compare equal.
        L.RegFunction("__eq", new LuaCSFunction(MotionBlurEffectsWrap.op_Equality));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        L.RegVar("CurShader", new LuaCSFunction(MotionBlurEffectsWrap.get_CurShader), new LuaCSFunction(MotionBlurEffectsWrap.set_CurShader));
        L.RegVar("IterationNumber", new LuaCSFunction(MotionBlurEffectsWrap.get_IterationNumber), new LuaCSFunction(MotionBlurEffectsWrap.set_IterationNumber));
        L.RegVar("Intensity", new LuaCSFunction(MotionBlurEffectsWrap.get_Intensity), new LuaCSFunction(MotionBlurEffectsWrap.set_Intensity));
        L.RegVar("OffsetX", new LuaCSFunction(MotionBlurEffectsWrap.get_OffsetX), new LuaCSFunction(MotionBlurEffectsWrap.set_OffsetX));
        L.RegVar("OffsetY", new LuaCSFunction(MotionBlurEffectsWrap.get_OffsetY), new LuaCSFunction(MotionBlurEffectsWrap.set_OffsetY));
        L.RegVar("startBlur", new LuaCSFunction(MotionBlurEffectsWrap.get_startBlur), new LuaCSFunction(MotionBlurEffectsWrap.set_startBlur));
        // ChangeValue through ChangeValue4 are accessed as static members of MotionBlurEffects, so
        // they are not tied to whatever object sits in slot 1.
        L.RegVar("ChangeValue", new LuaCSFunction(MotionBlurEffectsWrap.get_ChangeValue), new LuaCSFunction(MotionBlurEffectsWrap.set_ChangeValue));
        L.RegVar("ChangeValue2", new LuaCSFunction(MotionBlurEffectsWrap.get_ChangeValue2), new LuaCSFunction(MotionBlurEffectsWrap.set_ChangeValue2));
        L.RegVar("ChangeValue3", new LuaCSFunction(MotionBlurEffectsWrap.get_ChangeValue3), new LuaCSFunction(MotionBlurEffectsWrap.set_ChangeValue3));
        L.RegVar("ChangeValue4", new LuaCSFunction(MotionBlurEffectsWrap.get_ChangeValue4), new LuaCSFunction(MotionBlurEffectsWrap.set_ChangeValue4));
        L.EndClass();
    }

    /// <summary>
    /// Handles Lua's == between two wrapped values. Exactly two arguments are required, otherwise
    /// CheckArgsCount raises an error.
    /// </summary>
    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int op_Equality(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Object left = (UnityEngine.Object) ToLua.ToObject(L, 1);
            UnityEngine.Object right = (UnityEngine.Object) ToLua.ToObject(L, 2);
            // Unity's overloaded == is used, so two distinct components that have both been
            // destroyed compare equal. An argument that is not a UnityEngine.Object makes the cast
            // throw InvalidCastException, which is reported through the catch block.
            bool result = left == right;
            LuaDLL.lua_pushboolean(L, result);
            // The return value tells Lua how many results were pushed; here it is one boolean.
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_CurShader(IntPtr L)
    {
        // Declared outside the try block so the catch can tell a nil receiver apart from a failure
        // inside the property.
        object obj = null;
        try
        {
            // Slot 1 is the receiver. A Lua nil gives null, so the property access on the null
            // cast throws, and the catch reports it as an index-on-nil error. A receiver of the
            // wrong type fails at the cast with InvalidCastException and keeps that exception's
            // own message.
            obj = ToLua.ToObject(L, 1);
            Shader curShader = ((MotionBlurEffects) obj).CurShader;
            ToLua.Push(L, curShader);
            return 1;
        }
        catch (Exception ex)
        {
            // For example, reading CurShader when the receiver is nil leaves obj null, so Lua sees
            // "attempt to index CurShader on a nil value". With a non-null receiver, the exception
            // message is passed through unchanged.
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index CurShader on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_IterationNumber(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            float iterationNumber = ((MotionBlurEffects) obj).IterationNumber;
            // The float widens to a Lua number (a double) without loss; the narrowing happens only
            // in the matching setter.
            LuaDLL.lua_pushnumber(L, iterationNumber);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index IterationNumber on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_Intensity(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            float intensity = ((MotionBlurEffects) obj).Intensity;
            LuaDLL.lua_pushnumber(L, intensity);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index Intensity on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_OffsetX(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            float offsetX = ((MotionBlurEffects) obj).OffsetX;
            LuaDLL.lua_pushnumber(L, offsetX);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index OffsetX on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_OffsetY(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            float offsetY = ((MotionBlurEffects) obj).OffsetY;
            LuaDLL.lua_pushnumber(L, offsetY);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index OffsetY on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_startBlur(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            // startBlur is pushed as a Lua boolean, not a number, so comparing it to 0 or 1 in Lua
            // is always false; Lua code should test its truth value.
            bool startBlur = ((MotionBlurEffects) obj).startBlur;
            LuaDLL.lua_pushboolean(L, startBlur);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index startBlur on a nil value" : ex.Message);
        }
    }

    /// <summary>
    /// No receiver is read from the stack, so whatever sits in slot 1 is ignored. Failures pass no
    /// custom message to toluaL_exception.
    /// </summary>
    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_ChangeValue(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushnumber(L, MotionBlurEffects.ChangeValue);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_ChangeValue2(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushnumber(L, MotionBlurEffects.ChangeValue2);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_ChangeValue3(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushnumber(L, MotionBlurEffects.ChangeValue3);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int get_ChangeValue4(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushnumber(L, MotionBlurEffects.ChangeValue4);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    /// <summary>
    /// Setters push nothing and return 0, since a Lua assignment expects no result.
    /// </summary>
    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int set_CurShader(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            MotionBlurEffects motionBlurEffects = (MotionBlurEffects) obj;
            // CheckUnityObject checks that slot 2 holds a Shader; a value of another type raises a
            // Lua argument error before any assignment happens.
            Shader shader = (Shader) ToLua.CheckUnityObject(L, 2, typeof (Shader));
            motionBlurEffects.CurShader = shader;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index CurShader on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int set_IterationNumber(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            MotionBlurEffects motionBlurEffects = (MotionBlurEffects) obj;
            // luaL_checknumber raises a Lua error when slot 2 is not a number. The double is then
            // narrowed to float, so 0.1 becomes the nearest float, about 0.100000001490116, and a
            // value such as 1e300 becomes infinity.
            float iterationNumber = (float) LuaDLL.luaL_checknumber(L, 2);
            motionBlurEffects.IterationNumber = iterationNumber;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index IterationNumber on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int set_Intensity(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            MotionBlurEffects motionBlurEffects = (MotionBlurEffects) obj;
            float intensity = (float) LuaDLL.luaL_checknumber(L, 2);
            motionBlurEffects.Intensity = intensity;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index Intensity on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int set_OffsetX(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            MotionBlurEffects motionBlurEffects = (MotionBlurEffects) obj;
            float offsetX = (float) LuaDLL.luaL_checknumber(L, 2);
            motionBlurEffects.OffsetX = offsetX;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index OffsetX on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int set_OffsetY(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            MotionBlurEffects motionBlurEffects = (MotionBlurEffects) obj;
            float offsetY = (float) LuaDLL.luaL_checknumber(L, 2);
            motionBlurEffects.OffsetY = offsetY;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index OffsetY on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int set_startBlur(IntPtr L)
    {
        object obj = null;
        try
        {
            obj = ToLua.ToObject(L, 1);
            MotionBlurEffects motionBlurEffects = (MotionBlurEffects) obj;
            bool startBlur = LuaDLL.luaL_checkboolean(L, 2);
            motionBlurEffects.startBlur = startBlur;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index startBlur on a nil value" : ex.Message);
        }
    }

    /// <summary>
    /// The value is read from slot 2 even in this static setter, because the assignment still
    /// supplies the indexed table or object in slot 1, which is left unread.
    /// </summary>
    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int set_ChangeValue(IntPtr L)
    {
        try
        {
            float changeValue = (float) LuaDLL.luaL_checknumber(L, 2);
            MotionBlurEffects.ChangeValue = changeValue;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int set_ChangeValue2(IntPtr L)
    {
        try
        {
            float changeValue2 = (float) LuaDLL.luaL_checknumber(L, 2);
            MotionBlurEffects.ChangeValue2 = changeValue2;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int set_ChangeValue3(IntPtr L)
    {
        try
        {
            float changeValue3 = (float) LuaDLL.luaL_checknumber(L, 2);
            MotionBlurEffects.ChangeValue3 = changeValue3;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallback(typeof (LuaCSFunction))]
    private static int set_ChangeValue4(IntPtr L)
    {
        try
        {
            float changeValue4 = (float) LuaDLL.luaL_checknumber(L, 2);
            MotionBlurEffects.ChangeValue4 = changeValue4;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }
}
