using UnityEngine;

/// <summary>
/// Marks a view of an orbit camera. The SmoothOrbitCam that moves to this object sets isEnd when
/// the move has ended and clears it when the camera starts to leave, so isEnd is true only while
/// the camera sits at this view. This class never changes the flag itself.
/// </summary>
public class SmoothOrbitViewchanger : MonoBehaviour
{

	public bool isEnd = false;

}
