/*
 * Confirms a profile reset. "Yes" calls SaveFilesSecurity.Erase, then saves under the current file
 * name, stops the music and loads the scene stored for that profile. "No" returns to scene 7. Both
 * go through the canvas's LoadingScreenManager2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using EventSystems = UnityEngine.EventSystems;

public class Btn_ResetProfile : MonoBehaviour, EventSystems.IPointerDownHandler, EventSystems.IPointerUpHandler
{
	public GameObject canvas;

	void Start()
	{
	}

	void Update()
	{

	}

	public void OnPointerDown(EventSystems.PointerEventData ped)
	{

	}

	public void OnPointerDrag(EventSystems.PointerEventData ped)
	{
	}

	public void OnPointerUp(EventSystems.PointerEventData ped)
	{
		PlaySounds.Play ();
		switch(transform.name){

		case("Yes"):
			SaveFilesSecurity.Erase ();
			SaveFilesSecurity.Save (Data.curFileName);
			AudioMusic.turnOff ();
			canvas.GetComponent<LoadingScreenManager2> ().Loadlevel ((int)Data.sceneValue [Data.sceneInFile]);
			break;

		case("No"):
			canvas.GetComponent<LoadingScreenManager2> ().Loadlevel (7);
			break;

		}

	}
}
