/*
 * Keeps one instance across scene loads, destroying later duplicates, and exposes a static Play
 * that plays the menu click clip once on that instance's AudioSource.
 */
using UnityEngine;

public class PlaySounds : MonoBehaviour {
    public AudioClip menuClick;

    private static AudioSource _audio;
    private static AudioClip temp = null;

    public static PlaySounds instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(transform.gameObject);

        _audio = transform.GetComponent<AudioSource>();
    }

    void Start () {
	}
	
	void Update () {
        // Play reads this static copy, which Update refreshes every frame.
        temp = menuClick;
	}

    public static void Play()
    {
        _audio.PlayOneShot(temp);
    }
}
