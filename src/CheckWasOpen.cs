/*
 * Exposes an open flag and, at Start, takes block's AudioSource as its own.
 */
using UnityEngine;

public class CheckWasOpen : MonoBehaviour {
	public bool open;
	public GameObject block;
	[HideInInspector] public AudioSource _audio;

	// Use this for initialization
	void Start () {
		this._audio = this.block.GetComponent<AudioSource> ();
	}
}
