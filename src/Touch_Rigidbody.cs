/*
 * Sets hasBeenTouched when a mouse press, raycast from the chosen camera system's camera, hits an
 * object on the "Interactive" layer. Presses only count while the camera system allows input. For
 * SmoothOrbitCam systems, that also means not transiting and in the secondLayer state. The objView
 * system uses SmoothOrbitCam_ObjView and checks fewer conditions. With repeatTouch set, the flag
 * clears after 0.5 s. In that mode, hits on "cubeHorse" or "keyA2" during their puzzle states hide
 * the object, unlink it from Level4's frames and put it in the bag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

using System;

[RequireComponent(typeof(Rigidbody))]
public class Touch_Rigidbody : MonoBehaviour
{
    /// <summary>
    /// When repeatTouch is false, nothing here clears hasBeenTouched once it is set.
    /// </summary>
    public bool repeatTouch;
    public bool hasBeenTouched;
    // Set this to your liking.
    public float force = 600;
    public float damping = 6;

    public string whichCameraSystem;
    public GameObject cameraSystem;

    private Camera cam;
    /// <summary>
    /// The last raycast result is kept in a field and overwritten on each press.
    /// </summary>
    private RaycastHit hit;


    public LevelProject4 levelProject4;

    /// <summary>
    /// This holds the five frame images from LevelProject4, and the loops below cast each item to
    /// Image.
    /// </summary>
    public ArrayList frameXAs = new ArrayList();

    // Use this for initialization
    void Start()
    {


        // The lookup happens only when more than one camera system is registered; otherwise cam
        // stays unassigned.
        if (Data.CameraSystems.Count >1)
        {
            cameraSystem = (GameObject)Data.CameraSystems[whichCameraSystem];

            cam = cameraSystem.GetComponentInChildren<Camera>();
        }


        
        // The frames are collected only in "Level4"; elsewhere the list stays empty and the frame
        // loops do nothing.
        if(Data.curScene.Equals("Level4"))
        {
            levelProject4 = GameObject.FindObjectOfType<LevelProject4>();
            frameXAs.Add(levelProject4.frame1A);
            frameXAs.Add(levelProject4.frame2A);
            frameXAs.Add(levelProject4.frame3A);
            frameXAs.Add(levelProject4.frame4A);
            frameXAs.Add(levelProject4.frame5A);
        }

        

    }


    /// <summary>
    /// Only the press is handled; release and drag do nothing.
    /// </summary>
    void OnMouseDown()
    {
       

        HandleInputBegin(Input.mousePosition);
        

    }

    void OnMouseUp()
    {
        
    }


  

    void OnMouseDrag()
    {
        
    }

    public void HandleInputBegin(Vector3 screenPosition)
    {
        // The objView camera system takes the else branch, because it carries
        // SmoothOrbitCam_ObjView instead of SmoothOrbitCam.
        if(cameraSystem != null && !cameraSystem.name.Equals("CameraSystem-objView"))
        { 
        
            // Make sure the user pressed the mouse down over the draggable object.
            if (cameraSystem != null && !cameraSystem.GetComponent<SmoothOrbitCam>().uiBlocking && !cameraSystem.GetComponent<SmoothOrbitCam>().transiting 
                && cameraSystem.GetComponent<SmoothOrbitCam>().activate && !Data.draggingUI && !Data.isFading && cameraSystem.GetComponent<SmoothOrbitCam>().cameraSystemState==Data.CameraSystemState.secondLayer)
            {
                Ray ray = cam.ScreenPointToRay(screenPosition);
                
                if (Physics.Raycast(ray, out hit)  )
                    {
                    
                    // A hit on any other layer leaves hasBeenTouched unchanged.
                    if(repeatTouch==false)
                    {   if (hit.transform.gameObject.layer==LayerMask.NameToLayer("Interactive"))
                        {


                            hasBeenTouched = true;


                            
                            }
                        }
                   

                    else if (repeatTouch == true && hit.transform.gameObject.layer == LayerMask.NameToLayer("Interactive"))
                    {
                         hasBeenTouched = true;

                        // While cubeHorse is taken and the game is unsolved, a hit pillar showing
                        // the horse (named cubeHorse) is hidden and its collider disabled so it
                        // cannot be hit again. Frames still targeting cubeHorse are cleared, and
                        // the name goes into the bag.
                        if(Data.book_CubeHorseTaken && !Data.book_GameSolved && hit.transform.name.Equals("cubeHorse"))
                        {

                            hit.transform.GetComponent<Renderer>().enabled = false;
                            hit.transform.GetComponent<Collider>().enabled = false;


                            foreach (Image image4 in frameXAs)
                            {
                                if(image4.GetComponent<DragUI>().targetWasHit != null && image4.GetComponent<DragUI>().targetWasHit.name.Equals("cubeHorse"))
                                {
                                    image4.GetComponent<DragUI>().targetWasHit = null;
                                }
                            }


                            
                            Data.toolBarBag.Add("cubeHorse");
                           
                        }


                        // The key is only taken while it has been marked taken and not yet found.
                        if(Data.sphere_KeyA2Taken && !Data.sphere_KeyA2Found && hit.transform.name.Equals("keyA2"))
                        {


                            
                            // This is checked before the renderer is disabled below, so the name
                            // is added only while the key is still visible.
                            if(hit.transform.GetComponent<Renderer>().enabled)
                            {
                                Data.toolBarBag.Add("keyA2");
                            }

                            hit.transform.GetComponent<Renderer>().enabled = false;
                            hit.transform.GetComponent<Collider>().enabled = false;



                            // Frames that still target keyA2 are cleared, as for cubeHorse.
                            foreach (Image image5 in frameXAs)
                            {
                                if(image5.GetComponent<DragUI>().targetWasHit != null && image5.GetComponent<DragUI>().targetWasHit.name.Equals("keyA2"))
                                {
                                    image5.GetComponent<DragUI>().targetWasHit = null;
                                }
                            }
                            
                        }




                        // Each repeat hit starts its own reset. With several quick hits, the first
                        // coroutine to finish clears the flag 0.5 s after the earliest of them.
                        StartCoroutine(waitSecondToResetHasBeenTouched(0.5f));
                        
                    }

                }


            }


        }
        else
        {
            // Make sure the user pressed the mouse down over the draggable object.
            if (cameraSystem != null && !cameraSystem.GetComponent<SmoothOrbitCam_ObjView>().uiBlocking && cameraSystem.GetComponent<SmoothOrbitCam_ObjView>().activate && !Data.draggingUI && !Data.isFading)
            {
                // Unlike the other branch, this one checks neither transiting nor the camera
                // system state.
                Ray ray = cam.ScreenPointToRay(screenPosition);
                
                if (Physics.Raycast(ray, out hit))
                {

                    if (repeatTouch == false)
                    {  
                        if (hit.transform.gameObject.layer == LayerMask.NameToLayer("Interactive"))
                        {

                            hasBeenTouched = true;

                           
                        }
                    }


                    else if (repeatTouch == true && hit.transform.gameObject.layer == LayerMask.NameToLayer("Interactive"))
                    {
                        hasBeenTouched = true;


                        // No puzzle objects are handled here; only the flag is set and reset.
                        StartCoroutine(waitSecondToResetHasBeenTouched(0.5f));

                    }

                }


            }
        }
        

        
    }

    
    /// <summary>
    /// This clears the flag after the given delay.
    /// </summary>
    IEnumerator waitSecondToResetHasBeenTouched(float second)
    {

        yield return new WaitForSeconds(second);

        hasBeenTouched = false;

    }

}
