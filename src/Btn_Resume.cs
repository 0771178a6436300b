/*
 * Unpauses on pointer release: it hides the gamePaused image, clears Data.gamePaused and sets
 * Time.timeScale back to 1 so that scaled-time updates and WaitForSeconds delays run again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Btn_Resume : MonoBehaviour, IPointerDownHandler,IPointerUpHandler {

	// Use this for initialization
	public Image gamePaused;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerDown(PointerEventData ped) {
	}
	public void OnPointerDrag(PointerEventData ped) {
	}
    
    public void OnPointerUp(PointerEventData ped) {
		gamePaused.gameObject.SetActive (false);
		Data.gamePaused = false;
		Time.timeScale = 1f;
    }
}
