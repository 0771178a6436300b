// Stand-in for the camera-path package: the orientation at one control point of a path.
/// <summary>Its public field rotation (path-local) is inherited from OrientationPoint.</summary>
public class CameraPathOrientation : OrientationPoint
{
}
