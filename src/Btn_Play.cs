/*
 * On pointer release it prints a console message and loads scene 1 directly, with no click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Btn_Play : MonoBehaviour, IPointerDownHandler,IPointerUpHandler{

	public void OnPointerDown(PointerEventData ped) {
	}
	public void OnPointerUp(PointerEventData ped) {
		print ("aa");
		SceneManager.LoadScene (1);
	}
}
