using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Focuses the input field on load, so typing works without a click.
/// </summary>
public class Btn_InputField : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<InputField>().ActivateInputField();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
