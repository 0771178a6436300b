/*
 * Plays the attached AudioSource when a collider enters this trigger, once the pounding machine's
 * rollers are solved.
 */
using UnityEngine;

public class TriggerBehavior3 : MonoBehaviour
{
    private AudioSource _audio;

	void Start ()
    {
        _audio = GetComponent<AudioSource>();
	}
	
    private void OnTriggerEnter(Collider other)
    {
        if(Data.poundingMachine_RollersSolved)
        {
            _audio.Play();
        }
    }
}
