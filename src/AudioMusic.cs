/*
 * Keeps one persistent music player across scene loads and chooses its music by polling
 * Data.curScene and several Data flags every frame. Most branches use a counter as a latch, so a
 * clip starts once per entry into a state instead of on every frame. The static loud flag drives a
 * volume fade that volumeFadeOut or volumeFadeIn applies each frame, and turnOff is static so
 * other code can start the fade without an instance. Data.startMusic3 is both set and read within
 * the same Update, so the order of the blocks matters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioMusic : MonoBehaviour {

    public AudioClip musicStarting;
    public AudioClip music2;
    public AudioClip music3;
    public AudioClip music4;
    public AudioClip musicEnding;

    public GameObject sideMusic;

    /// <summary>
    /// Shared by all instances: true fades the volume in, and false fades it out and finally stops
    /// playback.
    /// </summary>
    private static bool loud = true;
    private static AudioSource _audio;

	public static AudioMusic instance;

    private int counterLevel0 = 0;
    private int counterLevel1 = 0;
    private int counterLevel2 = 0;
    private int counterLevel3 = 0;
    private int counterLevel4 = 0;
    private int counterEnding = 0;

    private int counter2 = 0;
    private int counter3 = 0;
    /// <summary>
    /// Starts at 2 so music4 cannot start until a level block or the music3 block resets it to 0.
    /// </summary>
    private int counter4 = 2;

    private int pausedCounter = 0;
    /// <summary>
    /// Starts at 2 so no UnPause is issued before the first pause.
    /// </summary>
    private int pausedCounter2 = 2;

    private int counterSelectProfile = 0;

    /// <summary>
    /// Volume that both fades move; 0.8 is also the fade-in ceiling.
    /// </summary>
    private float audio1Volume = 0.8f;

	void Awake ()
	{

		// check if an instance already exists
		if (instance != null && instance != this) {
			// destroy it
			Destroy(gameObject);		
			// The duplicate returns before it touches the static audio source, so the surviving
			// instance keeps its own source.
			return;
		}
		instance = this;

		DontDestroyOnLoad(transform.gameObject);
        _audio = transform.GetComponent<AudioSource>();

        if (Data.ModernKidsRoomAnimationFinished)
        {
            Data.startDroneSoundForAnimation = true;
        }
	}


	void Update ()
	{
        // Starts the fade-out only the first time Data.music2FadeOut is seen. counter3 is never
        // reset in this class, so later requests are ignored.
        if (Data.music2FadeOut && counter3 == 0)
        {

            counter3++;

            if (counter3 == 1)
            {
                turnOff();
            }
            else if (counter3 > 10)
            {
                counter3 = 2;
            }

        }

        if (loud == false) {

            volumeFadeOut();

        } else if (loud == true) {

            volumeFadeIn();

        }
			

        // In Level0 before the intro animation finishes, music2 plays as a one-shot. After the
        // intro finishes, this block raises startMusic3 instead, so the block further down plays
        // music3.
        if (Data.curScene.Equals("Level0") && !Data.ModernKidsRoomAnimationFinished && counterLevel0 == 0)
        {
            counterLevel0++;

            if (counterLevel0 == 1)
            {
                turnOn(music2);
            }
            else if (counterLevel0 > 10)
            {
                counterLevel0 = 2;
            }

		} else if (Data.curScene.Equals("Level0") && Data.ModernKidsRoomAnimationFinished && counterLevel0 == 0) {

            counterLevel0++;

            if (counterLevel0 == 1)
            {
                Data.startMusic3 = true;
            }
            else if (counterLevel0 > 10)
            {
                counterLevel0 = 2;
            }

        }

        // On a level's first frame, startMusic3 is raised and counter2 and counter4 are cleared,
        // so music3 plays later in this same Update. The next frame lowers the flag again, which
        // lets the music4 loop start once the source stops playing.
        if (Data.curScene.Equals("Level2") && counterLevel2 == 0)
        {
            counterLevel2++;

            if (counterLevel2 == 1)
            {
                counter2 = 0;
                Data.startMusic3 = true;
                counter4 = 0;
            }
        }
        else if (Data.curScene.Equals("Level2") && counterLevel2 == 1)
        {
            counterLevel2++;

            if (counterLevel2 == 2)
            {
                Data.startMusic3 = false;
            }
        }

        if (Data.curScene.Equals("Level3") && counterLevel3 == 0)
        {
            counterLevel3++;

            if (counterLevel3 == 1)
            {
                counter2 = 0;
                Data.startMusic3 = true;
                counter4 = 0;
            }
        }
        else if (Data.curScene.Equals("Level3") && counterLevel3 == 1)
        {
            counterLevel3++;

            if (counterLevel3 == 2)
            {
                counter2 = 0;
                Data.startMusic3 = false;
            }
        }

        if (Data.curScene.Equals("Level1") && counterLevel1 == 0)
        {
            counterLevel1++;

            if (counterLevel1 == 1)
            {
                counter2 = 0;
                Data.startMusic3 = true;
                counter4 = 0;
            }
        }
        else if (Data.curScene.Equals("Level1") && counterLevel1 == 1)
        {
            counterLevel1++;

            if (counterLevel1 == 2)
            {
                counter2 = 0;
                Data.startMusic3 = false;
            }
        }


        if (Data.curScene.Equals("Level4") && counterLevel4 == 0)
        {
            counterLevel4++;

            if (counterLevel4 == 1)
            {
                counter2 = 0;
                Data.startMusic3 = true;
                counter4 = 0;
            }
            else if (counterLevel4 > 10)
            {
                counterLevel4 = 2;
            }

        }
        else if (Data.curScene.Equals("Level4") && counterLevel4 == 1)
        {
            counterLevel4++;

            if (counterLevel4 == 2)
            {
                Data.startMusic3 = false;
            }
        }

        if (Data.curScene.Equals("ending") && counterEnding == 0)
        {
            counterEnding++;

            if (counterEnding == 1)
            {
                _audio.clip = musicEnding;
                loud = true;
                _audio.Play();
            }
            else if (counterEnding > 10)
            {
                counterEnding = 2;
            }

        }

        // Returning to the main menu re-arms the ending music for the next visit.
        if (Data.curScene.Equals("menu_Main"))
        {
            counterEnding = 0;
        }

        if (Data.curScene.Equals("menu_SelectProfile") && counterSelectProfile == 0)
        {
            counterSelectProfile++;

            if (counterSelectProfile == 1)
            {
                _audio.clip = musicStarting;
                loud = true;
                _audio.Play();
            }
            else if (counterSelectProfile > 10)
            {
                counterSelectProfile = 2;
            }

        }


        if (Data.startMusic3 && counter2 == 0) {

            counter2++;

            if (counter2 == 1)
            {
                turnOn(music3);

                SideMusicBehavior.StartSideMusic();

                counter4 = 0;
            }
            else if (counter2 > 10)
            {
                counter2 = 2;
            }

        }


        if (Data.curScene.Equals("Level0"))
        {

            // In Level0, music4 waits for startMusic3 to be true, while other scenes need it to be
            // false. In both cases it starts only when the game is not paused, the source is not
            // playing and counter4 is 0.
            if (!Data.gamePaused && Data.startMusic3 && _audio.isPlaying == false && counter4 == 0)
            {

                counter4++;

                if (counter4 == 1)
                {
                    _audio.loop = true;
                    _audio.clip = music4;
                    _audio.Play();
                    Data.startMusic3 = false;
                }
                else if (counter4 > 10)
                {
                    counter4 = 2;
                }

            }

        } 
        else if (!Data.curScene.Equals("Level0") && !Data.gamePaused && !Data.startMusic3 && _audio.isPlaying == false && counter4 == 0)
        {
            counter4++;

            if (counter4 == 1)
            {
                _audio.loop = true;
                _audio.clip = music4;
                _audio.Play();
                Data.startMusic3 = false;
            }
            else if (counter4 > 10)
            {
                counter4 = 2;
            }

        }

        // pausedCounter and pausedCounter2 re-arm each other, so Pause and UnPause are each called
        // once per change of pause state rather than every frame.
        if (Data.gamePaused && pausedCounter == 0)
        {

            pausedCounter++;

            if (pausedCounter == 1)
            {
                _audio.Pause();
                pausedCounter2 = 0;
            }


        }
        else if (!Data.gamePaused && pausedCounter2 == 0)
        {

            pausedCounter2++;

            if (pausedCounter2 == 1)
            {
                _audio.UnPause();
                pausedCounter = 0;
            }
        }
			
	}

    public static void turnOff() {
        loud = false;
    }

    /// <summary>
    /// Plays the clip as a one-shot on the shared source and starts a fade-in; the source's
    /// assigned clip is left unchanged.
    /// </summary>
    public void turnOn(AudioClip music) {

        loud = true;

        _audio.PlayOneShot(music);

    }

    /// <summary>
    /// Lowers the volume by 0.5 per second, so going from 0.8 to zero takes 1.6 seconds. Stop is
    /// called only after the value has gone below zero, and it is then called every frame while
    /// loud stays false.
    /// </summary>
    void volumeFadeOut() {
        
        if (audio1Volume > 0f)
        {
            audio1Volume -= 0.5f * Time.deltaTime;
            _audio.volume = audio1Volume;
        }
        else if (audio1Volume < 0f)
        {
            _audio.Stop();
        }

    }

    /// <summary>
    /// Raises the volume by 0.5 per second until it passes 0.8; the last step can overshoot 0.8
    /// slightly.
    /// </summary>
    void volumeFadeIn() {

        if (audio1Volume < 0.8f)
        {
            audio1Volume += 0.5f * Time.deltaTime;
            _audio.volume = audio1Volume;
        }

    }


}
