using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
    public Text curFileName;

	// Use this for initialization
	void Start () {
        Data.curScene = SceneManager.GetActiveScene().name;

    }

    // Update is called once per frame
    void Update () {
        curFileName.text = Data.curFileName;

        // Escape is the Android back key; the app quits only from the main menu scene.
        if (Data.curScene.Equals("menu_Main") && Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
	}
}
