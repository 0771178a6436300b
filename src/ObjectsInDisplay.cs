/*
 * Shows a picked-up object's sprite as a pop-up. Start blanks the image, makes it transparent and
 * hides its GameObject. FadeInImage swaps the sprite and starts a coroutine chain: fade in over
 * 0.5 s, wait 2 s, fade out over 1 s, then deactivate 0.1 s later. Update copies isFading to
 * Data.isFading, which is true from the start of the fade-in to the end of the fade-out. The
 * GameObject must be active before FadeInImage is called, because Unity will not start coroutines
 * on an inactive object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectsInDisplay : MonoBehaviour {

    private Image fadeImg;
    private float time;

    private bool isFading;
    private float transitionTime_FadeIn = 0.5f;
    private float transitionTime_FadeOut = 1.0f;

    // Use this for initialization
    void Start(){
        fadeImg = transform.GetComponent<Image>();
        fadeImg.sprite = (Sprite)Data.sprites["empty"];
        fadeImg.color = new Color(fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, 0.0f);
        transform.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        Data.isFading = isFading;
    }

    public void FadeInImage(string name) {
        setFrameObject(name);
        StartCoroutine(FadingIn());
    }

    public void setFrameObject(string objects) {
        fadeImg.sprite = (Sprite)Data.sprites[objects];
    }

    IEnumerator FadingIn() {
        isFading = true;
        time = 0.0f;

        yield return null;
        while (time <= 1) {
            fadeImg.color = new Color(fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, time);
            // Alpha rises by deltaTime / 0.5 per frame, e.g. about 0.033 at 60 fps, so it reaches
            // 1 after roughly half a second.
            time += Time.deltaTime * (1.0f / transitionTime_FadeIn);
            yield return null;
        }
        StartCoroutine(waitSecondToFadeOut(2));
    }

    IEnumerator FadingOut() {
        time = 1.0f;

        yield return null;
        while (time >= 0) {
            fadeImg.color = new Color(fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, time);
            time -= Time.deltaTime * (1.0f / transitionTime_FadeOut);
            yield return null;
        }
        isFading = false;
        StartCoroutine(waitSecondToDisable(0.1f));
    }

    IEnumerator waitSecondToFadeOut(float second) {
        yield return new WaitForSeconds(second);
        StartCoroutine(FadingOut());
    }

    IEnumerator waitSecondToDisable(float second) {
        yield return new WaitForSeconds(second);
        fadeImg.gameObject.SetActive(false);
    }
}
