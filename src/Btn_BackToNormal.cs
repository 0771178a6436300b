/*
 * Closes an object close-up. On release it plays a sound and waits 0.1 seconds before running
 * backToNormal. That method resets and deactivates the object-view orbit camera, re-enables the
 * camera that was in use before, disables the examined dynamic object and hides this button. Start
 * hides the button at once, so it stays hidden until setImageActive(true) is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using EventSystems = UnityEngine.EventSystems;

public class Btn_BackToNormal : MonoBehaviour, EventSystems.IPointerDownHandler,EventSystems.IPointerUpHandler{

	public Transform target;

	public DragUI dragUI;
	[HideInInspector] public AudioSource _audio;

	GameObject tempCamSys;

	void Start () {
		_audio = GetComponent<AudioSource>(); 
		setImageActive (false);
		tempCamSys = (GameObject)Data.CameraSystems["CameraSystem-objView"];
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerDown(EventSystems.PointerEventData ped) {
	}
	public void OnPointerDrag(EventSystems.PointerEventData ped) {
	}
	public void OnPointerUp(EventSystems.PointerEventData ped) {
		
		_audio.volume = 0.5f;
		_audio.PlayOneShot (Sfx.getSound("dragUIBackNormal"));
        // WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the restore waits until
        // time resumes.
        StartCoroutine(waitSecondToBackNormal(.1f));
        

    }
	
	public void setImageActive(bool TorF){
		transform.gameObject.SetActive (TorF);
	}

    IEnumerator waitSecondToBackNormal(float second)
    {
        yield return new WaitForSeconds(second);
        backToNormal();
    }

    public void backToNormal()
    {
        // The camera is reset, then its camera and light are switched off, then it is deactivated.
        // The arrow buttons check that deactivation through isActivate before they accept presses.
        tempCamSys.GetComponent<SmoothOrbitCam_ObjView>().setDefaultView();
        tempCamSys.GetComponent<SmoothOrbitCam_ObjView>().setCameraAndLightEnable(false);
        tempCamSys.GetComponent<SmoothOrbitCam_ObjView>().setActivation(false);

        // There are three restore paths: the small-room orbit camera when it is the active system;
        // otherwise the current orbit camera when the swiper is attached to it; otherwise the
        // swiper camera, whose rotation component type depends on the level name.
        if (Data.activateCamSys.transform.name.Equals("CameraSystem-smallRoom"))
        {
            Data.activateCamSys.GetComponent<SmoothOrbitCam>().setCamera_AudioEnable(true);
            Data.activateCamSys.GetComponent<SmoothOrbitCam>().setActivate(true);
        }
        else if (Data.attachingSwiperCameraToOrbitCam)
        {
            Data.currentCamSys.GetComponent<SmoothOrbitCam>().setActivate(true);
            Data.currentCamSys.GetComponent<SmoothOrbitCam>().setCamera_AudioEnable(true);
        }
        else
        {
            if (Data.curScene.Equals("Level0"))
            {
                Data.swiperCamera.GetComponent<NewSwiperRotation5>().setCameraAudioEnable(true);

            }
            else if (Data.curScene.Equals("Level2"))
            {
                Data.swiperCamera.GetComponent<NewSwiperRotation2>().setCameraAudioEnable(true);

            }
            else if (Data.curScene.Equals("Level3"))
            {
                Data.swiperCamera.GetComponent<NewSwiperRotation3>().setCameraAudioEnable(true);
            }
            else if (Data.curScene.Equals("Level1"))
            {
                Data.swiperCamera.GetComponent<NewSwiperRotation>().setCameraAudioEnable(true);
            }
            else if (Data.curScene.Equals("Level4"))
            {
                Data.swiperCamera.GetComponent<NewSwiperRotation4>().setCameraAudioEnable(true);
            }

            // For a scene outside Level0 to Level4, no audio component is re-enabled, but the
            // swiper object is still activated.
            Data.swiperCamera.SetActive(true);
        }

        // Both key objects are disabled together whichever one was examined; any other target is
        // disabled by its own name.
        if (target.transform.name.Equals("sunnyKey") || target.transform.name.Equals("sunnyKey2"))
        {
            Data.ExDynamicObjects.GetComponent<ExDynamicObjManager>().setExDynamicObjectEnable("sunnyKey", false);
            Data.ExDynamicObjects.GetComponent<ExDynamicObjManager>().setExDynamicObjectEnable("sunnyKey2", false);
        }
        else
        {
            Data.ExDynamicObjects.GetComponent<ExDynamicObjManager>().setExDynamicObjectEnable(target.transform.name, false);
        }
        
        // target must be assigned again before the next backToNormal call, because the name check
        // above reads it.
        target = null;
        setImageActive(false);
    }
}
