using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the attached Image for a moment: fades in over 0.5 s, holds 2 s, fades out over 1 s, then
/// deactivates 0.1 s later.
/// </summary>
public class DescriptionInDisplay : MonoBehaviour
{
    /// <summary>
    /// Holds the alpha used by both fades, running from 0 to 1 and back.
    /// </summary>
    private Image fadeImg;
    float time;

    /// <summary>
    /// Published to Data.isFading each frame. It is true from the start of the fade in until the
    /// fade out ends.
    /// </summary>
    private bool isFading = false;

    float transitionTime_FadeIn = 0.5f;
    float transitionTime_FadeOut = 1.0f;

    void Start()
    {
        //Get image reference
        fadeImg = transform.GetComponent<Image>();
        //Set initial alpha to 0
        fadeImg.color = new Color(fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, 0.0f);
        // Starts hidden with alpha 0. Coroutines cannot start on an inactive object, so
        // FadeInImage only works after the object has been activated.
        transform.gameObject.SetActive(false);
    }

    void Update()
    {
        // Copied every frame, so Data.isFading can lag by up to one frame.
        Data.isFading = this.isFading;
    }

    /// <summary>
    /// FadeInImage
    /// </summary>
    public void FadeInImage()
    {
        // Calling this again before the previous run ends starts a second chain that shares time,
        // and the two fades then interfere.
        StartCoroutine(FadingIn());
    }

    /// <summary>
    /// FadingIn
    /// </summary>
    IEnumerator FadingIn()
    {
        // Set before the first yield so Data sees the flag on the next Update.
        isFading = true;
        //Set initial time
        time = 0;

        // Waits one frame before the first alpha change.
        yield return null;

        //While total specified fade in time not passed
        while (time <= 1.0f)
        {
            //Adjusts image alpha based on time to create fading
            fadeImg.color = new Color(fadeImg.color.r,
                                      fadeImg.color.g,
                                      fadeImg.color.b, time);
            //Time calculation to determine how long to lerp alpha
            time += Time.deltaTime * (1 / transitionTime_FadeIn);
            // At 0.5 s, time rises by 2 per second, so for example 60 fps gives about 0.033 per
            // frame and about 30 frames. The last alpha written is at most 1, since the loop exits
            // once time passes 1.
            yield return null;
        }

        // Hold time of 2 seconds before the fade out begins.
        StartCoroutine(waitSecondToFadeOut(2));
    }

    /// <summary>
    /// FadingOut
    /// </summary>
    IEnumerator FadingOut()
    {
        // Resets to 1 instead of using where the fade in stopped, which could be slightly above 1.
        time = 1;

        yield return null;

        while (time >= 0.0f)
        {
            fadeImg.color = new Color(fadeImg.color.r,
                                      fadeImg.color.g,
                                      fadeImg.color.b, time);

            // At 1.0 s, time falls by 1 per second, so the fade out takes about twice as long as
            // the fade in.
            time -= Time.deltaTime * (1 / transitionTime_FadeOut);
            yield return null;
        }

        // Cleared before the 0.1 s disable delay, so Data stops reporting a fade while the faded
        // image is still active.
        isFading = false;
        StartCoroutine(waitSecondToDisable(0.1f));

    }

    /// <summary>
    /// waitSecondToFadeOut
    /// </summary>
    IEnumerator waitSecondToFadeOut(float second)
    {
        yield return new WaitForSeconds(second);
        StartCoroutine(FadingOut());
    }

    /// <summary>
    /// waitSecondToDisable
    /// </summary>
    IEnumerator waitSecondToDisable(float second)
    {
        yield return new WaitForSeconds(second);
        // Deactivating the object also ends its coroutines. The next FadeInImage must follow a new
        // SetActive(true).
        fadeImg.gameObject.SetActive(false);
    }
}
