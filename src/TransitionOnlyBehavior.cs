/*
 * Plays this object's AudioSource once, on the first frame the assigned cameraJump's
 * CameraJumpBehavior reports startTransitionSound; with no cameraJump assigned it does nothing.
 */
using UnityEngine;

public class TransitionOnlyBehavior : MonoBehaviour {
    public GameObject cameraJump;
    int transitionCounter = 0;

    // Update is called once per frame
    void Update()
    {
        if (cameraJump != null && cameraJump.GetComponent<CameraJumpBehavior>().startTransitionSound && transitionCounter == 0)
        {
            transitionCounter++;
            if (transitionCounter == 1)
            {
                GetComponent<AudioSource>().Play();
            }
        }
    }
}
