/*
 * Fades a full-screen image from opaque to transparent as soon as it starts, over one second, then
 * disables its object 0.1 s after the fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScreenFadeIn_Loading : MonoBehaviour 
{
	private Image fadeImg;
	private float transitionTime_FadeOut = 1.0f;
	private float time;
	// Use this for initialization
	void Start () 
	{
		fadeImg = transform.GetComponent<Image> ();
		fadeImg.color = new Color (fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, 1.0f);
		FadeOutImage (1.0f);
	}

	private int CameraSystemReadyCounter;
	public void FadeOutImage(float transitionTime_FadeOut)
	{
		this.transitionTime_FadeOut = transitionTime_FadeOut;
		StartCoroutine (FadingOut ());
	}
	public void setFrameObject(string objects)
	{
		// Swaps the image's sprite for the one stored in Data.sprites under the given key.
		fadeImg.sprite = (Sprite)Data.sprites [objects];
	}
	IEnumerator FadingOut()
	{
		time = 1.0f;
		yield return null;
		while(time >= 0 )
		{
			fadeImg.color = new Color (fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, time);
			// Alpha falls by deltaTime / transitionTime_FadeOut each frame, so the fade lasts
			// about transitionTime_FadeOut seconds.
			time -= Time.deltaTime * (1 / transitionTime_FadeOut);
			yield return null;
		}
		StartCoroutine (waitSecondToDisable (0.1f));
	}
	IEnumerator waitSecondToFadeOut(float second)
	{
		yield return new WaitForSeconds (second);
			StartCoroutine (FadingOut ());
	}
	IEnumerator waitSecondToDisable(float second)
	{
		yield return new WaitForSeconds (second);
		fadeImg.gameObject.SetActive (false);
	}
}
