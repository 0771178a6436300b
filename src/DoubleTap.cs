using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Reports whether the first touch was a single or a double tap, judged 0.3 seconds after a short
/// touch ends.
/// </summary>
public class DoubleTap : MonoBehaviour {
	float touchDuration = 0f;
	Touch touch;

	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {	//if there is any touch
            touchDuration += Time.deltaTime; //measure duration
			touch = Input.GetTouch(0);

			// Only touches held under 0.2 seconds count as taps; the duration resets once no
			// finger is on the screen.
			if (touch.phase == TouchPhase.Ended && touchDuration < 0.2f) //check if the finger is removed from the screen, recorded duration, and assigned the touch to touch object
            {
				StartCoroutine(singleOrDouble());
			}
		} else {
            touchDuration = 0.0f;
		}
	}

	IEnumerator singleOrDouble()
	{
		// The stored touch is read after the wait, so a second tap within 0.3 seconds can raise
		// its tapCount to 2.
		yield return new WaitForSeconds(0.3f); //Here is the time interval to check single or double tap. You have 0.3 second to decide to start second tap. Otherwise it's single tap
		print( touch.tapCount);
		if (touch.tapCount == 1) {
			Debug.Log ("Single");
		} else if(touch.tapCount == 2) {
			StopCoroutine(singleOrDouble());
			Debug.Log ("Double");
		}
	}
}
