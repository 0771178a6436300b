/*
 * Runs the delete-profile confirmation: on pointer release it plays a click and branches on this
 * object's name. "Yes" deletes the current save file, renames its profile slot to "New Profile",
 * saves the slot list and loads scene 1, while "No" loads scene 8.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.EventSystems;

public class Btn_AreYouSure : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerDown(PointerEventData ped){

	}

	public void OnPointerDrag(PointerEventData ped){

	}

	public void OnPointerUp(PointerEventData ped){
        PlaySounds.Play();
		switch (transform.name) {

        case ("Yes"):
            SaveFilesSecurity.Delete(Data.curFileName);
            // The else-if chain resets only the first slot whose name matches the current file;
            // when none match, nothing is saved here.
            if (Data.file1.Equals(Data.curFileName)){
                Data.file1 = "New Profile";
                SaveProjects.Save();
            }
            else if (Data.file2.Equals(Data.curFileName)){
                Data.file2 = "New Profile";
                SaveProjects.Save();
            }
            else if (Data.file3.Equals(Data.curFileName)){
                Data.file3 = "New Profile";
                SaveProjects.Save();
            }

            // The check comes after the rename so that deleting the last named profile leaves
            // three "New Profile" slots and triggers SaveProjects.Delete.
            if (Data.file1.Equals("New Profile") && Data.file2.Equals("New Profile") && Data.file3.Equals("New Profile"))
            {
                SaveProjects.Delete();
            }
                SceneManager.LoadScene(1);
            break;

        case ("No"):
			SceneManager.LoadScene (8);
			break;
		}
	}
}
