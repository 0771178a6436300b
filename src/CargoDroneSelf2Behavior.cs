using UnityEngine;
//This script starts the drone sound for animation2
public class CargoDroneSelf2Behavior : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Sets a flag that DroneSoundBehavior reads to start the drone hum.
		Data.startDroneSoundForAnimation = true;
	}

}
