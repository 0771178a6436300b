// Stand-in for the camera-path package: the path, a list of control points with one orientation each.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A path through control points in the GameObject's local space, with one orientation per point
/// (same index). Points are spaced in percentage by length: point i sits at the share of the path's
/// length that lies before it (by index when all points coincide).
/// </summary>
public class CameraPath : MonoBehaviour
{
    public CameraPathSpeedList speedList = new CameraPathSpeedList();

    public CameraPathOrientationList orientationList = new CameraPathOrientationList();

    readonly List<CameraPathControlPoint> points = new List<CameraPathControlPoint>();

    public CameraPathControlPoint GetPoint(int index) { return points[index]; }

    /// <summary>
    /// The speed at a percentage. The stand-in's speed list holds no speed points, so it is the
    /// animator's constant pathSpeed (0 without an animator).
    /// </summary>
    public float GetPathSpeed(float percentage)
    {
        CameraPathAnimator animator = GetComponent<CameraPathAnimator>();
        return animator != null ? animator.pathSpeed : 0f;
    }

    /// <summary>For the host: appends a control point and its orientation.</summary>
    public void AddPoint(Vector3 localPosition, Quaternion rotation)
    {
        points.Add(new CameraPathControlPoint { localPosition = localPosition });
        orientationList.Add(new CameraPathOrientation { rotation = rotation });
    }

    /// <summary>Length of the polyline through the points, in local units.</summary>
    internal float Length()
    {
        float length = 0f;
        for (int i = 1; i < points.Count; i++)
            length += Vector3.Distance(points[i - 1].localPosition, points[i].localPosition);
        return length;
    }

    internal Vector3 LocalPositionAt(float percentage)
    {
        int i; float t;
        Locate(percentage, out i, out t);
        if (t <= 0f) return points[i].localPosition;
        if (t >= 1f) return points[i + 1].localPosition;
        return Vector3.Lerp(points[i].localPosition, points[i + 1].localPosition, t);
    }

    internal Quaternion LocalRotationAt(float percentage)
    {
        int i; float t;
        Locate(percentage, out i, out t);
        if (t <= 0f) return orientationList[i].rotation;
        if (t >= 1f) return orientationList[i + 1].rotation;
        return Quaternion.Slerp(orientationList[i].rotation, orientationList[i + 1].rotation, t);
    }

    /// <summary>
    /// Finds the segment from point i to i+1 holding the percentage and the fraction t along it.
    /// A single point gives i = 0, t = 0.
    /// </summary>
    void Locate(float percentage, out int i, out float t)
    {
        int n = points.Count;
        i = 0; t = 0f;
        if (n < 2 || percentage <= 0f) return;
        if (percentage >= 1f) { i = n - 2; t = 1f; return; }

        float total = Length();
        float start = 0f;
        for (i = 0; i < n - 1; i++)
        {
            float span = total > 0f
                ? Vector3.Distance(points[i].localPosition, points[i + 1].localPosition) / total
                : 1f / (n - 1);
            if (percentage <= start + span || i == n - 2)
            {
                t = span > 0f ? Mathf.Clamp01((percentage - start) / span) : 1f;
                return;
            }
            start += span;
        }
    }
}
