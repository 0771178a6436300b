// Stand-in for the camera-path package: the orientation at one control point of a path.
using UnityEngine;

/// <summary>
/// Its rotation (path-local) is a field so that callers can write rotation.eulerAngles in place.
/// </summary>
public class CameraPathOrientation
{
    public Quaternion rotation = Quaternion.identity;
}
