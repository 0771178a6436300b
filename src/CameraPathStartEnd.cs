using UnityEngine;

/// <summary>
/// Sits on each camera path and names its two ends and the orbit camera system the path leads
/// to. whichCameraSystem is "N/A" when the path ends without one; CameraSystem is then null.
/// </summary>
public class CameraPathStartEnd : MonoBehaviour
{
	public Transform StartPoint;
	public Transform EndPoint;

	public GameObject CameraSystem;
	public Camera CameraSystem_Camera;
	public string whichCameraSystem = "N/A";
}
