/*
 * Marks this object's position in the Scene view with a curve-point gizmo icon.
 */
using UnityEngine;

public class CurvePoint : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "Cutscene_CurvePoint.tiff");
    }
}
