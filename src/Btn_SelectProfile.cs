/*
 * Drives one of three profile-slot labels on a menu canvas. Start shows the slot's saved name. A
 * tap on an empty slot opens the touch keyboard and an input field, and a tap on a named slot
 * loads that profile. Update waits for the keyboard to finish, then does one of three things: it
 * restores the empty label, refuses a name another slot already holds, or stores the upper-cased
 * name in Data, saves, and calls Loadlevel(7) on the parent. All slots share the parent's
 * MenuBehavior.enteringName flag, so taps are ignored while any slot is taking a name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Btn_SelectProfile : MonoBehaviour , IPointerDownHandler, IPointerUpHandler {
	
	/// <summary>
	/// Its GameObject must be named InputField1, InputField2 or InputField3. That name, not the
	/// slot's own name, picks which Data entry Update writes.
	/// </summary>
	public InputField _InputField;
	/// <summary>
	/// Parent transform, set in Start. It must carry MenuBehavior and LoadingScreenManager2, which
	/// Update and OnPointerUp fetch on each use.
	/// </summary>
	private Transform canvas;
	/// <summary>
	/// Empty, but implementing IPointerDownHandler is what lets Unity's event system deliver
	/// OnPointerUp to this object.
	/// </summary>
	public void OnPointerDown(PointerEventData ped) {}
	public void OnPointerDrag(PointerEventData ped) {}
	/// <summary>
	/// Copy of the shared flag taken in each Update, so OnPointerUp reads a value that is at most
	/// one frame old.
	/// </summary>
	bool enteringName;
	/// <summary>
	/// Non-null only between a tap on an empty slot and the frame its input is done.
	/// </summary>
	TouchScreenKeyboard keyboard;
	/// <summary>
	/// Initial text handed to the touch keyboard; it stays empty.
	/// </summary>
	string text = string.Empty;
	
	void Start() {
		
		// The 14-character limit and the Alphanumeric content type admit no spaces, so a typed
		// name can never equal the "New Profile" marker.
		_InputField.characterLimit = 14;
		_InputField.contentType = UnityEngine.UI.InputField.ContentType.Alphanumeric;
		
		canvas = transform.parent;
		// The label keeps its scene text unless the matching Data entry holds a saved name. The
		// GameObject name File1, File2 or File3 picks that entry.
		if(transform.name.Equals("File1") && !Data.file1.Equals("New Profile")) {
			transform.GetComponent<Text>().text = Data.file1;
		}
		if(transform.name.Equals("File2") && !Data.file2.Equals("New Profile")) {
			transform.GetComponent<Text>().text = Data.file2;
		}
		if(transform.name.Equals("File3") && !Data.file3.Equals("New Profile")) {
			transform.GetComponent<Text>().text = Data.file3;
		}
	}

	void Update() {
		// Refreshed every frame, so OnPointerUp sees it when any slot has opened the keyboard.
		enteringName = canvas.GetComponent<MenuBehavior>().enteringName;
		// keyboard is set back to null once it is done, so the block runs once for each name
		// typed and a slot that was cancelled or refused no longer clears the shared flag.
		if(keyboard!=null && keyboard.done) {
			keyboard = null;
			canvas.GetComponent<MenuBehavior>().enteringName = false;
			
			// The name is read from the input field's text, not from keyboard.text.
			if(_InputField.gameObject.activeInHierarchy) {
				// Empty input puts the slot back to "New Profile"; nothing is saved and no scene
				// is loaded.
				if(_InputField.text.Equals(string.Empty)) {
					
				transform.GetComponent<Text>().text = "New Profile";
				
				_InputField.gameObject.SetActive(false);
				transform.GetComponent<Text>().enabled = true;

				} else if(!_InputField.text.Equals(string.Empty)) {
	
					// Upper-casing before the duplicate test makes names match regardless of case.
					// For example, typing "bob" in InputField1 while Data.file2 holds "BOB" is
					// refused.
					_InputField.text = _InputField.text.ToUpper();
					
					switch(_InputField.name) {
					case "InputField1" :
						// A name is accepted only if neither of the other two slots holds it. A
						// refused name restores the empty label with no save or load.
						if(!_InputField.text.Equals(Data.file2) && !_InputField.text.Equals(Data.file3)) {
							transform.GetComponent<Text>().text = _InputField.text;
							
							_InputField.gameObject.SetActive(false);
							transform.GetComponent<Text>().enabled = true;
							
							// This inner switch repeats the outer name test, so only the case for
							// this field runs, writing the matching Data.fileN.
							switch(_InputField.name) {
							case "InputField1" :
								Data.curFileName = Data.file1 = _InputField.text;
								break;
							case "InputField2" :
								Data.curFileName = Data.file2 = _InputField.text;
								break;
							case "InputField3" :
								Data.curFileName = Data.file3 = _InputField.text;
								break;
							}
														
							// Data is filled in before the two save calls and the scene load, so
							// they run with the new profile's name and starting scene "Level0".
							Data.sceneInFile = "Level0";
							Data.curFileName = _InputField.text;
							SaveProjects.Save();
							SaveFilesSecurity.Save(_InputField.text);
							
							canvas.GetComponent<LoadingScreenManager2>().Loadlevel(7);
						} else {
							transform.GetComponent<Text>().text = "New Profile";
							
							_InputField.gameObject.SetActive(false);
							transform.GetComponent<Text>().enabled = true;
						}
						break;
					case "InputField2" :
						// Same flow as InputField1, checked against slots 1 and 3.
						if(!_InputField.text.Equals(Data.file1) && !_InputField.text.Equals(Data.file3)) {
							transform.GetComponent<Text>().text = _InputField.text;
							
							_InputField.gameObject.SetActive(false);
							transform.GetComponent<Text>().enabled = true;
							
							switch(_InputField.name) {
							case "InputField1" :
								Data.curFileName = Data.file1 = _InputField.text;
								break;
							case "InputField2" :
								Data.curFileName = Data.file2 = _InputField.text;
								break;
							case "InputField3" :
								Data.curFileName = Data.file3 = _InputField.text;
								break;
							}
														
							Data.sceneInFile = "Level0";
							Data.curFileName = _InputField.text;
							SaveProjects.Save();
							SaveFilesSecurity.Save(_InputField.text);
							
							canvas.GetComponent<LoadingScreenManager2>().Loadlevel(7);
						} else {
							transform.GetComponent<Text>().text = "New Profile";
							
							_InputField.gameObject.SetActive(false);
							transform.GetComponent<Text>().enabled = true;
						}
						break;
					
					case "InputField3" :
						// Same flow as InputField1, checked against slots 1 and 2.
						if(!_InputField.text.Equals(Data.file1) && !_InputField.text.Equals(Data.file2)) {
							transform.GetComponent<Text>().text = _InputField.text;
							
							_InputField.gameObject.SetActive(false);
							transform.GetComponent<Text>().enabled = true;
							
							switch(_InputField.name) {
							case "InputField1" :
								Data.curFileName = Data.file1 = _InputField.text;
								break;
							case "InputField2" :
								Data.curFileName = Data.file2 = _InputField.text;
								break;
							case "InputField3" :
								Data.curFileName = Data.file3 = _InputField.text;
								break;
							}
														
							Data.sceneInFile = "Level0";
							Data.curFileName = _InputField.text;
							SaveProjects.Save();
							SaveFilesSecurity.Save(_InputField.text);
							
							canvas.GetComponent<LoadingScreenManager2>().Loadlevel(7);
						} else {
							transform.GetComponent<Text>().text = "New Profile";
							
							_InputField.gameObject.SetActive(false);
							transform.GetComponent<Text>().enabled = true;
						}
						break;
					}
				}
			}
		}
	}
	
	public void OnPointerUp(PointerEventData ped) {
		// The sound plays on every release, even when the tap is then ignored.
		PlaySounds.Play();
		switch(transform.name) {
		case "File1" :
			// A label reading "New Profile" marks an empty slot. Both branches are skipped while
			// any slot is entering a name.
			if(transform.GetComponent<Text>().text.Equals("New Profile") && !enteringName) {
					
					canvas.GetComponent<MenuBehavior>().enteringName = true;
					
					// The label is hidden and the input field shown in its place until Update
					// finishes the entry.
					transform.GetComponent<Text>().enabled = false;
					keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default);
					_InputField.gameObject.SetActive(true);
					_InputField.Select();
					
			} else if(!transform.GetComponent<Text>().text.Equals("New Profile") && !enteringName) {
				
				// Loads the save named by the label text and enters scene 7; the Data slot entries
				// are not changed here.
				SaveFilesSecurity.Load(transform.GetComponent<Text>().text);
				canvas.GetComponent<LoadingScreenManager2>().Loadlevel(7);
			}
			break;
		case "File2" :
			
			// Same flow as File1.
			if(transform.GetComponent<Text>().text.Equals("New Profile") && !enteringName) {
					
					canvas.GetComponent<MenuBehavior>().enteringName = true;
					
					transform.GetComponent<Text>().enabled = false;
					keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default);
					_InputField.gameObject.SetActive(true);
					_InputField.Select();
					
			} else if(!transform.GetComponent<Text>().text.Equals("New Profile") && !enteringName) {
				
				SaveFilesSecurity.Load(transform.GetComponent<Text>().text);
				canvas.GetComponent<LoadingScreenManager2>().Loadlevel(7);
			}
			break;
		case "File3" :
			
			// Same flow as File1.
			if(transform.GetComponent<Text>().text.Equals("New Profile") && !enteringName) {
					
					canvas.GetComponent<MenuBehavior>().enteringName = true;
					
					transform.GetComponent<Text>().enabled = false;
					keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default);
					_InputField.gameObject.SetActive(true);
					_InputField.Select();
					
			} else if(!transform.GetComponent<Text>().text.Equals("New Profile") && !enteringName) {
				
				SaveFilesSecurity.Load(transform.GetComponent<Text>().text);
				canvas.GetComponent<LoadingScreenManager2>().Loadlevel(7);
			}
			break;
		}
	}
}
