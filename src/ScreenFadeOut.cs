/*
 * Ends a level. It waits for Data.CameraSystemsAreReady, then stops the drone sound (and the
 * Level0 machine spin) a single time. It also clears the toolbar bag, saves progress and fades an
 * overlay image in. After the fade it stops the music and loads the next scene: the current
 * scene's index plus one, or the "ending" index after Level4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenFadeOut : MonoBehaviour
{
	public GameObject canvas;
	private int nextLevel;

	private Image fadeImg;
	private float transitionTime_FadeIn;
	private float time;
	public GameObject droneSound;
	public GameObject poundingMachineAnimMech;
	int CameraSystemReadyCounter;

	float transitionTime_FadeOut = 1.0f;

	void Start()
	{
		if(!Data.curScene.Equals("Level4")){
			nextLevel = (int)Data.sceneValue[Data.curScene] + 1;
		}else if(Data.curScene.Equals("Level4")){
			nextLevel = (int)Data.sceneValue["ending"];
		}
		fadeImg = transform.GetComponent<Image>();
		// Start forces the overlay fully opaque; FadingIn later restarts its alpha from 0.
		fadeImg.color = new Color(fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, 1.0f);
	}
	void Update(){
		checkIf_CameraSystem_IsReady ();
	}
	void checkIf_CameraSystem_IsReady(){
		// The first ready frame moves the counter from 0 to 1, and the == 0 guard then blocks
		// every later frame, so the save and the fade run only once.
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) {
			CameraSystemReadyCounter++;
			if (CameraSystemReadyCounter == 1) {
                
                droneSound.GetComponent<DroneSoundBehavior>().stopDroneSound();
				if(Data.curScene.Equals("Level0")){
					poundingMachineAnimMech.GetComponent<Animation> ().Stop ("animMech_Spin");
				}
            
                if(Data.toolBarBag!=null){
                    Data.toolBarBag.Clear();
                }
                
                // An empty curFileName selects the parameterless Save overload; otherwise progress
                // is saved to the named file.
                if(Data.curFileName.Equals(string.Empty)){
					
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
              
				FadeInImage (1.0f);
			} else if (CameraSystemReadyCounter > 10) {
				CameraSystemReadyCounter = 2;
			}
		}
	}

	public void FadeInImage(float transitionTime_FadeIn){
		this.transitionTime_FadeIn = transitionTime_FadeIn;
		StartCoroutine (FadingIn());
	}

	//Image Fade In
	IEnumerator FadingIn(){
		time = 0.0f;
		yield return null;
		while(time <= 1.0f){
			fadeImg.color = new Color(fadeImg.color.r, fadeImg.color.g, fadeImg.color.b, time);
			// Alpha rises by deltaTime / transitionTime_FadeOut (1.0) per frame, about 0.0167 at
			// 60 fps, so the loop exits after roughly one second, once alpha passes 1.
			time += Time.deltaTime*(1.0f/transitionTime_FadeOut);
			yield return null;
		}
        AudioMusic.turnOff();
        SideMusicBehavior.StopSideMusic();
		canvas.GetComponent<LoadingScreenManager2> ().Loadlevel (nextLevel);
	}

	IEnumerator waitSecondToDisable(float second){
		yield return new WaitForSeconds(second);
		fadeImg.gameObject.SetActive (false);
	}
}
