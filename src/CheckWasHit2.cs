/*
 * Marks a hit for half a second: wgtPut sets the flag, and a coroutine clears it 0.5 seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class CheckWasHit2 : MonoBehaviour
{

	public bool targetWasHit = false;

	// Update is called once per frame
	void Update ()
	{

	}

	public void wgtPut ()
	{
		targetWasHit = true;

		// Each call starts its own timer, so a second call 0.3 s after the first still sees the
		// flag cleared 0.2 s later.
		StartCoroutine (waitSecondToMakeTargetWasHitFalse (0.5f));
	}

	IEnumerator waitSecondToMakeTargetWasHitFalse (float second)
	{
		yield return new WaitForSeconds (second);
		targetWasHit = false;
	}
}
