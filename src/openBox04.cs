using UnityEngine;

/// <summary>
/// Keyboard test for the box animation clips; the clip names must exist on the Animation component.
/// </summary>
public class openBox04 : MonoBehaviour {
    Animation anim;

    // Use this for initialization
    void Awake () {
        anim = gameObject.GetComponent<Animation>();
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown("q")) {
            anim.Play("open");
        }

        if (Input.GetKeyDown("e")) {
            anim.Play("close");
        }

        if (Input.GetKeyDown("r")) {
            anim.Play("123");
        }

    }
}
