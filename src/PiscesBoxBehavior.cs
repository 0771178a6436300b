/*
 * Runs a multi-stage puzzle box. Awake finds child transforms by name and hides the pieces that
 * appear later. Start restores saved progress instantly through the set* methods. While the orbit
 * camera reports active and the camera systems are ready, Update runs each stage as a pair: a
 * detact_* method watches a component, sets the matching static Data flag, plays a sound and
 * saves; an action_* method then applies the visible result once, sometimes through camera moves
 * and chained coroutines. Most stages wait on an earlier stage's flag, and two wait on flags owned
 * by other objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PiscesBoxBehavior : MonoBehaviour{
  
  /// <summary>
  /// Copy of smoothOrbitCam.isActivate(), refreshed at the top of every Update; the coroutines read
  /// it only once, before their wait.
  /// </summary>
  private bool activate;
  
  /// <summary>
  /// Must be assigned in the Inspector: Update reads it every frame before any other check.
  /// </summary>
  public SmoothOrbitCam smoothOrbitCam;
  
  /// <summary>
  /// The enabled state of each closer point's collider is read in
  /// check_CloserPoint_ColliderEnableOrNot to switch the colliders of the parts it covers the
  /// opposite way; closerPoint1 is also a camera target.
  /// </summary>
  public GameObject closerPoint1;
  public GameObject closerPoint2;
  public GameObject closerPoint3;
  public GameObject closerPoint4;
  public GameObject closerPoint5;
  public GameObject closerPoint6;

  /// <summary>
  /// Camera targets passed to smoothOrbitCam.moveToCloserPoint during the top roller, both sliders,
  /// coin and key stages.
  /// </summary>
  public GameObject topRollerSolved_OtherView;
  public GameObject bothSlidersSolved_OtherView;
  public GameObject coinFound_OtherView;

  
  /// <summary>
  /// Its collider follows closerPoint2's or closerPoint3's collider, depending on which closer
  /// point was last clicked; the whole object is deactivated once key1 is taken.
  /// </summary>
  private Transform separateCollider;
  
  /// <summary>
  /// Awake fills these references by matching exact child names, so a renamed child leaves its
  /// field null and the first use of it throws.
  /// </summary>
  private Transform topCover;
  private Transform sliderLeft;
  /// <summary>
  /// Hidden at Awake; once the first left slider is taken it receives that slider's name
  /// "sliderLeft" and becomes the one the player handles.
  /// </summary>
  private Transform sliderLeft2;
  private Transform sliderRight;
  private Transform holder_Left;
  private Transform holder_Right;
  private Transform innerRoller;
  private Transform outerRoller;

  private Transform key1;
  /// <summary>
  /// Hidden at Awake; once key1 is taken it receives the name "key1", and when found it is
  /// reparented under keySpinner.
  /// </summary>
  private Transform key12;
  
  private Transform sideCover;
  private Transform frontDoor;
  private Transform coin;
  private Transform coverUpper;
  private Transform coverBottom;
  private Transform keySpinner;
  private Transform slider2_Left;
  private Transform slider2_Right;
  private Transform hidingScroll;

  /// <summary>
  /// Both are found under hidingScroll, not directly under this object.
  /// </summary>
  private Transform scroll2;
  
  private Transform separateCollider2;


  /// <summary>
  /// Each counter is a one-shot latch: a block runs only while its counter is 0 and raises it to 1,
  /// so the block's body runs at most once unless something sets the counter back to 0. Counter1
  /// fields serve the detact_* methods and Counter2 fields serve the action_* methods.
  /// </summary>
  private int CameraSystemReadyCounter;
  private int LeftSliderTakenCounter1;
  private int LeftSliderTakenCounter2;
  private int TopRollerSolvedCounter1;
  private int TopRollerSolvedCounter2;
  private int LeftSliderFoundCounter1;
  private int LeftSliderFoundCounter2;
  private int RightSliderFoundCounter1;
  private int RightSliderFoundCounter2;
  private int LeftSliderSolvedCounter1;
  private int LeftSliderSolvedCounter2;
  private int RightSliderSolvedCounter1;
  private int RightSliderSolvedCounter2;
  private int BothSlidersSolvedCounter1;
  private int BothSlidersSolvedCounter2;
  private int Key1TakenCounter1;
  private int Key1TakenCounter2;
  private int CoinFoundCounter1;
  private int CoinFoundCounter2;

  private int Key1FoundCounter1;
  private int Key1FoundCounter2;
  private int Key1SolvedCounter1;
  private int Key1SolvedCounter2;
  private int HandlersSolvedCounter1;
  private int HandlersSolvedCounter2;
  private int ScrollTakenCounter1;
  private int ScrollTakenCounter2;
  
  
  /// <summary>
  /// Set by the set* methods when Start restores saved progress. Update skips a stage's action_*
  /// when its flag is true, so a restored stage never replays its camera moves and sounds.
  /// </summary>
  private bool _setLeftSilderTaken;
  private bool _setTopRollerSolved;
  private bool _setLeftSliderFound;
  private bool _setRightSliderFound;
  private bool _setLeftSliderSolved;
  private bool _setRightSliderSolved;
  private bool _setKey1Taken;
  private bool _setCoinFound;

  private bool _setKey1Found;
  private bool _setKey1Solved;
  private bool _setHandlersSolved;
  private bool _setScrollTaken;
  private bool _setBothSlidersSolved;

  
  /// <summary>
  /// Fetched in Awake from this object; public only so other code can reach it, and hidden from the
  /// Inspector.
  /// </summary>
  [HideInInspector]
  public AudioSource _audio;


  /// <summary>
  /// Latch that plays the grinding sound once per press on sideCover; it is reset on the first
  /// frame the press ends.
  /// </summary>
  private int LeftSliderSoundCounter;

  /// <summary>
  /// Two latches that re-arm each other. When no closer point is selected, both rollers are told to
  /// stop dragging once and clickedNotNull is cleared. Selecting CloserPoint1 clears clickedNull so
  /// that the next deselection triggers the stop again.
  /// </summary>
  private int clickedNull;
  private int clickedNotNull;


  void Awake(){

    // Every PlayOneShot in this class uses this AudioSource, so the object needs one.
    _audio = GetComponent<AudioSource>();

    // Iterates direct children only; the deeper pieces are reached by the nested loops under
    // topCover and hidingScroll.
    foreach(Transform child in transform){
      switch(child.name){
        case "separateCollider":
          separateCollider = child;
          break;

        case "topCover":
          topCover = child;
          // Declared in this case but assigned and read in later cases too, since all sections of
          // a C# switch share one declaration space; each use assigns it first.
          bool enableOrDisabled;
          foreach(Transform childOfTopCover in topCover){
            switch(childOfTopCover.name){
              case "sliderLeft":
                sliderLeft = childOfTopCover;
                break;
              case "sliderLeft2":
                sliderLeft2 = childOfTopCover;
                // Both renderer and collider are turned off, so the piece is invisible and cannot
                // be clicked until setLeftSliderFound or action_LeftSliderFound shows it.
                Collider sliderLeft2Collider = sliderLeft2.GetComponent<Collider>();
                enableOrDisabled = false;

                sliderLeft2.GetComponent<Renderer>().enabled = enableOrDisabled;
                sliderLeft2Collider.enabled = enableOrDisabled;
                break;
              case "sliderRight":
                sliderRight = childOfTopCover;
                Collider sliderRightCollider = sliderRight.GetComponent<Collider>();
                enableOrDisabled = false;

                sliderRight.GetComponent<Renderer>().enabled = enableOrDisabled;
                sliderRightCollider.enabled = enableOrDisabled;
                break;
              case "holder_Left":
                holder_Left = childOfTopCover;
                break;
              case "holder_Right":
                holder_Right = childOfTopCover;
                break;
              case "innerRoller":
                innerRoller = childOfTopCover;
                break;
              case "outerRoller":
                outerRoller = childOfTopCover;
                break;

              // sideCover is a child of topCover, so it is only found when topCover carries that
              // exact name.
              case "sideCover":
                sideCover = childOfTopCover;
                break;
            }
          }
          break;

        case "key1":
          key1 = child;
          break;
        case "key12":
          key12 = child;
          // Hidden and unclickable until the key is found; its collider is later driven by
          // closerPoint5.
          Collider keyCollider = key12.GetComponent<Collider>();
          enableOrDisabled = false;
          key12.GetComponent<Renderer>().enabled = enableOrDisabled;
          keyCollider.enabled = enableOrDisabled;
          break;

        case "frontDoor":
          frontDoor = child;
          break;
        case "coin":
          coin = child;
          // Only the renderer is hidden; the coin's collider stays under the control of
          // closerPoint4 so it can still register a hit while invisible.
          coin.GetComponent<Renderer>().enabled = false;
          break;
        case "coverBottom":
          coverBottom = child;
          break;
        case "coverUpper":
          coverUpper = child;
          break;
        case "keySpinner":
          keySpinner = child;
          break;

        case "hidingScroll":
          hidingScroll = child;
          // scroll2 and separateCollider2 are both looked up among hidingScroll's children.
          foreach(Transform childOfHidingScroll in hidingScroll){
            switch(childOfHidingScroll.name){
              case "scroll2":
                scroll2 = childOfHidingScroll;
                break;
              case "separateCollider2":
                separateCollider2 = childOfHidingScroll;
                break;
            }
          }
          break;
        case "slider2_Left":
          slider2_Left = child;
          break;
        case "slider2_Right":
          slider2_Right = child;
          break;
      }

    }
  }

  void Start(){

    // Each key is the name the object carries once its stage is reached: sliderLeft2 is renamed
    // "sliderLeft" and key12 is renamed "key1".
    Data.removeableObjects.Add("sliderLeft", sliderLeft2);
    Data.removeableObjects.Add("key1", key12);
    Data.removeableObjects.Add("scroll2", scroll2);

    // The calls run in stage order and later ones override earlier ones. With every flag set,
    // setBothSlidersSolved plays frontDoor_Open and setKey1Taken then plays frontDoor_Close.
    // Likewise setKey1Found shows key12 and setKey1Solved hides it again, and setScrollTaken
    // closes coverBottom after setKey1Solved opened it.
    setLeftSilderTaken    (Data.piscesBox_LeftSliderTaken);
    setTopRollerSolved    (Data.piscesBox_TopRollerSolved);
    setLeftSliderFound    (Data.piscesBox_LeftSliderFound);
    setRightSliderFound   (Data.piscesBox_RightSliderFound);
    setLeftSliderSolved   (Data.piscesBox_LeftSliderSolved);
    setRightSliderSolved  (Data.piscesBox_RightSliderSolved);
    setBothSlidersSolved  (Data.piscesBox_BothSlidersSolved);
    setKey1Taken          (Data.piscesBox_Key1Taken);
    setCoinFound          (Data.piscesBox_CoinFound);

    setKey1Found          (Data.piscesBox_Key1Found);
    setKey1Solved         (Data.piscesBox_Key1Solved);
    setHandlersSolved     (Data.piscesBox_HandlersSolved);
    setScrollTaken        (Data.piscesBox_ScrollTaken);
  }

  void Update(){
    // Read every frame, even when inactive, so the coroutines see the current value.
    activate = smoothOrbitCam.isActivate();

    // Called before the activate check, so the rollers are scrambled as soon as the camera systems
    // report ready.
    checkIf_Behavior_IsReady();

    if(activate){
      // Nothing below runs until the camera systems are ready and preventFirstGo is set on the
      // orbit camera.
      if(Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo){

        // Called every frame so that click targets stay in step with the closer points' colliders.
        check_CloserPoint_ColliderEnableOrNot();
        
        
        //  @ LeftSliderTaken
        if(!Data.piscesBox_LeftSliderTaken){
          // Every stage follows this pattern: while its flag is false, detection runs; once the
          // flag is true, the action runs on a later frame unless Start already restored that
          // stage.
          detact_LeftSliderTakenOrNot();
        }else{
          if(Data.piscesBox_LeftSliderTaken && !_setLeftSilderTaken){
            action_LeftSliderTaken();
          }
        }

        //  @ TopRollerSolved
        if(!Data.piscesBox_TopRollerSolved){
          detact_TopRollerSolvedOrNot();
        }else{
          if(Data.piscesBox_TopRollerSolved && !_setTopRollerSolved){
            action_TopRollerSolved();
          }
        }

        //  @ LeftSliderFound
        if(!Data.piscesBox_LeftSliderFound && Data.piscesBox_LeftSliderTaken){
          // Stages further down the chain also require the earlier stage's flag, so for example a
          // hit on sliderLeft2 is ignored until the first left slider has been taken.
          detact_LeftSliderFoundOrNot();
        }else{
          if(Data.piscesBox_LeftSliderFound && Data.piscesBox_LeftSliderTaken && !_setLeftSliderFound){
            action_LeftSliderFound();
          }
        }
        
        //  @ RightSliderFound
        if(!Data.piscesBox_RightSliderFound && Data.roundTable_SliderRightTaken){
          // Gated on a flag owned by the round table, not on any stage of this box.
          detact_RightSliderFoundOrNot();
        }else{
          if(Data.piscesBox_RightSliderFound && Data.roundTable_SliderRightTaken && !_setRightSliderFound){
            action_RightSliderFound();
          }
        }
        

        //  @ LeftSliderSolved
        if(!Data.piscesBox_LeftSliderSolved && Data.piscesBox_LeftSliderFound){
          detact_LeftSliderSolvedOrNot();
        }else{
          if(Data.piscesBox_LeftSliderSolved && Data.piscesBox_LeftSliderFound && !_setLeftSliderSolved){
            action_LeftSliderSolved();
          }
        }

        //  @ RightSliderSolved
        if(!Data.piscesBox_RightSliderSolved && Data.piscesBox_RightSliderFound){
          detact_RightSliderSolvedOrNot();
        }else{
          if(Data.piscesBox_RightSliderSolved && Data.piscesBox_RightSliderFound && !_setRightSliderSolved){
            action_RightSliderSolved();
          }
        }

        
        //  @ BothSliders Solved
        if(!Data.piscesBox_BothSlidersSolved && Data.piscesBox_LeftSliderSolved && Data.piscesBox_RightSliderSolved){
          detact_BothSlidersSolvedOrNot();
        }else{
          if(Data.piscesBox_BothSlidersSolved && Data.piscesBox_LeftSliderSolved && Data.piscesBox_RightSliderSolved && !_setBothSlidersSolved){
            action_BothSlidersSolved();
          }
        }

        //  @ Key1Taken
        if(!Data.piscesBox_Key1Taken && Data.piscesBox_BothSlidersSolved){
          detact_Key1TakenOrNot();
        }else{
          if(Data.piscesBox_Key1Taken && Data.piscesBox_BothSlidersSolved && !_setKey1Taken){
            action_Key1Taken();
          }
        }

        //  @ Coin Found
        if(!Data.piscesBox_CoinFound && Data.pillar_Key1Taken){
          // Like the right slider, this stage waits on another object's flag, here the pillar's
          // Key1Taken.
          detact_CoinFoundOrNot();
        }else{
          if(Data.piscesBox_CoinFound && Data.pillar_Key1Taken && !_setCoinFound){
            action_CoinFound();
          }
        }

        //  @ Key1Found
        if(!Data.piscesBox_Key1Found && Data.piscesBox_CoinFound){
          detact_Key1FoundOrNot();
        }else{
          if(Data.piscesBox_Key1Found && Data.piscesBox_CoinFound && !_setKey1Found){
            action_Key1Found();
          }
        }

        //  @ Key1Solved
        if(!Data.piscesBox_Key1Solved && Data.piscesBox_Key1Found){
          detact_Key1SolvedOrNot();
        }else{
          if(Data.piscesBox_Key1Solved && Data.piscesBox_Key1Found && !_setKey1Solved){
            action_Key1Solved();
          }
        }

        //  @ HandlersSolved
        if(!Data.piscesBox_HandlersSolved && Data.piscesBox_Key1Solved){
          detact_HandlersSolvedOrNot();
        }else{
          if(Data.piscesBox_HandlersSolved && Data.piscesBox_Key1Solved && !_setHandlersSolved){
            action_HandlersSolved();
          }
        }

        //  @ SrollTaken
        if(!Data.piscesBox_ScrollTaken && Data.piscesBox_HandlersSolved){
          detact_ScrollTakenOrNot();
        }else{
          if(Data.piscesBox_ScrollTaken && Data.piscesBox_HandlersSolved && !_setScrollTaken){
            action_ScrollTaken();
          }
        }








        // Fires once each time the selected closer point becomes null. For example, clicking
        // CloserPoint1 sets clickedNotNull to 1 and clickedNull to 0; deselecting then raises
        // clickedNull to 1 and stops both roller drags.
        if(smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0){
        
          clickedNull++;
          if(clickedNull == 1){
            innerRoller.GetComponent<DragRigidbody>().stopDragging();
            outerRoller.GetComponent<DragRigidbody>().stopDragging();

            clickedNotNull = 0;
          }else if(clickedNull > 10) clickedNull = 2;
        }
        else if(smoothOrbitCam.clickedTargetCloserPoint != null && 
           smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint1") && 
           clickedNotNull == 0){ 
        
          clickedNotNull++;
          if(clickedNotNull == 1){
            clickedNull = 0;
          }else if(clickedNotNull > 10) clickedNotNull = 2;
        }

      } 
    }
  }

  /// <summary>
  /// Like the other set* methods, this does nothing when passed false. Otherwise it applies the end
  /// state directly, with no sound, camera move or delay.
  /// </summary>
  void setLeftSilderTaken(bool LeftSilderTaken){
    if(LeftSilderTaken){
      sliderLeft.name = "taken";
      sliderLeft.gameObject.SetActive(false);
      sliderLeft2.name = "sliderLeft";

      // Uses the same fixed local x as action_LeftSliderTaken, then freezes the cover in place by
      // making it kinematic and collider-free.
      sideCover.localPosition = new Vector3(-0.1689149f, sideCover.localPosition.y, sideCover.localPosition.z);
      sideCover.GetComponent<Collider>().enabled = false;
      sideCover.GetComponent<Rigidbody>().isKinematic = true;
      _setLeftSilderTaken = true;
    }
  }

  /// <summary>
  /// Sets both rollers to 1, the value detact_TopRollerSolvedOrNot waits for, and disables their
  /// colliders so they cannot be turned again.
  /// </summary>
  void setTopRollerSolved(bool TopRollerSolved){
    if(TopRollerSolved){
      innerRoller.GetComponent<RotateLikeLocker>().setValue(innerRoller.name,1);
      outerRoller.GetComponent<RotateLikeLocker>().setValue(outerRoller.name,1);
      innerRoller.GetComponent<Collider>().enabled = outerRoller.GetComponent<Collider>().enabled = false;
  
      holder_Left.GetComponent<Animation>().Play("holder_Left_Up");
      holder_Right.GetComponent<Animation>().Play("holder_Right_Up");
      _setTopRollerSolved = true;
    }
  }
  void setLeftSliderFound(bool LeftSliderFound){
    if(LeftSliderFound){
      sliderLeft2.GetComponent<Renderer>().enabled = true;
      holder_Left.GetComponent<Renderer>().enabled = false;
      sliderLeft2.GetComponent<Rigidbody>().isKinematic = false;
      _setLeftSliderFound = true;
    }
  }
  void setRightSliderFound(bool RightSliderFound){
    if(RightSliderFound){
      sliderRight.GetComponent<Renderer>().enabled = true;
      holder_Right.GetComponent<Renderer>().enabled = false;
      sliderRight.GetComponent<Rigidbody>().isKinematic = false;
      _setRightSliderFound = true;
    }
  }
  void setLeftSliderSolved(bool LeftSliderSolved){
    if(LeftSliderSolved){
      // Snaps the slider to its solved z without reading TranslateStartEnd.
      sliderLeft2.localPosition = new Vector3(sliderLeft2.localPosition.x, sliderLeft2.localPosition.y, 0.4121922f);
      sliderLeft2.GetComponent<Collider>().enabled = false;
      sliderLeft2.GetComponent<Rigidbody>().isKinematic = true;
      _setLeftSliderSolved = true;
    }
  }
  void setRightSliderSolved(bool RightSliderSolved){
    if(RightSliderSolved){
      // This z is the exact value that detact_RightSliderSolvedOrNot compares against.
      sliderRight.localPosition = new Vector3(sliderRight.localPosition.x, sliderRight.localPosition.y, -0.4128107f);
      sliderRight.GetComponent<Collider>().enabled = false;
      sliderRight.GetComponent<Rigidbody>().isKinematic = true;
      _setRightSliderSolved = true;
    }
  }

  void setBothSlidersSolved(bool BothSlidersSolved){
    if(BothSlidersSolved){
      frontDoor.GetComponent<Animation>().Play("frontDoor_Open");
      _setBothSlidersSolved = true;
    }
  }
  /// <summary>
  /// Mirrors action_Key1Taken but closes the front door immediately instead of after a delay.
  /// </summary>
  void setKey1Taken(bool Key1Taken){
    if(Key1Taken){
      key1.name = "taken";
      key1.gameObject.SetActive(false);
      key12.name = "key1";
      closerPoint1.SetActive(false);
      closerPoint2.SetActive(false);
      separateCollider.gameObject.SetActive(false);
      frontDoor.GetComponent<Animation>().Play("frontDoor_Close");
      _setKey1Taken = true;
    }
  }
  void setCoinFound(bool CoinFound){
    if(CoinFound){
      coin.GetComponent<Renderer>().enabled = true;
      coverUpper.GetComponent<Animation>().Play("coverUpper_Open");
      _setCoinFound = true;
    }
  }

  /// <summary>
  /// Reparenting makes the key move with keySpinner when the spinner is turned.
  /// </summary>
  void setKey1Found(bool Key1Found){
    if(Key1Found){
      key12.GetComponent<Renderer>().enabled = true;
      key12.parent = keySpinner;
      _setKey1Found = true;
    }
  }
  void setKey1Solved(bool Key1Solved){
    if(Key1Solved){
      key12.GetComponent<Collider>().enabled = key12.GetComponent<Renderer>().enabled = false;
      coverUpper.GetComponent<Animation>().Play("coverUpper_Close");
      coverBottom.GetComponent<Animation>().Play("coverBottom_Open");
      _setKey1Solved = true;
    }
  }
  /// <summary>
  /// Both handles snap to x = -0.106, the value detact_HandlersSolvedOrNot checks after rounding to
  /// three decimals.
  /// </summary>
  void setHandlersSolved(bool HandlersSolved){
    if(HandlersSolved){
      slider2_Left.localPosition = new Vector3(-0.106f, slider2_Left.localPosition.y, slider2_Left.localPosition.z);
      slider2_Right.localPosition = new Vector3(-0.106f, slider2_Right.localPosition.y, slider2_Right.localPosition.z);
      slider2_Left.GetComponent<Collider>().enabled = slider2_Right.GetComponent<Collider>().enabled = false;

      hidingScroll.GetComponent<Animation>().Play("hidingScroll_Open");
      _setHandlersSolved = true;
    }
  }
  /// <summary>
  /// Puts the lids in their final closed state; action_ScrollTaken reaches the same state through a
  /// timed chain of coroutines.
  /// </summary>
  void setScrollTaken(bool ScrollTaken){
    if(ScrollTaken){
      scroll2.GetComponent<Collider>().enabled = scroll2.GetComponent<Renderer>().enabled = false;

      coverBottom.GetComponent<Animation>().Play("coverBottom_Close");
      topCover.GetComponent<Animation>().Play("topCover_Close");
      _setScrollTaken = true;
    }
  }



  /// <summary>
  /// Runs its body only once, on the first frame the camera systems are ready. Unless the top
  /// roller is already solved, it sets the inner roller to 9 and the outer to 3, so the player must
  /// turn both to 1.
  /// </summary>
  void checkIf_Behavior_IsReady(){
    if(Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0){
      CameraSystemReadyCounter++;
    
      if(CameraSystemReadyCounter == 1){

        if(!Data.piscesBox_TopRollerSolved){
          innerRoller.GetComponent<RotateLikeLocker>().setValue(innerRoller.name, 9);
          outerRoller.GetComponent<RotateLikeLocker>().setValue(outerRoller.name, 3);
        }
        
      }else if(CameraSystemReadyCounter > 10) CameraSystemReadyCounter = 2;
    }
  }

  /// <summary>
  /// Each part's collider is set to the opposite of its closer point's collider: while the closer
  /// point's collider is enabled, the parts behind it cannot be clicked. Each check stops once its
  /// stage flag is set, and from then on the stage's own code owns that collider.
  /// </summary>
  void check_CloserPoint_ColliderEnableOrNot(){
    if(closerPoint1 != null && !Data.piscesBox_TopRollerSolved){
      // Chained assignment: both rollers get the same negated value.
      innerRoller.GetComponent<Collider>().enabled = 
      outerRoller.GetComponent<Collider>().enabled = 
      !closerPoint1.GetComponent<Collider>().enabled;
    }
    // The sliders are only toggled once the top roller is solved, so they stay unclickable
    // (disabled in Awake) before that.
    if(closerPoint1 != null && !Data.piscesBox_LeftSliderSolved && Data.piscesBox_TopRollerSolved){
      sliderLeft2.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled;
    }
    if(closerPoint1 != null && !Data.piscesBox_RightSliderSolved && Data.piscesBox_TopRollerSolved){
      sliderRight.GetComponent<Collider>().enabled = !closerPoint1.GetComponent<Collider>().enabled;
    }
    if(closerPoint2 != null && !Data.piscesBox_LeftSliderTaken){
      sideCover.GetComponent<Collider>().enabled = 
      sliderLeft.GetComponent<Collider>().enabled = 
      !closerPoint2.GetComponent<Collider>().enabled;
    }
    if(closerPoint3 != null && !Data.piscesBox_Key1Taken){
      key1.GetComponent<Collider>().enabled = !closerPoint3.GetComponent<Collider>().enabled;
    }
    // Uses whichever of closerPoint2 or closerPoint3 was clicked; with no matching click,
    // separateCollider keeps its last state.
    if(smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2")){
          separateCollider.GetComponent<Collider>().enabled = closerPoint2.GetComponent<Collider>().enabled;
    }
    else if(smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint3")){
          separateCollider.GetComponent<Collider>().enabled = closerPoint3.GetComponent<Collider>().enabled;
    }
    if(closerPoint4 != null && !Data.piscesBox_CoinFound){
      coin.GetComponent<Collider>().enabled = !closerPoint4.GetComponent<Collider>().enabled;
    }
    if(closerPoint5 != null && !Data.piscesBox_Key1Found){
      key12.GetComponent<Collider>().enabled = !closerPoint5.GetComponent<Collider>().enabled;
    }
    if(closerPoint6 != null && !Data.piscesBox_HandlersSolved){
      // One closer point controls all four hidden-scroll pieces, so the scroll and its separator
      // become clickable together with the handles.
      slider2_Left.GetComponent<Collider>().enabled = 
      slider2_Right.GetComponent<Collider>().enabled = 
      separateCollider2.GetComponent<Collider>().enabled = 
      scroll2.GetComponent<Collider>().enabled = 
      !closerPoint6.GetComponent<Collider>().enabled;
    }
  }
  
  /// <summary>
  /// The sound latch and the take check are independent, so the slider can be taken whether or not
  /// the cover is being dragged.
  /// </summary>
  void detact_LeftSliderTakenOrNot(){

    if(sideCover.GetComponent<DragRigidbody>().pressing && LeftSliderSoundCounter == 0){
      LeftSliderSoundCounter++;
      if(LeftSliderSoundCounter == 1){
        _audio.volume = 0.5f;
        _audio.PlayOneShot(Sfx.getSound("woodGrind"));
      }
    }else{
      if(!sideCover.GetComponent<DragRigidbody>().pressing){
        LeftSliderSoundCounter = 0;
      }
    }

    if(sliderLeft.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && LeftSliderTakenCounter1 == 0){
      LeftSliderTakenCounter1++;
      if(LeftSliderTakenCounter1 == 1){
        Data.piscesBox_LeftSliderTaken = true;
        _audio.volume = 0.3f;
  
        _audio.PlayOneShot(Sfx.getSound("grabItSound"));
        // An empty current file name uses the parameterless Save; any other name saves to that
        // file. The same branch follows every stage's detection.
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }else if(LeftSliderTakenCounter1 > 10) LeftSliderTakenCounter1 = 2;
    }
  }
  void action_LeftSliderTaken(){
    if(Data.piscesBox_LeftSliderTaken && LeftSliderTakenCounter2 == 0){
      LeftSliderTakenCounter2++;
      if(LeftSliderTakenCounter2 == 1){
        sliderLeft.name = "taken";
        sliderLeft.gameObject.SetActive(false);
        sliderLeft2.name = "sliderLeft";

        sideCover.localPosition = new Vector3(-0.1689149f, sideCover.localPosition.y, sideCover.localPosition.z);
        sideCover.GetComponent<Collider>().enabled = false;
        sideCover.GetComponent<Rigidbody>().isKinematic = true;

      }else if(LeftSliderTakenCounter2 > 10) LeftSliderTakenCounter2 = 2;
    }
  }

  /// <summary>
  /// The sound latch and the solve check share TopRollerSolvedCounter1. While either roller is
  /// pressed the counter is 1 and the solve check is blocked; on the first frame both are released,
  /// the else branch resets it to 0 and the check below can run in the same call.
  /// </summary>
  void detact_TopRollerSolvedOrNot(){
    if(innerRoller.GetComponent<DragRigidbody>().pressing || outerRoller.GetComponent<DragRigidbody>().pressing){
      if(TopRollerSolvedCounter1 == 0){
        TopRollerSolvedCounter1++;
        if(TopRollerSolvedCounter1 == 1){
          _audio.volume = 0.5f;
          _audio.PlayOneShot(Sfx.getSound("rollerSound"));
        }
      }
    }else{
      if(!innerRoller.GetComponent<DragRigidbody>().pressing && !outerRoller.GetComponent<DragRigidbody>().pressing){
        TopRollerSolvedCounter1 = 0;
      }
    }

    
    // Requires both rollers to report 1 on a frame when neither is pressed. For example, with
    // inner at 1 and outer at 3, nothing happens until the outer roller is also turned to 1 and
    // let go.
    if( innerRoller.GetComponent<RotateLikeLocker>().curValue == 1 && outerRoller.GetComponent<RotateLikeLocker>().curValue == 1 && TopRollerSolvedCounter1 == 0){
      TopRollerSolvedCounter1++;
      if(TopRollerSolvedCounter1 == 1){
        Data.piscesBox_TopRollerSolved = true;
        _audio.volume = 0.5f;
        _audio.PlayOneShot(Sfx.getSound("correctSound"));
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }else if(TopRollerSolvedCounter1 > 10) TopRollerSolvedCounter1 = 2;
    }
  
    
  }
  

  /// <summary>
  /// Runs a timed sequence: the camera moves to topRollerSolved_OtherView, 1.5 seconds later the
  /// holders rise, and 0.5 seconds after that the camera returns to closerPoint1.
  /// </summary>
  void action_TopRollerSolved(){
    if(Data.piscesBox_TopRollerSolved && TopRollerSolvedCounter2 == 0){
      TopRollerSolvedCounter2++;
      if(TopRollerSolvedCounter2 == 1){

        innerRoller.GetComponent<Collider>().enabled = outerRoller.GetComponent<Collider>().enabled = false;

        smoothOrbitCam.moveToCloserPoint(topRollerSolved_OtherView);
        StartCoroutine(waitSecondToMoveToTopRollerSolvedOtherView(1.5f));
        
      }else if(TopRollerSolvedCounter2 > 10) TopRollerSolvedCounter2 = 2;
    }
  }

  /// <summary>
  /// CheckWasHit.targetWasHit is polled each frame; the flag is set on the first frame it reads
  /// true.
  /// </summary>
  void detact_LeftSliderFoundOrNot(){
    if(sliderLeft2.GetComponent<CheckWasHit>().targetWasHit && LeftSliderFoundCounter1 == 0){
      LeftSliderFoundCounter1++;
      if(LeftSliderFoundCounter1 == 1){
        Data.piscesBox_LeftSliderFound = true;
        _audio.volume = 0.5f;
        _audio.PlayOneShot(Sfx.getSound("buttonUp"));
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }else if(LeftSliderFoundCounter1 > 10) LeftSliderFoundCounter1 = 2;
    }
  }
  /// <summary>
  /// Shows sliderLeft2, hides the left holder's renderer and lets physics move the slider.
  /// </summary>
  void action_LeftSliderFound(){
    if(Data.piscesBox_LeftSliderFound && LeftSliderFoundCounter2 == 0){
      LeftSliderFoundCounter2++;
      if(LeftSliderFoundCounter2 == 1){
        sliderLeft2.GetComponent<Renderer>().enabled = true;
        holder_Left.GetComponent<Renderer>().enabled = false;
        sliderLeft2.GetComponent<Rigidbody>().isKinematic = false;
      }else if(LeftSliderFoundCounter2 > 10) LeftSliderFoundCounter2 = 2;
    }
  }

  void detact_RightSliderFoundOrNot(){
    if(sliderRight.GetComponent<CheckWasHit>().targetWasHit && RightSliderFoundCounter1 == 0){
      RightSliderFoundCounter1++;
      if(RightSliderFoundCounter1 == 1){
        Data.piscesBox_RightSliderFound = true;
        _audio.volume = 0.5f;
        _audio.PlayOneShot(Sfx.getSound("buttonUp"));
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }else if(RightSliderFoundCounter1 > 10) RightSliderFoundCounter1 = 2;
    }
  }
  void action_RightSliderFound(){
    if(Data.piscesBox_RightSliderFound && RightSliderFoundCounter2 == 0){
      RightSliderFoundCounter2++;
      if(RightSliderFoundCounter2 == 1){
        sliderRight.GetComponent<Renderer>().enabled = true;
        holder_Right.GetComponent<Renderer>().enabled = false;
        sliderRight.GetComponent<Rigidbody>().isKinematic = false;
      }else if(RightSliderFoundCounter2 > 10) RightSliderFoundCounter2 = 2;
    }
  }
  
  /// <summary>
  /// Counter2 is used for the press sound and also gates action_LeftSliderSolved, so it is
  /// cleared when the slider is solved: detection stops then, and nothing else would clear it.
  /// </summary>
  void detact_LeftSliderSolvedOrNot(){
    // Plays the slide sound once per press; releasing resets the latch.
    if(sliderLeft2.GetComponent<DragRigidbody>().pressing && LeftSliderSolvedCounter2 == 0){
      LeftSliderSolvedCounter2++;
      if(LeftSliderSolvedCounter2 == 1){
        _audio.volume = 1f;
        _audio.PlayOneShot(Sfx.getSound("metalDoorSlide"));
      }
    }else{
      if(!sliderLeft2.GetComponent<DragRigidbody>().pressing){
        LeftSliderSolvedCounter2 = 0;
      }
    }
    
    // Compared with ==, so the flag is set only when percent is exactly this value.
    // LeftSliderSolvedCounter1 does not track presses, so this check can succeed while the slider
    // is still being held.
    if( sliderLeft2.GetComponent<TranslateStartEnd>().percent == 55.94107f && LeftSliderSolvedCounter1 == 0){
      LeftSliderSolvedCounter1++;
      if(LeftSliderSolvedCounter1 == 1){
        Data.piscesBox_LeftSliderSolved = true;
        LeftSliderSolvedCounter2 = 0;
        _audio.volume = 0.3f;
        _audio.PlayOneShot(Sfx.getSound("cupPutDown"));
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }
      else if(LeftSliderSolvedCounter1 > 10) LeftSliderSolvedCounter1 = 2;
    }
  }
  /// <summary>
  /// Runs on a later frame than the detection because Update only takes the else branch once the
  /// flag is true; it needs LeftSliderSolvedCounter2 to be 0, which the detection ensures.
  /// </summary>
  void action_LeftSliderSolved(){
    if(Data.piscesBox_LeftSliderSolved && LeftSliderSolvedCounter2 == 0){
      LeftSliderSolvedCounter2++;
      if(LeftSliderSolvedCounter2 == 1){
        sliderLeft2.GetComponent<Collider>().enabled = false;
        sliderLeft2.GetComponent<Rigidbody>().isKinematic = true;
        
      }else if(LeftSliderSolvedCounter2 > 10) LeftSliderSolvedCounter2 = 2;
    }
  }

  /// <summary>
  /// RightSliderSolvedCounter2 serves both the press sound and action_RightSliderSolved, and it is
  /// cleared on solve in the same way as the left slider's counter.
  /// </summary>
  void detact_RightSliderSolvedOrNot(){
    if(sliderRight.GetComponent<DragRigidbody>().pressing && RightSliderSolvedCounter2 == 0){
      RightSliderSolvedCounter2++;
      if(RightSliderSolvedCounter2 == 1){
        _audio.volume = 1f;
        _audio.PlayOneShot(Sfx.getSound("metalDoorSlide"));
      }
    }else{
      if(!sliderRight.GetComponent<DragRigidbody>().pressing){
        RightSliderSolvedCounter2 = 0;
      }
    }

    // Exact float comparison against the z that setRightSliderSolved writes; any other z, however
    // close, does not count.
    if( sliderRight.localPosition.z == -0.4128107f && RightSliderSolvedCounter1 == 0){
      RightSliderSolvedCounter1++;
      if(RightSliderSolvedCounter1 == 1){
        Data.piscesBox_RightSliderSolved = true;
        RightSliderSolvedCounter2 = 0;
        _audio.volume = 0.3f;
        _audio.PlayOneShot(Sfx.getSound("cupPutDown"));
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }else if(RightSliderSolvedCounter1 > 10) RightSliderSolvedCounter1 = 2;
    }
  }
  void action_RightSliderSolved(){
    if(Data.piscesBox_RightSliderSolved && RightSliderSolvedCounter2 == 0){
      RightSliderSolvedCounter2++;
      if(RightSliderSolvedCounter2 == 1){
        sliderRight.GetComponent<Collider>().enabled = false;
        sliderRight.GetComponent<Rigidbody>().isKinematic = true;

      }else if(RightSliderSolvedCounter2 > 10) RightSliderSolvedCounter2 = 2;
    }
  }
  

  /// <summary>
  /// Only sets the combined flag and saves, without a sound; Update already requires both slider
  /// flags before calling this.
  /// </summary>
  void detact_BothSlidersSolvedOrNot(){
    if(Data.piscesBox_LeftSliderSolved && Data.piscesBox_RightSliderSolved && BothSlidersSolvedCounter1 == 0){
      BothSlidersSolvedCounter1++;
      if(BothSlidersSolvedCounter1 == 1){
        Data.piscesBox_BothSlidersSolved = true;
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }else if(BothSlidersSolvedCounter1 > 10) BothSlidersSolvedCounter1 = 2;
    }
  }
  /// <summary>
  /// The camera moves to bothSlidersSolved_OtherView and the front door opens 1.2 seconds later.
  /// </summary>
  void action_BothSlidersSolved(){
    if(Data.piscesBox_BothSlidersSolved && BothSlidersSolvedCounter2 == 0){
      BothSlidersSolvedCounter2++;
      if(BothSlidersSolvedCounter2 == 1){
        
        smoothOrbitCam.moveToCloserPoint(bothSlidersSolved_OtherView);
        StartCoroutine(waitSecondToAnimateFrontDoor(1.2f));
        
      }else if(BothSlidersSolvedCounter2 > 10) BothSlidersSolvedCounter2 = 2;
    }
  }

  void detact_Key1TakenOrNot(){
    
    if(key1.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && Key1TakenCounter1 == 0){
      Key1TakenCounter1++;
      if(Key1TakenCounter1 == 1){
        Data.piscesBox_Key1Taken = true;
        _audio.volume = 0.3f;
        _audio.PlayOneShot(Sfx.getSound("grabItSound"));
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }else if(Key1TakenCounter1 > 10) Key1TakenCounter1 = 2;
    }
  }
  /// <summary>
  /// Swaps key1 for key12 under the same name, deactivates closerPoint1, closerPoint2 and
  /// separateCollider, and closes the front door after 3 seconds.
  /// </summary>
  void action_Key1Taken(){
    if(Data.piscesBox_Key1Taken && Key1TakenCounter2 == 0){
      Key1TakenCounter2++;
      if(Key1TakenCounter2 == 1){
        key1.name = "taken";
        key1.gameObject.SetActive(false);
        key12.name = "key1";
        closerPoint1.SetActive(false);
        closerPoint2.SetActive(false);
        separateCollider.gameObject.SetActive(false);
        StartCoroutine(waitSecondToCloseFrontDoor(3f));
      }else if(Key1TakenCounter2 > 10) Key1TakenCounter2 = 2;
    }
  }

  /// <summary>
  /// A hit on the coin counts even though its renderer is still off; action_CoinFound makes it
  /// visible.
  /// </summary>
  void detact_CoinFoundOrNot(){
    
    if(coin.GetComponent<CheckWasHit>().targetWasHit && CoinFoundCounter1 == 0){
      CoinFoundCounter1++;
      if(CoinFoundCounter1 == 1){
        Data.piscesBox_CoinFound = true;
        _audio.volume = 0.5f;
        _audio.PlayOneShot(Sfx.getSound("placeSomething"));
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }else if(CoinFoundCounter1 > 10) CoinFoundCounter1 = 2;
    }
  }
  /// <summary>
  /// The camera moves to coinFound_OtherView and the upper cover opens 1 second later.
  /// </summary>
  void action_CoinFound(){
    if(Data.piscesBox_CoinFound && CoinFoundCounter2 == 0){
      CoinFoundCounter2++;
      if(CoinFoundCounter2 == 1){
        coin.GetComponent<Renderer>().enabled = true;

        smoothOrbitCam.moveToCloserPoint(coinFound_OtherView);
        StartCoroutine(waitSecondToOpenCoverUpper(1f));
        
      }else if(CoinFoundCounter2 > 10) CoinFoundCounter2 = 2;
    }
  }

  void detact_Key1FoundOrNot(){
    if(key12.GetComponent<CheckWasHit>().targetWasHit && Key1FoundCounter1 == 0){
      Key1FoundCounter1++;
      if(Key1FoundCounter1 == 1){
        Data.piscesBox_Key1Found = true;
        _audio.volume = 0.5f;
        _audio.PlayOneShot(Sfx.getSound("cupPutDown"));
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }
      else if(Key1FoundCounter1 > 10) Key1FoundCounter1 = 2;
    }
  }

  /// <summary>
  /// From here on key12 follows keySpinner's transform.
  /// </summary>
  void action_Key1Found(){
    if(Data.piscesBox_Key1Found && Key1FoundCounter2 == 0){
      Key1FoundCounter2++;
      if(Key1FoundCounter2 == 1){
        key12.GetComponent<Renderer>().enabled = true;
        key12.parent = keySpinner;
      }else if(Key1FoundCounter2 > 10) Key1FoundCounter2 = 2;
    }
  }

  /// <summary>
  /// Key1SolvedCounter1 serves both the grind sound and the solve check, so a spin registers only
  /// on a frame when the spinner is not pressed.
  /// </summary>
  void detact_Key1SolvedOrNot(){
    if(keySpinner.GetComponent<DragRigidbody>().pressing && Key1SolvedCounter1 == 0){
      Key1SolvedCounter1++;
      if(Key1SolvedCounter1 == 1){
        _audio.volume = 1f;
        _audio.PlayOneShot(Sfx.getSound("woodGrind"));
      }
    }else{
      if(!keySpinner.GetComponent<DragRigidbody>().pressing){
        Key1SolvedCounter1 = 0;
      }
    }
    
    // Requires RotateLikeSmooth.percent to equal exactly 100.
    if(keySpinner.GetComponent<RotateLikeSmooth>().percent == 100f && Key1SolvedCounter1 == 0){
      Key1SolvedCounter1++;
      if(Key1SolvedCounter1 == 1){
        Data.piscesBox_Key1Solved = true;
        _audio.volume = 0.3f;
        _audio.PlayOneShot(Sfx.getSound("correctSound"));
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }
      else if(Key1SolvedCounter1 > 10) Key1SolvedCounter1 = 2;
    }
  }
  /// <summary>
  /// Hides the key and moves the camera back to coinFound_OtherView. One second later the upper
  /// cover closes and the bottom cover opens.
  /// </summary>
  void action_Key1Solved(){
    if(Data.piscesBox_Key1Solved && Key1SolvedCounter2 == 0){
      Key1SolvedCounter2++;
      if(Key1SolvedCounter2 == 1){
        key12.GetComponent<Collider>().enabled = key12.GetComponent<Renderer>().enabled = false;

        smoothOrbitCam.moveToCloserPoint(coinFound_OtherView);
        StartCoroutine(waitSecondToCloseCoverUpper(1f));
        
      }else if(Key1SolvedCounter2 > 10) Key1SolvedCounter2 = 2;
    }
  }

  /// <summary>
  /// Shares HandlersSolvedCounter1 with the solve check below, so the solve registers only after
  /// both handles have been released.
  /// </summary>
  void detact_HandlersSolvedOrNot(){
    if(slider2_Left.GetComponent<DragRigidbody>().pressing || slider2_Right.GetComponent<DragRigidbody>().pressing){
      if(HandlersSolvedCounter1 == 0){
        HandlersSolvedCounter1++;
        if(HandlersSolvedCounter1 == 1){
          _audio.volume = 1f;
          _audio.PlayOneShot(Sfx.getSound("metalDoorSlide"));
        }
      }
    }else{
      if(!slider2_Left.GetComponent<DragRigidbody>().pressing && !slider2_Right.GetComponent<DragRigidbody>().pressing){
        HandlersSolvedCounter1 = 0;
      }
    }

    
    // Each x is rounded to three decimals with invariant-culture formatting, so the decimal
    // separator is always a dot. For example, -0.1058 and -0.1062 both format as "-0.106" and
    // count, while -0.1066 formats as "-0.107" and does not.
    if( slider2_Left.localPosition.x.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture).Equals("-0.106") && slider2_Right.localPosition.x.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture).Equals("-0.106") && HandlersSolvedCounter1 == 0){
      HandlersSolvedCounter1++;
      if(HandlersSolvedCounter1 == 1){
        Data.piscesBox_HandlersSolved = true;
        _audio.volume = 0.5f;
        _audio.PlayOneShot(Sfx.getSound("metalDoorOpen"));
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }else if(HandlersSolvedCounter1 > 10) HandlersSolvedCounter1 = 2;
    }

    
  }
  /// <summary>
  /// Freezes both handles by disabling their colliders and plays the hidingScroll_Open animation.
  /// </summary>
  void action_HandlersSolved(){
    if(Data.piscesBox_HandlersSolved && HandlersSolvedCounter2 == 0){
      HandlersSolvedCounter2++;
      if(HandlersSolvedCounter2 == 1){
        slider2_Left.GetComponent<Collider>().enabled = slider2_Right.GetComponent<Collider>().enabled = false;

        hidingScroll.GetComponent<Animation>().Play("hidingScroll_Open");
      }else if(HandlersSolvedCounter2 > 10) HandlersSolvedCounter2 = 2;
    }
  }

  /// <summary>
  /// Taking the scroll is detected through GrabIt_Rigidbody.hasBeenTaken, as with the left slider
  /// and key1.
  /// </summary>
  void detact_ScrollTakenOrNot(){
    if(scroll2.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && ScrollTakenCounter1 == 0){
      ScrollTakenCounter1++;
      if(ScrollTakenCounter1 == 1){
        Data.piscesBox_ScrollTaken = true;
        _audio.volume = 0.3f;
        _audio.PlayOneShot(Sfx.getSound("grabItSound"));
        if(Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save();
        }else if(!Data.curFileName.Equals( String.Empty )){
          SaveFilesSecurity.Save(Data.curFileName);
        }
      }else if(ScrollTakenCounter1 > 10) ScrollTakenCounter1 = 2;
    }
  }
  /// <summary>
  /// Starts a chain: after 3 seconds the camera returns to the first layer, 1 second later the
  /// bottom cover closes, and 1 second after that the top cover closes.
  /// </summary>
  void action_ScrollTaken(){
    if(Data.piscesBox_ScrollTaken && ScrollTakenCounter2 == 0){
      ScrollTakenCounter2++;
      if(ScrollTakenCounter2 == 1){
        scroll2.GetComponent<Collider>().enabled = scroll2.GetComponent<Renderer>().enabled = false;

        StartCoroutine(waitSecondToBackToFirstLayer(3f));
        
      }else if(ScrollTakenCounter2 > 10) ScrollTakenCounter2 = 2;
    }
  }
  
  
  /// <summary>
  /// Public entry point with no stage checks of its own; it hides both top sliders' renderers
  /// before playing the open animation.
  /// </summary>
  public void openTopCover(){ 
    _audio.volume = 0.5f;
    _audio.PlayOneShot(Sfx.getSound("bigDoorOpen"));

    sliderLeft2.GetComponent<Renderer>().enabled = false;
    sliderRight.GetComponent<Renderer>().enabled = false;
    
    topCover.GetComponent<Animation>().Play("topCover_Open");
  }
  

  /// <summary>
  /// activate is checked only once, before the wait. A coroutine started while inactive ends
  /// without doing anything, and a change in activate during the wait does not stop it.
  /// </summary>
  IEnumerator waitSecondToMoveToTopRollerSolvedOtherView(float second){
    if(activate){
      yield return new WaitForSeconds(second);
      _audio.volume = 0.3f;
      _audio.PlayOneShot(Sfx.getSound("gearUp2"));
      holder_Left.GetComponent<Animation>().Play("holder_Left_Up");
      holder_Right.GetComponent<Animation>().Play("holder_Right_Up");
      StartCoroutine(waitSecondToMoveBackCloserPoint1(0.5f));
      
    }
  }

  /// <summary>
  /// Second half of the top roller sequence: it returns the camera to closerPoint1.
  /// </summary>
  IEnumerator waitSecondToMoveBackCloserPoint1(float second){
    if(activate){
      yield return new WaitForSeconds(second);
      smoothOrbitCam.moveToCloserPoint(closerPoint1);
    }
  }

  IEnumerator waitSecondToAnimateFrontDoor(float second){
    if(activate){
      yield return new WaitForSeconds(second);
      
      _audio.volume = 0.5f;
      _audio.PlayOneShot(Sfx.getSound("smallDoorOpen"));
      frontDoor.GetComponent<Animation>().Play("frontDoor_Open");
    }
  }
  
  IEnumerator waitSecondToCloseFrontDoor(float second){
    if(activate){
      yield return new WaitForSeconds(second);
      
      _audio.volume = 0.5f;
      _audio.PlayOneShot(Sfx.getSound("smallDoorOpen"));
      frontDoor.GetComponent<Animation>().Play("frontDoor_Close");
    }
  }

  IEnumerator waitSecondToOpenCoverUpper(float second){
    if(activate){
      yield return new WaitForSeconds(second);
      
      _audio.volume = 0.5f;
      _audio.PlayOneShot(Sfx.getSound("metalChain"));
      coverUpper.GetComponent<Animation>().Play("coverUpper_Open");
    }
  }

  /// <summary>
  /// Plays two sounds at once and runs both cover animations together, ending the key stage.
  /// </summary>
  IEnumerator waitSecondToCloseCoverUpper(float second){
    if(activate){
      yield return new WaitForSeconds(second);
      
      _audio.volume = 0.5f;
      _audio.PlayOneShot(Sfx.getSound("metalChain"));
      _audio.PlayOneShot(Sfx.getSound("woodSpin"));
      coverUpper.GetComponent<Animation>().Play("coverUpper_Close");
      coverBottom.GetComponent<Animation>().Play("coverBottom_Open");
    }
  }

  /// <summary>
  /// The next step is started only if this one ran, so an inactive moment at any link ends the rest
  /// of the chain.
  /// </summary>
  IEnumerator waitSecondToBackToFirstLayer(float second){
    if(activate){
      yield return new WaitForSeconds(second);
      smoothOrbitCam.backToFirstLayer();

      StartCoroutine(waitSecondToCloseCoverBottom(1f));
    }
  }
  /// <summary>
  /// Closes the bottom cover, then schedules the top cover to close one second later.
  /// </summary>
  IEnumerator waitSecondToCloseCoverBottom(float second){
    if(activate){
      yield return new WaitForSeconds(second);
      
      _audio.volume = 0.5f;
      _audio.PlayOneShot(Sfx.getSound("woodSpin"));
      coverBottom.GetComponent<Animation>().Play("coverBottom_Close");

      StartCoroutine(waitSecondToCloseTopCover(1f));
    }
  }


  /// <summary>
  /// Final step of the scroll chain; it reuses the same sound as openTopCover for the closing
  /// animation.
  /// </summary>
  IEnumerator waitSecondToCloseTopCover(float second){
    if(activate){
      yield return new WaitForSeconds(second);
      
      _audio.volume = 0.5f;
      _audio.PlayOneShot(Sfx.getSound("bigDoorOpen"));
      topCover.GetComponent<Animation>().Play("topCover_Close");
    }
  }
}
