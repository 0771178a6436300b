// Stand-in for the camera-path package: the path's orientations, one per control point.
using System.Collections.Generic;

public class CameraPathOrientationList
{
    readonly List<CameraPathOrientation> orientations = new List<CameraPathOrientation>();

    public int numberOfPoints { get { return orientations.Count; } }

    /// <summary>The orientation itself (a reference), so callers can change its rotation in place.</summary>
    public CameraPathOrientation this[int index] { get { return orientations[index]; } }

    internal void Add(CameraPathOrientation orientation) { orientations.Add(orientation); }
}
