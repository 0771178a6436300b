using UnityEngine;

/// <summary>
/// Screen-to-world helpers for dragging on a plane that faces the camera.
/// </summary>
public static class CameraPlane
{
	/// <summary>
	/// The distance of the point in front of the camera, along the camera's forward axis.
	/// </summary>
	public static float CameraToPointDepth(Camera cam, Vector3 point)
	{
		return Vector3.Dot(point - cam.transform.position, cam.transform.forward);
	}

	/// <summary>
	/// The world point under the screen position on the plane at that depth in front of the
	/// camera.
	/// </summary>
	public static Vector3 ScreenToWorldPlanePoint(Camera cam, float depth, Vector3 screenPosition)
	{
		return cam.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, depth));
	}
}
