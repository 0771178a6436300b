/*
 * Drives the main menu buttons, each identified by its GameObject name. Start adapts the menu to
 * Data.ModernKidsRoomAnimationFinished: before the flag is set the ContinueGame button is hidden,
 * and after it the NewGame label reads "Reset Game". On release, the label text, not the flag,
 * chooses between the reset confirmation and a fresh start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class Btn_MainMenu : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public GameObject canvas;


	void Start()
	{
		
		if (!Data.ModernKidsRoomAnimationFinished && transform.name.Equals ("ContinueGame")) {
			this.gameObject.SetActive (false);
		}

		if(Data.ModernKidsRoomAnimationFinished && transform.name.Equals ("NewGame")){
			this.gameObject.GetComponent<Text> ().text = "Reset Game";
		}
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
            

        switch (transform.name)
		{

		case ("ContinueGame"):
			AudioMusic.turnOff ();
			// The target index is looked up in Data.sceneValue under the scene name stored in the
			// save, then cast to int.
			canvas.GetComponent<LoadingScreenManager2> ().Loadlevel ((int)Data.sceneValue [Data.sceneInFile]);
			break;

		case ("NewGame"):
                // "Reset Game" opens confirmation scene 11 without touching the save, while "New
                // Game" erases, re-saves under the current file name and loads that file's scene.
                if (this.gameObject.GetComponent<Text>().text.Equals("Reset Game"))
                {
                    SceneManager.LoadScene(11);
                }
                else if (this.gameObject.GetComponent<Text>().text.Equals("New Game"))
                {
                    SaveFilesSecurity.Erase();
                    SaveFilesSecurity.Save(Data.curFileName);
                    AudioMusic.turnOff();
                    canvas.GetComponent<LoadingScreenManager2>().Loadlevel((int)Data.sceneValue[Data.sceneInFile]);
                }
                break;

		case ("Profile"):
			SceneManager.LoadScene (8);
			break;

		case ("Options"):
			SceneManager.LoadScene (10);
			break;

		}
        
    }
}
