using UnityEngine;

/// <summary>
/// The base of the game's behaviours that Lua sees (BaseWrap).
/// </summary>
public class Base : MonoBehaviour
{
}
