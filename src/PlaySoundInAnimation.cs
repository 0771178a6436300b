/*
 * Drives audio and subtitles for a scripted sequence: public methods play or stop this object's
 * AudioSource, set or clear the subtitle text, and play an Sfx clip on the subtitle's own
 * AudioSource. stopTenseMusic starts a fade in Update and a timed chain that shows the tutorial UI
 * and later hides the subtitle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlaySoundInAnimation : MonoBehaviour
{
	public Text subtitle;
	public GameObject droneSound;

	private float audio1Volume = 0.5f;
	private bool preStop = false;
    public GameObject tutorial_background;
    public GameObject tutorial_title;
    public GameObject tutorial_bar;
    public GameObject tutorial_content;

    void Update()
    {
    	if (preStop)
    	{
    		if (audio1Volume > 0)
    		{
    			// At 0.5 per second the volume falls from 0.5 to zero in about one second of
    			// frames, and the drone's loud flag is cleared on each of those frames.
    			audio1Volume -= 0.5f * Time.deltaTime;
    			subtitle.GetComponent<AudioSource>().volume = audio1Volume;
                droneSound.GetComponent<AudioSource>().volume = audio1Volume;
                droneSound.GetComponent<DroneSoundBehavior>().loud = false;
    		}
    		else if (audio1Volume < 0 && subtitle != null)
    		{
    			subtitle.GetComponent<AudioSource>().Stop();
    		}
    	}
    }

	public void playSound()
	{
		this.GetComponent<AudioSource>().Play();
	}

    public void playSoundForShootLaser()
    {
        Data.music2FadeOut = true;
        this.GetComponent<AudioSource>().Play();
        subtitle.GetComponent<AudioSource>().PlayOneShot(Sfx.getSound("tense"));
    }

	public void stopSound()
	{
		this.GetComponent<AudioSource>().Stop();
	}

	public void stopTenseMusic()
	{
		// Setting preStop starts the Update fade; preStop is never set back to false in this
		// class, so the fade runs only once.
		Data.startMusic3 = preStop = true;
        StartCoroutine(waitSecondToStartTutorial(1.0f));
	}

	public void showSubtitle(string sub)
	{
		subtitle.GetComponent<Text>().text = sub;
	}

	public void hideSubtitle()
	{
		subtitle.GetComponent<Text>().text = string.Empty;
	}

    IEnumerator waitSecondToStartTutorial(float second)
    {
        yield return new WaitForSeconds(second);
        tutorial_background.GetComponent<TutorBGBehavior>().activate = true;
        bool on = true;
        tutorial_background.GetComponent<Image>().enabled = on;
        tutorial_bar.GetComponent<Text>().enabled = on;
        tutorial_title.GetComponent<Text>().enabled = on;
        tutorial_content.GetComponent<Text>().enabled = on;
        // This line stays on screen for the three seconds waited in waitSecondToLastSub, which
        // then clears it and deactivates the subtitle object.
        subtitle.GetComponent<Text>().text = "What is this place?";
        StartCoroutine(waitSecondToLastSub(3.0f));
    }

    IEnumerator waitSecondToLastSub(float second)
    {
        yield return new WaitForSeconds(second);
        subtitle.GetComponent<Text>().text = string.Empty;
        subtitle.gameObject.SetActive(false);
    }
}
