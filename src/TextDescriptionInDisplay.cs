/*
 * Shows a description text that fades in, fades out and then hides itself. FadeInText sets the
 * text and chains three coroutines. The fade-in takes about 2.2 s, the fade-out about 1 s, and the
 * object deactivates 0.1 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;


public class TextDescriptionInDisplay : MonoBehaviour
{
    #region variables

    // the text object of the target's description
    private Text textObjectDescription;
    
    // the timer
    private float time = 0;

    // the in/out transition times
    private float transitionTime_FadeIn = 0.5f;
    private float transitionTime_FadeOut = 1f;





    #endregion

    // Use this for initialization
    void Start ()
	{
        // The object starts hidden, and coroutines cannot start on an inactive GameObject. A
        // caller therefore has to activate it before FadeInText.
        this.gameObject.SetActive(false);

        GetComponent<Text>().text = string.Empty;
    }

    // Update is called once per frame
    void Update ()
	{
    }


    #region methods
    // handling the effects of description display's opening

    public void FadeInText(string text)
    {

        StartCoroutine(FadeTextToFullAlpha(2.2f, GetComponent<Text>(),text));
    }




    public IEnumerator FadeTextToFullAlpha(float t, Text i, string text)
    {

        i.text = text;
        // Alpha restarts from 0, so each call fades in from fully transparent.
        i.color = new Color(i.color.r, i.color.g, i.color.b, 0);
        while (i.color.a < 1.0f)
        {
            // Adding deltaTime / t each frame reaches full alpha after about t seconds: 2.2 s for
            // the call above.
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a + (Time.deltaTime / t));
            yield return null;
        }


        // The fade-out works on this object's own Text, not on the i parameter.
        StartCoroutine(FadeTextToZeroAlpha(1.0f,GetComponent<Text>())); 
    }



    public IEnumerator FadeTextToZeroAlpha(float t, Text i)
    {
        // The fade-out starts from full alpha and takes about 1 s.
        i.color = new Color(i.color.r, i.color.g, i.color.b, 1);
        while (i.color.a > 0.0f)
        {
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a - (Time.deltaTime / t));
            yield return null;
        }


        StartCoroutine(waitSecondToDisable(0.1f));
    }



    #endregion
    private IEnumerator waitSecondToDisable(float second)
    {

        yield return new WaitForSeconds(second);
        // This deactivates the object, returning it to its starting hidden state.
        this.transform.gameObject.SetActive(false);
    }

}
