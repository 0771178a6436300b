/*
 * On pointer release it plays a click and branches on the object's name. "ChangeProfile" calls
 * SaveFilesSecurity.Erase and loads scene 1, "DeleteProfile" loads scene 9 directly, and "Back"
 * loads scene 7 through the canvas's LoadingScreenManager2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.EventSystems;

public class Btn_ChangeProfile : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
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

		case("ChangeProfile"):
			SaveFilesSecurity.Erase ();
			SceneManager.LoadScene (1);
			break;

		case("DeleteProfile"):
			SceneManager.LoadScene (9);
			break;

		case("Back"):
			canvas.GetComponent<LoadingScreenManager2> ().Loadlevel (7);
			break;

		}

	}
}
