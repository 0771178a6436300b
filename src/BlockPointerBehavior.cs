/*
 * Starts the attached AudioSource when the same object's DragRigidbody begins pressing and stops
 * it on release; two latches make each edge fire only once.
 */
using UnityEngine;

public class BlockPointerBehavior : MonoBehaviour {

	private bool pressing;
	/// <summary>
	/// counter2 starts at 2, so no Stop runs before the first press.
	/// </summary>
	private int counter = 0, counter2 = 2;
	private int counter3;
	[HideInInspector] public AudioSource _audio;

	// Use this for initialization
	void Start () {
		this._audio = this.GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		this.pressing = this.GetComponent<DragRigidbody> ().pressing;
		//ON
		if (this.pressing && this.counter == 0) {
			this.counter++;
			if (this.counter == 1) {
				this._audio.Play();
				this.counter2 = 0;
			}
		}
		//OFF
		else if(!this.pressing && this.counter2 == 0){
			this.counter = 0;
			this.counter2++;
			if (this.counter2 == 1) {
				this._audio.Stop();
			}
		}
	}
}
