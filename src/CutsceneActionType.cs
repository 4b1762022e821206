/// <summary>
/// What a CutsceneAction drives on its target, in the order of CutsceneAction's switch.
/// </summary>
public enum CutsceneActionType
{
	Curve,
	Animation,
	Tween,
}
