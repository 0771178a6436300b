/*
 * Sets triggered when any collider enters; nothing here clears it.
 */
using UnityEngine;

public class TriggerBehavior2 : MonoBehaviour
{
	public bool triggered = false;
	
	void OnTriggerEnter( Collider other )
	{
		triggered = true;
	}
}
