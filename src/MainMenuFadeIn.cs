/*
 * Covers the screen with the attached Image and then reveals it. On start, the Image is made fully
 * opaque, and after one second its alpha fades from 1 to 0 over two seconds. A tenth of a second
 * after the fade ends, the whole GameObject is destroyed. FadeOutImage can also be called
 * directly; it stores the duration in a field that the fade reads every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuFadeIn : MonoBehaviour 
{
    Image fadeImg;
    public float transitionTime_FadeOut = 1f; 
    float transitionTime_FadeIn;

    float time;

	int CameraSystemReadyCounter;
	void Start () 
	{
        fadeImg = transform.GetComponent<Image>();
        fadeImg.color = new Color(fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, 1);
        StartCoroutine(waitSecondToStart(1f));
    }

    public void FadeOutImage(float transitionTime_FadeOut)
    {
        this.transitionTime_FadeOut = transitionTime_FadeOut;
        StartCoroutine(FadingOut());
    }

    IEnumerator FadingOut()
    {
        time = 1f;
        yield return null;
        while (time >= 0)
        {
            fadeImg.color = new Color(fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, time);
            // Alpha drops by deltaTime divided by the duration each frame, so with a duration of 2
            // at 60 fps it drops about 0.0083 per frame and the fade takes about 120 frames.
            time = time - Time.deltaTime * (1f / transitionTime_FadeOut);
            yield return null;
        }

        StartCoroutine(waitSecondToDisable(0.1f));
    }

    IEnumerator waitSecondToDisable(float second)
    {
        yield return new WaitForSeconds(second);
        Destroy(this.gameObject);
    }

    IEnumerator waitSecondToStart(float second)
    {
        yield return new WaitForSeconds(second);
        FadeOutImage(2f);
    }
}
