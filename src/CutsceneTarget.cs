/*
 * Marks this object's position in the Scene view with a target gizmo icon.
 */
using UnityEngine;

public class CutsceneTarget : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "Cutscene_Target.tiff");
    }
}
