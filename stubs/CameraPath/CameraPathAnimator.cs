// Stand-in for the camera-path package: the animator that moves an object along the CameraPath on its GameObject.
using UnityEngine;

/// <summary>
/// Plays the path on the same GameObject from <see cref="percentage"/> 0 (first point) to 1 (last
/// point) in once mode, or from its current place back towards 0 in reverse mode. Only a playing
/// animator moves its object, so the game can turn the rig freely while it rests at an end. Unlike
/// the package it never plays on its own at start: the game starts every trip with Play().
/// </summary>
public class CameraPathAnimator : MonoBehaviour
{
    /// <summary>
    /// The directions the game uses. Level0 and the drones say forward where the other levels say
    /// once, and CargoDrone3 tests (int)mode == 0, so forward is another name for once.
    /// </summary>
    public enum animationModes { once = 0, forward = 0, reverse = 1 }

    public animationModes animationMode = animationModes.once;

    /// <summary>The object placed on the path each frame while playing; null moves nothing.</summary>
    public Transform animationObject;

    /// <summary>Speed along the path in world units per second.</summary>
    public float pathSpeed = 10f;

    float _percentage;
    CameraPath _cameraPath;
    readonly System.Collections.Generic.List<(float at, GameObject target, string method)> events = new System.Collections.Generic.List<(float, GameObject, string)>();

    /// <summary>For the host: an event point of the package, which calls the method by name on the
    /// target when a play passes that percentage, in either direction.</summary>
    public void AddEvent(float percentage, GameObject target, string methodName) { events.Add((percentage, target, methodName)); }

    /// <summary>Progress along the path, 0 at the first point and 1 at the last, clamped.</summary>
    public float percentage
    {
        get { return _percentage; }
        set { _percentage = Mathf.Clamp01(value); }
    }

    public bool isPlaying { get; private set; }

    public bool isReversed { get { return animationMode == animationModes.reverse; } }

    /// <summary>The CameraPath on the same GameObject.</summary>
    public CameraPath cameraPath
    {
        get
        {
            if (_cameraPath == null) _cameraPath = GetComponent<CameraPath>();
            return _cameraPath;
        }
    }

    /// <summary>Plays from the current percentage in the mode's direction.</summary>
    public void Play() { isPlaying = true; }

    /// <summary>Halts and rewinds to the path's start (percentage 0); the object stays where it is.</summary>
    public void Stop()
    {
        isPlaying = false;
        _percentage = 0f;
    }

    /// <summary>Halts where it is; Play carries on from there.</summary>
    public void Pause() { isPlaying = false; }

    /// <summary>Turns the direction round: once becomes reverse and reverse becomes once.</summary>
    public void Reverse()
    {
        animationMode = isReversed ? animationModes.once : animationModes.reverse;
    }

    void Update()
    {
        if (!isPlaying) return;

        CameraPath path = cameraPath;
        float length = path != null ? path.Length() : 0f;
        // A path without length is crossed in one frame.
        float step = length > 0f ? pathSpeed * Time.deltaTime / length : 1f;
        float end = isReversed ? 0f : 1f;

        float from = _percentage;
        _percentage = Mathf.Clamp01(_percentage + (isReversed ? -step : step));
        if (_percentage == end) isPlaying = false;
        foreach (var e in events.ToArray())
            if (e.target != null && (isReversed ? e.at < from && e.at >= _percentage : e.at > from && e.at <= _percentage))
                e.target.SendMessage(e.method);

        if (path != null && animationObject != null && path.orientationList.numberOfPoints > 0)
        {
            animationObject.position = path.transform.TransformPoint(path.LocalPositionAt(_percentage));
            animationObject.rotation = path.transform.rotation * path.LocalRotationAt(_percentage);
        }
    }
}
