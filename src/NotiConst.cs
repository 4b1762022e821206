/// <summary>
/// The names of the game's notifications; Lua reads them through NotiConstWrap.
/// </summary>
public class NotiConst
{
}
