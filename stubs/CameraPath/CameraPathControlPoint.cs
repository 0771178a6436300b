// Stand-in for the camera-path package: one control point of a path.
using UnityEngine;

public class CameraPathControlPoint
{
    /// <summary>Position in the path's local space; the game writes it.</summary>
    public Vector3 localPosition;
}
