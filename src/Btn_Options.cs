/*
 * Options menu buttons, chosen by name after a click sound: "Language" only prints to the console,
 * and "Back" loads scene 7 through the canvas's LoadingScreenManager2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.EventSystems;

public class Btn_Options : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public GameObject canvas;

	void Start()
	{
	}

	void Update()
	{

	}

	public void OnPointerDown(PointerEventData ped)
	{

	}

	public void OnPointerDrag(PointerEventData ped)
	{
	}

	public void OnPointerUp(PointerEventData ped)
	{
		PlaySounds.Play ();
		switch(transform.name){
            case ("Language"):
                print("Language");
                break;
            case ("Back"):
                canvas.GetComponent<LoadingScreenManager2> ().Loadlevel (7);
			break;
		}
	}
}
