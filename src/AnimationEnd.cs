using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Receives animation events from clips played by AnimationManager and passes them on to its
/// singleton instance.
/// </summary>
public class AnimationEnd : MonoBehaviour {

    public string animationName;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// An animation event placed at the end of the clip; it moves the manager on to the next
    /// object.
    /// </summary>
    void OnAnimationEnd () { //given that this animation will be played in AnimationManager.cs

        AnimationManager.instance.EndAnimation();

    }

    void ForCargoDroneOnly() {

        AnimationManager.instance.ForCargoDroneOnly();

    }

}
