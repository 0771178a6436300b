using UnityEngine;

public class DroneWhoosh : MonoBehaviour
{
	/// <summary>
	/// Static, so Whoosh can be called without a reference and plays the most recently started
	/// instance.
	/// </summary>
	private static AudioSource _audio;

	// Use this for initialization
	void Start ()
	{
		_audio = GetComponent<AudioSource>();
	}

	// Plays the whoosh sound. It's best to call each time you want it to play, not inside of Update().
	public static void Whoosh()
	{
		// The field is null until some instance has run Start, and the call is then skipped.
		if (_audio != null) {
			_audio.Play();
		}
	}

	void Update(){
	}
}
