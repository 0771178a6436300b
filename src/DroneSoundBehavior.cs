/*
 * Fades a drone sound between 0.5 and quiteVolume. Update picks the fade direction from loud and
 * reads Data flags once each to start playback or to turn the sound down.
 */
using UnityEngine;

public class DroneSoundBehavior : MonoBehaviour
{
	public GameObject levelManager;
	/// <summary>
	/// Static, so every instance shares the source set by the most recent Start, and stopDroneSound
	/// stops that source.
	/// </summary>
	private static AudioSource _audio;
	private float audio1Volume = 0.5f;
	private float quiteVolume;

	public bool loud = true;

	private int counter;
	private int counter2;

	// Use this for initialization
	void Start ()
	{
		_audio = GetComponent<AudioSource>();
		if (Data.ModernKidsRoomAnimationFinished) {
			this.loud = false;
			this.audio1Volume = _audio.volume = quiteVolume;
			_audio.Play();
		} 
	}

	void Update(){
		if (loud == false) {
			volumeFadeOut ();
		} else if (loud == true) {
			volumeFadeIn ();
		}

		if (Data.startDroneSoundForAnimation && counter == 0) {
			counter++;
			if (counter == 1) {
				_audio.Play ();
			}
		}
		if(Data.droneSoundQuiter && counter2 == 0){
			counter2++;
			if (counter2 == 1) {
				this.loud = false;
			}
		}
	}

	private void volumeFadeOut(){
		if (this.audio1Volume > this.quiteVolume) {
			// At 0.5 per second, a drop of 0.25 takes about half a second. The bound is checked
			// before each step, so the last frame can go slightly past it.
			this.audio1Volume -= 0.5f * Time.deltaTime;
			_audio.volume = this.audio1Volume;
		}
	}

	private void volumeFadeIn(){
		if (this.audio1Volume < 0.5f) {
			this.audio1Volume += 0.5f * Time.deltaTime;
			_audio.volume = this.audio1Volume;
		}
	}

	public void stopDroneSound(){
		_audio.Stop ();
	}

}
