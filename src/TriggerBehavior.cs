/*
 * Toggles a flip between open and closed whenever anything enters this trigger, playing a sound
 * and the matching animation.
 */
using UnityEngine;

public class TriggerBehavior : MonoBehaviour
{
	public Transform flip;
	
	[Header("click Open if the switch belongs to Open")]
	public bool open = false;

	private bool triggered = false;

	private AudioSource _audio;

	void Start(){
		_audio = flip.GetComponent<CheckWasOpen>().block.GetComponent<AudioSource>();
	}
	
	void OnTriggerEnter( Collider other )
	{
		// Every entry flips CheckWasOpen.open. A flip named flip1 then plays flip1_Open or
		// flip1_Close.
		flip.GetComponent<CheckWasOpen>().open = !flip.GetComponent<CheckWasOpen>().open;
		_audio.PlayOneShot(Sfx.getSound("putPoker"));
		if (flip.GetComponent<CheckWasOpen>().open){
			flip.GetComponent<Animation>().Play(flip.name + "_Open");
		}else{
			flip.GetComponent<Animation>().Play(flip.name + "_Close");
		}
	}
}
