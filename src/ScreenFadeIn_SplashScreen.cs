/*
 * Shows two splash logos in turn and then loads build index 1. Each round makes a cover image
 * opaque, fades it out over one second and fades it back in after three seconds. Update shows
 * plane1 or plane2 according to showTimes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScreenFadeIn_SplashScreen : MonoBehaviour 
{
	private float transitionTime = 1.0f;

	[Header("FadingIn&Out")]
	//FadeIn
	private float time;
	private Image fadeImg;

	public string curScene;
	private int CameraSystemReadyCounter;
	public GameObject plane1;
	public GameObject plane2;

	public int showTimes;

	void Awake()
	{
		// Records the splash scene's name both locally and in Data.curScene.
		curScene = Data.curScene = SceneManager.GetActiveScene ().name;
	}

	void Start () 
	{
		FireLogo ();

	}

	void Update()
	{
		if (showTimes == 1) {
			plane1.SetActive (true);
			plane2.SetActive (false);
		} else if (showTimes == 2) {
			plane1.SetActive (false);
			plane2.SetActive (true);
		}
	}

	void FireLogo()
	{
		showTimes++;
		fadeImg = transform.GetComponentInChildren<Image> ();
		fadeImg.color = new Color (fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, 1.0f);
		FadeOutImage(1.0f);
	}

	public void FadeOutImage(float transitionTime)
	{
		this.transitionTime = transitionTime;
		StartCoroutine (FadingIn ());
		// FadingIn and FadingOut share the time field, so the 3 s delay must exceed transitionTime
		// or the two fades overwrite each other.
		StartCoroutine (waitSecondToFadeOut (3.0f));
	}

	IEnumerator FadingIn()
	{
		time = 1.0f;
		yield return null;
		while(time >= 0 )
		{
			fadeImg.color = new Color (fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, time);
			time -= Time.deltaTime * (1 / transitionTime);
			yield return null;
		}
	}

	IEnumerator waitSecondToFadeOut(float second)
	{
		yield return new WaitForSeconds (second);
		StartCoroutine (FadingOut ());
	}

	//FadeOut
	IEnumerator FadingOut()
	{
		time = 0.0f;
		yield return null;
		while(time <= 1.0f )
		{
			fadeImg.color = new Color (fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, time);
			time += Time.deltaTime * (1 / transitionTime);
			yield return null;
		}
		
		// The first pass leaves showTimes at 1, so FireLogo runs once more for the second logo.
		// After that the scene loads 1 s later, about 9 s after start.
		if (showTimes < 2) {
			FireLogo ();
		} else if(showTimes >= 2) {
			StartCoroutine (waitSecondToLoadScene (1.0f));		
		}
	}
	IEnumerator waitSecondToLoadScene(float second)
	{
		yield return new WaitForSeconds (second);
		SceneManager.LoadScene(1);
	}
}
