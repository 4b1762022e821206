using LuaInterface;

public static class LuaBinder
{
	/// <summary>
	/// Registers every wrap in the build into L.
	/// </summary>
	public static void Bind(LuaState L)
	{
		BaseWrap.Register(L);
		NotiConstWrap.Register(L);
		CutsceneWrap.Register(L);
		LuaFramework_AssetBundleManagerWrap.Register(L);
		SeekerWrap.Register(L);
		Pathfinding_ABPathWrap.Register(L);
		MotionBlurEffectsWrap.Register(L);
	}
}
