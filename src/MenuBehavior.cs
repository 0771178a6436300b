/*
 * Runs a profile-selection menu. Awake fills the shared Data.sceneValue table that maps scene
 * names to numbers. Start loads each of the three save profiles in turn, reads the scene stored in
 * it and turns that into a chapter label. Update writes those labels into three Text fields every
 * frame and quits on the Android back key.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class MenuBehavior : MonoBehaviour {

    public string curScene;

    string sfile1;
    string sfile2;
    string sfile3; 

    public Text Chapter1;
    public Text Chapter2;
    public Text Chapter3;

    string _chapter1;
    string _chapter2;
    string _chapter3;

    public bool enteringName;

    void Awake()
    {
        // The active scene name is stored both on this component and in the shared Data.curScene.
        curScene = Data.curScene = SceneManager.GetActiveScene().name;

        // Clearing first means that running Awake again starts from an empty table instead of
        // adding to entries left from an earlier load.
        Data.sceneValue.Clear();
        Data.sceneValue.Add("splashScreen", 0);
        Data.sceneValue.Add("menu_SelectProfile", 1);
        Data.sceneValue.Add("Level0", 2);
        Data.sceneValue.Add("Level2", 3);
        Data.sceneValue.Add("Level3", 4);
        Data.sceneValue.Add("Level1", 5);
        Data.sceneValue.Add("Level4", 6);
        Data.sceneValue.Add("menu_Main", 7);
        Data.sceneValue.Add("menu_ChangeProfile", 8);
        Data.sceneValue.Add("menu_AreYouSure", 9);
        Data.sceneValue.Add("menu_Options", 10);
        Data.sceneValue.Add("menu_ResetGame", 11);
        Data.sceneValue.Add("ending", 12);
    }

    void Start()
    {
        // A slot whose name is "New Profile" counts as empty, so nothing is loaded and its label
        // stays blank.
        if (Data.file1.Equals("New Profile"))
            _chapter1 = string.Empty;
        else if (!Data.file1.Equals("New Profile"))
        {
            // Load sets Data.sceneInFile for this slot, and the switch reads it. Erase then runs
            // before the next slot's Load, and the same order repeats for slots 2 and 3.
            SaveFilesSecurity.Load(Data.file1);

            switch (Data.sceneInFile)
            {
                // Level names do not match chapter numbers in order; for example, a save in
                // "Level1" shows " @ Chapter 3". Any scene not listed here shows " @ No Data".
                case "Level0": _chapter1 = " @ Chapter 0"; break;
                case "Level2": _chapter1 = " @ Chapter 1"; break;
                case "Level3": _chapter1 = " @ Chapter 2"; break;
                case "Level1": _chapter1 = " @ Chapter 3"; break;
                case "Level4": _chapter1 = " @ Chapter 4"; break;
                case "ending": _chapter1 = " @ Game Over"; break;
                default: _chapter1 = " @ No Data"; break;
            }
            SaveFilesSecurity.Erase();
        }

        // Same steps as slot 1, applied to the second profile.
        if (Data.file2.Equals("New Profile"))
            _chapter2 = string.Empty;
        else if (!Data.file2.Equals("New Profile"))
        {
            SaveFilesSecurity.Load(Data.file2);

            switch (Data.sceneInFile)
            {
                case "Level0": _chapter2 = " @ Chapter 0"; break;
                case "Level2": _chapter2 = " @ Chapter 1"; break;
                case "Level3": _chapter2 = " @ Chapter 2"; break;
                case "Level1": _chapter2 = " @ Chapter 3"; break;
                case "Level4": _chapter2 = " @ Chapter 4"; break;
                case "ending": _chapter2 = " @ Game Over"; break;
                default: _chapter2 = " @ No Data"; break;
            }
            SaveFilesSecurity.Erase();
        }

        // Same steps as slot 1, applied to the third profile.
        if (Data.file3.Equals("New Profile"))
            _chapter3 = string.Empty;
        else if (!Data.file3.Equals("New Profile"))
        {
            SaveFilesSecurity.Load(Data.file3);

            switch (Data.sceneInFile)
            {
                case "Level0": _chapter3 = " @ Chapter 0"; break;
                case "Level2": _chapter3 = " @ Chapter 1"; break;
                case "Level3": _chapter3 = " @ Chapter 2"; break;
                case "Level1": _chapter3 = " @ Chapter 3"; break;
                case "Level4": _chapter3 = " @ Chapter 4"; break;
                case "ending": _chapter3 = " @ Game Over"; break;
                default: _chapter3 = " @ No Data"; break;
            }
            SaveFilesSecurity.Erase();
        }
    }

    void Update()
    {
        sfile1 = Data.file1;
        sfile2 = Data.file2;
        sfile3 = Data.file3;

        // The profile names are checked every frame, but the labels were built only once in Start.
        // A slot that was "New Profile" at Start and was named later shows an empty label.
        if (Data.file1.Equals("New Profile"))
            Chapter1.GetComponent<Text>().text = string.Empty;
        else if (!Data.file1.Equals("New Profile"))
            Chapter1.GetComponent<Text>().text = _chapter1;

        if (Data.file2.Equals("New Profile"))
            Chapter2.GetComponent<Text>().text = string.Empty;
        else if (!Data.file2.Equals("New Profile"))
            Chapter2.GetComponent<Text>().text = _chapter2;

        if (Data.file3.Equals("New Profile"))
            Chapter3.GetComponent<Text>().text = string.Empty;
        else if (!Data.file3.Equals("New Profile"))
            Chapter3.GetComponent<Text>().text = _chapter3;
        
        // On Android, the back button arrives as KeyCode.Escape, so pressing it quits the
        // application.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }
}
