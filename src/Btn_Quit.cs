using UnityEngine;

using UnityEngine.EventSystems;

public class Btn_Quit : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void OnPointerDown(PointerEventData ped) {
	}

	public void OnPointerDrag(PointerEventData ped) {
	}

	/// <summary>
	/// Quit has no effect in the editor.
	/// </summary>
	public void OnPointerUp(PointerEventData ped){
		Application.Quit ();
	}
}
