// Stand-in for the camera-path package: the base of an orientation point, holding its rotation.
using UnityEngine;

/// <summary>
/// The rotation is a field so that callers can write rotation.eulerAngles in place, also through
/// a variable typed OrientationPoint.
/// </summary>
public class OrientationPoint
{
    public Quaternion rotation = Quaternion.identity;
}
