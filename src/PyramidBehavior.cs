using UnityEngine;

/// <summary>
/// The pyramid's machine. Only its orbit camera system is used here: the small rooms hand the
/// view back to it when the player leaves them.
/// </summary>
public class PyramidBehavior : MonoBehaviour
{
	public SmoothOrbitCam smoothOrbitCam;
}
