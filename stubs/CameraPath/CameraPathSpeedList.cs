// Stand-in for the camera-path package: the path's speed list, which only tells whether it is enabled.
/// <summary>Holds no speed points; when enabled, CameraPath.GetPathSpeed still gives the animator's pathSpeed.</summary>
public class CameraPathSpeedList
{
    public bool listEnabled;
}
