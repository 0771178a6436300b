/*
 * Holds a public hit flag, false by default, for other components.
 */
using UnityEngine;

public class CheckWasHit : MonoBehaviour
{

	public bool targetWasHit = false;

}
