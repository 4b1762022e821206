/*
 * Base for components that react to cutscene event message IDs by overriding OnEvent.
 */
using UnityEngine;

public class CutsceneEventScript : MonoBehaviour
{
    public virtual void OnEvent(string messageID) { }
}
