/*
 * Holds a full-screen image opaque until Data.CameraSystemsAreReady turns true, then fades its
 * alpha from 1 to 0 and disables the image's object 0.1 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScreenFadeIn : MonoBehaviour 
{
	private Image fadeImg;
	private float transitionTime_FadeOut = 1.0f;
	private float transitionTime_FadeIn;
	private float time;
	// Use this for initialization
	void Start () 
	{
		fadeImg = transform.GetComponent<Image> ();
		fadeImg.color = new Color (fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, 1.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		checkIf_CameraSystem_IsReady ();
	}

	private int CameraSystemReadyCounter;
	void checkIf_CameraSystem_IsReady()
	{
		// The counter lets the fade start only once, on the first frame the camera systems report
		// ready.
		if (Data.CameraSystemsAreReady == true && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter++;
			if (CameraSystemReadyCounter == 1) {
				FadeOutImage (1.0f);
			} else if (CameraSystemReadyCounter > 10) {
				CameraSystemReadyCounter = 2;
			}
		}
	}
	public void FadeOutImage(float transitionTime_FadeOut)
	{
		this.transitionTime_FadeOut = transitionTime_FadeOut;
		StartCoroutine (FadingOut ());
	}
	public void setFrameObject(string objects)
	{
		fadeImg.sprite = (Sprite)Data.sprites [objects];
	}
	IEnumerator FadingOut()
	{
		time = 1.0f;
		yield return null;
		while(time >= 0 )
		{
			fadeImg.color = new Color (fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, time);
			// A 1 s fade at 60 fps loses about 0.017 alpha per frame, taking about 60 frames. The
			// last alpha written can stay slightly above 0, which the later disable hides.
			time -= Time.deltaTime * (1 / transitionTime_FadeOut);
			yield return null;
		}
		StartCoroutine (waitSecondToDisable (0.1f));
	}
	IEnumerator waitSecondToDisable(float second)
	{
		yield return new WaitForSeconds (second);
		fadeImg.gameObject.SetActive (false);
	}
}
