/*
 * Moves an object along a Curve during a cutscene. Play copies one CurveConfig into the working
 * fields and resets progress. UpdateCurve then maps elapsed time through animCurve to a position
 * from 0 to 1, places the object on the curve, and turns it toward lookAtTarget or along the
 * curve's direction. CutsceneAction calls Play once and then UpdateCurve each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CurveConfig
{
    public Curve curve;
    public Transform lookAtTarget;
    public bool autoLookDirection;
    public bool softFocus;
    public float time = 1.0f;
    public AnimationCurve animCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public float targetFocusStrength = 2.0f;
}

public class FollowCurve : MonoBehaviour
{
    [HideInInspector]
    public Curve curve;
    [HideInInspector]
    public Transform lookAtTarget;
    [HideInInspector]
    public bool autoLookDirection;
    [HideInInspector]
    public bool softFocus;
    public CurveConfig[] curveConfigs;

    /// <summary>
    /// Nothing in this class assigns roll, so it keeps its default of 0.
    /// </summary>
    float roll;
    /// <summary>
    /// Normalised progress along the curve, written by UpdateCurve and read by both UpdatePosition
    /// and UpdateLook.
    /// </summary>
    float position;

    [HideInInspector]
    public float time = 1.0f;
    [HideInInspector]
    public AnimationCurve animCurve = AnimationCurve.Linear(0, 0, 1, 1);
    [HideInInspector]
    public float targetFocusStrength = 2.0f;


    public void Play(int index)
    {
        // An index at or past the array length leaves the previous settings in place.
        if (index >= curveConfigs.Length)
        {
            return;
        }
         
        CurveConfig curveConfig = curveConfigs[index];
        curve = curveConfig.curve;
        lookAtTarget = curveConfig.lookAtTarget;
        time = curveConfig.time;
        autoLookDirection = curveConfig.autoLookDirection;
        animCurve = curveConfig.animCurve;
        softFocus = curveConfig.softFocus;
        targetFocusStrength = curveConfig.targetFocusStrength;
        position = 0f;
    }

    public void UpdateCurve(float t)
    {
        // Clamping keeps the input to animCurve at 1 or less. For example, t 1.5 with time 3
        // evaluates animCurve at 0.5, and t 4 evaluates it at 1.
        if (t > time)
        {
            t = time;
        }
        
        position = animCurve.Evaluate(t / time);
        UpdatePosition();
        UpdateLook();
    }

    public void UpdatePosition()
    {
        if (!curve)
        {
            return;
        }

        // animCurve can return values outside 0 to 1, so the value is clamped before it is used to
        // sample the curve.
        position = Mathf.Clamp01(position);
        Vector3 pos = curve.GetPosition(position);
        if (transform.position != pos)
        {
            transform.position = pos;
        }
    }

    public void UpdateLook()
    {
        // Once progress reaches the end, orientation and roll are left as they are.
        if (position >= 1.0f)
        {
            return;
        }

        if (lookAtTarget != null)
        {
            Vector3 dir = (lookAtTarget.position - transform.position).normalized;
            if (transform.forward != dir)
            {
                if (softFocus)
                {
                    if (dir.magnitude > 0)
                    {
                        // Turns part of the way each frame. For example, a strength of 2 at 0.02
                        // seconds per frame moves 4% of the remaining angle.
                        Vector3 dir2 = Vector3.Slerp(transform.forward, dir, targetFocusStrength * Time.deltaTime);
                        transform.forward = dir2;
                    }
                }
                else
                {
                    if (dir.magnitude > 0)
                    {
                        transform.forward = dir;
                    }
                }
            }
        }
        else
        {
            if (autoLookDirection && curve)
            {
                // With no look target, the object faces along the curve's forward direction at the
                // current progress.
                Vector3 dir = curve.GetForwardNormal(position, 0.01f);
                if (transform.forward != dir)
                {
                    if (softFocus)
                    {
                        if (dir.magnitude > 0)
                        {
                            Vector3 dir2 = Vector3.Slerp(transform.forward, dir, targetFocusStrength * Time.deltaTime);
                            transform.forward = dir2;
                        }
                    }
                    else
                    {
                        if (dir.magnitude > 0)
                        {
                            transform.forward = dir;
                        }
                    }
                }
            }
        }

        // Writes roll back to the local z angle, removing any twist that setting forward
        // introduced.
        if (transform.localEulerAngles.z != roll)
        {
            Vector3 euler = transform.localEulerAngles;
            euler.z = roll;
            transform.localEulerAngles = euler;
        }
    }
}
