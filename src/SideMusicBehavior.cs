/*
 * Plays random clips from sideMusic with a random silent gap between them while the static
 * startSideMusic flag is on, stops when it is off, and pauses or resumes the current clip as
 * Data.gamePaused changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SideMusicBehavior : MonoBehaviour {
    private AudioSource _audio;
    public static bool startSideMusic = false;
    float interval;
    int counter;

    int range, song;
    [SerializeField]
    List<AudioClip> sideMusic = new List<AudioClip>();

    int pausedCounter = 0;
    int pausedCounter2 = 2;

    // Use this for initialization
    void Start () {
        _audio = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        if (startSideMusic)
        {
            counter++;
            if (counter == 1)
            {
                // Integer Random.Range excludes its maximum: song is 0 to 12, so the list needs at
                // least 13 clips, and the gap is 10 to 19 seconds.
                song = UnityEngine.Random.Range(0, 13);
                range = UnityEngine.Random.Range(10, 20);
                interval = 0;
                _audio.clip = sideMusic[song];
                _audio.Play();
            }
            else if (counter > 10)
            {
                counter = 2;
            }

            // Once a clip ends, unpaused time builds up; past the gap, counter becomes 0 and the
            // next frame picks a new song. Stopping does not reset counter, so after a restart the
            // first song waits one full gap.
            if (!_audio.isPlaying && !Data.gamePaused)
            {
                interval += Time.deltaTime;
                if(interval > range)
                {
                    counter = 0;
                }
            }
        }
        else
        {
            interval = 0;
            _audio.Stop();
        }

        // The two counters alternate: the first paused frame pauses the clip and arms
        // pausedCounter2; the first unpaused frame after that resumes it and arms pausedCounter.
        // pausedCounter2 starts at 2, so no resume happens before a pause.
        if (Data.gamePaused && pausedCounter == 0)
        {
            pausedCounter++;
            if (pausedCounter == 1)
            {
                _audio.Pause();
                pausedCounter2 = 0;
            }
        }
        else if(!Data.gamePaused && pausedCounter2 == 0)
        {
            pausedCounter2++;
            if (pausedCounter2 == 1)
            {
                _audio.UnPause();
                pausedCounter = 0;
            }
        }
    }

    public static void StartSideMusic()
    {
        startSideMusic = true;
    }

    public static void StopSideMusic()
    {
        startSideMusic = false;
    }
}
