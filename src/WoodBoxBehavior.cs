/*
 * Runs a six-stage wood-box puzzle: badge found, coin combination solved, key A found, chess
 * pieces solved, key C found and filter taken, each stage unlocked by the one before it through
 * flags in the shared Data class. Each frame, Update checks the stages in order. For each stage a
 * detect method notices the player's action, sets the Data flag, plays a sound and saves. On the
 * next frame an action method plays the reveal as a chain of timed coroutines with sounds,
 * animations and camera moves. Start instead applies the end state of every stage already marked
 * in Data, with no delays. Six CloserPoint objects are switched on and off to show which part of
 * the box is worked on next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Awake dereferences the fixed child names it looks for, and Start dereferences the six
/// CloserPoint fields and smoothOrbitCam, so each of them has to exist or be assigned in the
/// inspector.
/// </summary>
public class WoodBoxBehavior : MonoBehaviour {

	[HideInInspector]
	public AudioSource _audio;

	/// <summary>
	/// Copied from smoothOrbitCam every frame. Each coroutine reads it once, before its wait, and
	/// does nothing when it is false. That also cuts off the rest of its chain.
	/// </summary>
	private bool  activate;

	//param of animation of compoment
	private Animation		anim_spinCover;
	private Animation		anim_drawer1;
	private Animation		anim_drawer2;
	private Animation		anim_drawer3;
	private Animation		anim_cover1;
	private Animation		anim_cover2;

	public SmoothOrbitCam	smoothOrbitCam;
	
	/// <summary>
	/// Each CloserPoint is paired with a part in check_CloserPoint_ColliderEnableOrNot: 1 badge, 2
	/// coins, 3 keyA, 4 chess pieces, 5 filter, 6 keyC. The part's collider is kept opposite to the
	/// point's collider.
	/// </summary>
	public GameObject	CloserPoint1;
	public GameObject	CloserPoint2;
	public GameObject	CloserPoint3;
	public GameObject	CloserPoint4;
	public GameObject	CloserPoint5;
	public GameObject	CloserPoint6;
	
	public GameObject badgeFound_OtherView;		//move to this cam position when event of BadgeFound happening
	public GameObject keyASolved_OtherView;		//move to this cam position when event of KeyASolved happening
	public GameObject chessSolved_OtherView;	//move to this cam position when event of ChessSolved happening
	public GameObject keyCSolved_OtherView;		//move to this cam position when event of KeyCSolved happening

	/// <summary>
	/// Set to 1 while a touched chess piece is held in clickedChess. It goes back to 0 only when
	/// that piece's touch flag clears, so one touch moves a piece once.
	/// </summary>
	private int chessCounter = 0;
	private int CameraSystemReadyCounter = 0;
	/// <summary>
	/// The Counter1 fields latch the detect methods and the Counter2 fields latch the action
	/// methods. A stage's body runs only while its counter is 0, and the increment to 1 keeps it
	/// from running again.
	/// </summary>
	private int BadgeFoundCounter1	= 0;
	private int BadgeFoundCounter2	= 0;
	private int CoinSolvedCounter1	= 0;
	private int CoinSolvedCounter2	= 0;
	private int KeyAFoundCounter1	= 0;
	private int KeyAFoundCounter2	= 0;
	private int KeyASolvedCounter1	= 0;
	private int KeyASolvedCounter2	= 0;
	private int ChessSolvedCounter1	= 0;
	private int ChessSolvedCounter2	= 0;
	private int KeyCFoundCounter1	= 0;
	private int KeyCFoundCounter2	= 0;
	private int KeyCSolvedCounter1	= 0;
	private int KeyCSolvedCounter2	= 0;
	private int FilterTakenCounter1	= 0;
	private int FilterTakenCounter2	= 0;
	
	//param of component of game object
	private Transform spinCover;
	private Transform badge;
	private Transform keyC;
	private Transform drawer1;
	private Transform drawer2;
	private Transform drawer3;
	private Transform keyA;
	private Transform cover1;
	private Transform cover2;
	private Transform filter;
	private Transform protector;
	private Transform coin1;
	private Transform coin2;
	private Transform coin3;
	private Transform coin4;
	private Transform coin5;
	private Transform coin6;
	private Transform empty;
	private Transform chess1;
	private Transform chess2;
	private Transform chess3;
	private Transform chess4;
	
	//param of other script
	private	bool	_setBadgeFound	= false;
	private	bool	_setCoinSolved	= false;
	private	bool	_setKeyAFound	= false;
	private	bool	_setKeyASolved	= false;
	private	bool	_setChessSolved	= false;
	private	bool	_setKeyCFound	= false;
	private	bool	_setKeyCSolved	= false;
	private bool	_setFilterTaken	= false;
	
	//param for this script
	Vector3[,]	chessPos;
	/// <summary>
	/// Holds which piece sits in each cell. A move swaps entries here only; detact_ChessSolvedOrNot
	/// then snaps each piece to chessPos for its cell.
	/// </summary>
	Transform[,] chessTransform;
	Transform 	clickedChess;
	Transform	tempChess;
	/// <summary>
	/// Two latches that flip each other. Leaving all closer points stops every coin drag once and
	/// rearms clickedNotNull. Targeting CloserPoint2 rearms clickedNull.
	/// </summary>
	private int clickedNull = 0;
	private int clickedNotNull = 0;

	/// <summary>
	/// Caches parts by exact child name, searching only the box's direct children plus one level
	/// under drawer1 and drawer3. Later code uses these fields without null checks.
	/// </summary>
	void Awake(){
		_audio = GetComponent<AudioSource>();

		foreach (Transform el in transform) {
			switch(el.name){
			case "badge":
				badge = el;
				break;
			case "keyC":
				keyC = el;
				// KeyC and keyA start hidden. Only their set* or action methods make them visible.
				keyC.GetComponent<Renderer>().enabled = false;
				break;
			case "spinCover":
				spinCover = el;
				anim_spinCover = spinCover.GetComponent<Animation>();
				break;
			case "cover2":
				cover2 = el;
				anim_cover2 = cover2.GetComponent<Animation>();
				break;
			case "drawer1":
				drawer1 = el;
				anim_drawer1 = drawer1.GetComponent<Animation>();
				foreach(Transform drawer1_el in drawer1){
					switch(drawer1_el.name){
					case "keyA":
						keyA = drawer1_el;
						keyA.GetComponent<Renderer>().enabled = false;
						break;
					case "cover1":
						cover1 = drawer1_el;
						anim_cover1 = cover1.GetComponent<Animation>();
						break;
					case "coin1":
						coin1 = drawer1_el;
						break;
					case "coin2":
						coin2 = drawer1_el;
						break;
					case "coin3":
						coin3 = drawer1_el;
						break;
					case "coin4":
						coin4 = drawer1_el;
						break;
					case "coin5":
						coin5 = drawer1_el;
						break;
					case "coin6":
						coin6 = drawer1_el;
						break;
					}
				}
				break;
			case "drawer2":
				drawer2 = el;
				anim_drawer2 = drawer2.GetComponent<Animation>();
				break;
			case "drawer3":
				drawer3 = el;
				anim_drawer3 = drawer3.GetComponent<Animation>();
				foreach(Transform drawer3_el in drawer3){
					switch(drawer3_el.name){
					case "empty":
						empty = drawer3_el;
						break;
					case "chess1":
						chess1 = drawer3_el;
						break;
					case "chess2":
						chess2 = drawer3_el;
						break;
					case "chess3":
						chess3 = drawer3_el;
						break;
					case "chess4":
						chess4 = drawer3_el;
						break;
					}
				}
				break;
			case "protector":
				protector = el;
				break;
			}
		}
	}

	void Start () {
		// The filter lives under drawer2. It is looked up here, not in Awake, and registered in
		// Data.removeableObjects under its own name.
		foreach (Transform el in drawer2) {
			if(el.name.Equals("filter")){
				filter = el;
				Data.removeableObjects.Add(filter.name, filter);
			}
		}

		//init chessPos
		chessPos = new Vector3[3,2];
		chessPos[0,0] = new Vector3(0.05698332f,  0.06580009f, 	0.07331073f);		//chess4
		chessPos[0,1] = new Vector3(0.05739197f,  0.06580009f, 	-0.05689541f);	//chess3
		chessPos[1,0] = new Vector3(-0.0057f,  	  0.06580009f, 	0.0075f);		//empty
		chessPos[2,0] = new Vector3(-0.06310222f, 0.06580009f, 	0.07300112f);	//chess2
		chessPos[2,1] = new Vector3(-0.06190833f, 0.06580009f, 	-0.05779462f);	//chess1
		
		//init chessTransform
		chessTransform				= new Transform[3,2];
		chessTransform[0,0]			= chess4;
		chessTransform[0,1]			= chess3;
		chessTransform[1,0]			= empty;
		chessTransform[2,0]			= chess2;
		chessTransform[2,1]			= chess1;

		// Only CloserPoint1 and CloserPoint6 stay active at first. The set* calls below then move
		// the active point forward.
		CloserPoint2.SetActive(false);
		CloserPoint3.SetActive(false);
		CloserPoint4.SetActive(false);
		CloserPoint5.SetActive(false);

		//init status of woodBox when Start()
		setBadgeFound	(Data.woodBox_BadgeFound);
		setCoinSolved	(Data.woodBox_CoinSolved);
		setKeyAFound	(Data.woodBox_KeyAFound);
		setChessSolved	(Data.woodBox_ChessSolved);
		setKeyCFound	(Data.woodBox_KeyCFound);
		setFilterTaken	(Data.woodBox_FilterTaken);
	}

	void Update () {
		activate = smoothOrbitCam.isActivate();

		//check if Behavior of woodBox is ready
		checkIf_Behavior_IsReady();
		
		// Stage logic runs only while the orbit camera is active, the camera systems are ready and
		// smoothOrbitCam.preventFirstGo is set.
		if(activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo){
			//activate or ineractivate Collider of some CloserPoints (this work when they were supposed to be clicked)
			check_CloserPoint_ColliderEnableOrNot();
			
			// In each stage pair, the detect branch runs while the flag is false and the previous
			// stage is done. Detect sets the flag, so the else branch runs the action on the next
			// frame, unless Start already restored that stage.
			if(!Data.woodBox_BadgeFound && Data.mirror_BadgeTaken){
				detact_BadgeFoundOrNot();
			}
			else if(Data.woodBox_BadgeFound && Data.mirror_BadgeTaken && !_setBadgeFound){
				action_BadgeFound();
			}
			
			if(!Data.woodBox_CoinSolved && Data.woodBox_BadgeFound){
				detact_CoinSolvedOrNot();
			}
			else if(Data.woodBox_CoinSolved && Data.woodBox_BadgeFound && !_setCoinSolved){
				action_CoinSolved();
			}
			
			if(!Data.woodBox_KeyAFound && Data.woodBox_CoinSolved){
				detact_KeyAFoundOrNot();
			}
			else if(Data.woodBox_KeyAFound && Data.woodBox_CoinSolved && !_setKeyAFound){
				action_KeyAFound();
			}
			
			if(!Data.woodBox_ChessSolved && Data.woodBox_KeyAFound){
				detact_ChessSolvedOrNot();
			}			
			else if(Data.woodBox_ChessSolved && Data.woodBox_KeyAFound && !_setChessSolved){
				action_ChessSolved();
			}
			
			if(!Data.woodBox_KeyCFound && Data.woodBox_ChessSolved){
				detact_KeyCFoundOrNot();
			}
			else if(Data.woodBox_KeyCFound && Data.woodBox_ChessSolved && !_setKeyCFound){
				action_KeyCFound();
			}

			if(!Data.woodBox_FilterTaken && Data.woodBox_KeyCFound){
				detact_FilterTakenOrNot();
			}
			else if(Data.woodBox_FilterTaken && Data.woodBox_KeyCFound && !_setFilterTaken){
				action_FilterTaken();
			}

			//for this script
			if(smoothOrbitCam.clickedTargetCloserPoint == null && clickedNull == 0){
				clickedNull++;
				if(clickedNull == 1){
					coin2.GetComponent<DragRigidbody>().stopDragging();
					coin3.GetComponent<DragRigidbody>().stopDragging();
					coin4.GetComponent<DragRigidbody>().stopDragging();
					coin5.GetComponent<DragRigidbody>().stopDragging();
					coin6.GetComponent<DragRigidbody>().stopDragging();
					clickedNotNull = 0;
				}else if(clickedNull > 10){
					clickedNull = 2;
				}
			}
			else if(smoothOrbitCam.clickedTargetCloserPoint != null && smoothOrbitCam.clickedTargetCloserPoint.name.Equals("CloserPoint2") && clickedNotNull == 0){
				clickedNotNull++;
				if(clickedNotNull == 1){
					clickedNull = 0;
				}else if(clickedNotNull > 10){
					clickedNotNull = 2;
				}
			}
		}
	}

	//called in Start()
	void setBadgeFound(bool BadgeFound){
		if(BadgeFound){
			CloserPoint1.SetActive(false);
			badge.GetComponent<Collider>().enabled = false;
			badge.GetComponent<Renderer>().enabled = true;

			//animation
			anim_spinCover.Play("spinCover_Open");
			CloserPoint2.SetActive(true);
			anim_drawer1.Play("drawer1_Open");
			
			_setBadgeFound = true;
		}
	}
	/// <summary>
	/// Restores the opened cover1 and locks the coins by disabling their colliders.
	/// </summary>
	void setCoinSolved(bool CoinSolved){
		if(CoinSolved){
			//animation
			anim_cover1.Play("cover1_Open");
			
			coin6.GetComponent<Collider>().enabled = 
			coin5.GetComponent<Collider>().enabled = 
			coin4.GetComponent<Collider>().enabled = 
			coin3.GetComponent<Collider>().enabled = 
			coin2.GetComponent<Collider>().enabled = false;

			CloserPoint2.SetActive(false);
			CloserPoint3.SetActive(true);

			_setCoinSolved = true;
		}
	}
	/// <summary>
	/// Plays, all at once, the closes and the drawer3 opening that action_KeyAFound spreads over
	/// about 3 seconds: 0.5 + 0.5 + 0.5 + 1 + 0.5.
	/// </summary>
	void setKeyAFound(bool KeyAFound){
		if(KeyAFound){
			keyA.GetComponent<Collider>().enabled = keyA.GetComponent<Renderer>().enabled = false;
			CloserPoint3.SetActive(false);
			CloserPoint4.SetActive(true);

			//animation
			anim_cover1.Play("cover1_Close");
			anim_drawer1.Play("drawer1_Close");
			anim_spinCover.Play("spinCover_Close");
			anim_drawer3.Play("drawer3_Open");
			
			_setKeyAFound = true;
		}
	}
	/// <summary>
	/// Restores the closed drawer3 and open cover2. The protector's collider is disabled, as in
	/// waitSecondToOpenCover2.
	/// </summary>
	void setChessSolved(bool ChessSolved){
		if(ChessSolved){
			CloserPoint4.SetActive(false);
			
			//animation
			anim_drawer3.Play("drawer3_Close");
			anim_cover2.Play("cover2_Open");

			protector.GetComponent<Collider>().enabled = false;

			_setChessSolved = true;
		}
	}
	/// <summary>
	/// Shows keyC already turned and drawer2 open. CloserPoint5 becomes the active point and
	/// CloserPoint6 is retired.
	/// </summary>
	void setKeyCFound(bool KeyCFound){
		if(KeyCFound){
			keyC.GetComponent<Collider>().enabled = false;
			keyC.GetComponent<Renderer>().enabled = true;
			
			//animation
			keyC.GetComponent<Animation>().Play("keyC_Open");
			anim_drawer2.Play("drawer2_Open");
			
			CloserPoint5.SetActive(true);
			CloserPoint6.SetActive(false);
			
			_setKeyCFound = true;
		}
	}
	/// <summary>
	/// Hides the taken filter and restores drawer2 closed with CloserPoint5 off.
	/// </summary>
	void setFilterTaken(bool FilterTaken){
		if(FilterTaken){
			filter.GetComponent<Collider>().enabled = filter.GetComponent<Renderer>().enabled = false;
			
			anim_drawer2.Play("drawer2_Close");
			
			CloserPoint5.SetActive(false);
			
			_setFilterTaken = true;
		}
	}

	//called in Update()
	void checkIf_Behavior_IsReady(){
		if(Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0){
			CameraSystemReadyCounter ++;
			if(CameraSystemReadyCounter == 1){
				//init for camera system, called once after Camera systems are ready
				
			}else if(CameraSystemReadyCounter > 10){
				CameraSystemReadyCounter = 2;
			}
		}
	}
	/// <summary>
	/// Keeps each unsolved part clickable only while its CloserPoint's collider is off. Once a
	/// stage's Data flag is set, the part's collider is no longer touched here, so the collider
	/// state chosen by the set* and action methods stays.
	/// </summary>
	void check_CloserPoint_ColliderEnableOrNot(){
		if(!Data.woodBox_BadgeFound)
			badge.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled;
		if(!Data.woodBox_CoinSolved){
			coin6.GetComponent<Collider>().enabled = 
			coin5.GetComponent<Collider>().enabled = 
			coin4.GetComponent<Collider>().enabled = 
			coin3.GetComponent<Collider>().enabled = 
			coin2.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
		}
		if(!Data.woodBox_KeyAFound)
			keyA.GetComponent<Collider>().enabled = !CloserPoint3.GetComponent<Collider>().enabled;
		if(!Data.woodBox_ChessSolved){
			chess4.GetComponent<Collider>().enabled = 
			chess3.GetComponent<Collider>().enabled = 
			chess2.GetComponent<Collider>().enabled = 
			chess1.GetComponent<Collider>().enabled = !CloserPoint4.GetComponent<Collider>().enabled;
		}
		if(!Data.woodBox_FilterTaken)
			filter.GetComponent<Collider>().enabled = !CloserPoint5.GetComponent<Collider>().enabled;
		if(!Data.woodBox_KeyCFound)
			keyC.GetComponent<Collider>().enabled = !CloserPoint6.GetComponent<Collider>().enabled;
	}
	void detact_BadgeFoundOrNot(){
		// Uses the badge's CheckWasHit.targetWasHit as the "found" signal.
		if(badge.GetComponent<CheckWasHit>().targetWasHit && BadgeFoundCounter1 == 0){
			BadgeFoundCounter1 ++;
			if(BadgeFoundCounter1 == 1){
				Data.woodBox_BadgeFound = true;

				//for others effect when animation happening
				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("clothImpact"));

				// Saves with no name while Data.curFileName is empty, otherwise under that name.
				// Every detect method saves this way.
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(BadgeFoundCounter1 > 10){
				BadgeFoundCounter1 = 2;
			}
		}
	}
	void action_BadgeFound(){
		if(Data.woodBox_BadgeFound && BadgeFoundCounter2 == 0){
			BadgeFoundCounter2 ++;
			if(BadgeFoundCounter2 == 1){
				//init, called only once
				CloserPoint1.SetActive(false);
				badge.GetComponent<Collider>().enabled = false;
				badge.GetComponent<Renderer>().enabled = true;
				
				smoothOrbitCam.moveToCloserPoint(badgeFound_OtherView);
				StartCoroutine(waitSecondToOpenFrontDoor(1.5f));
			}else if(BadgeFoundCounter2 > 10){
				BadgeFoundCounter2 = 2;
			}
		}
	}
	void detact_CoinSolvedOrNot(){
		// CoinSolvedCounter1 does two jobs here. While any coin is pressed it is set to 1 and the
		// turning sound plays once. When every coin is released it is reset to 0.
		if(coin2.GetComponent<DragRigidbody>().pressing || coin3.GetComponent<DragRigidbody>().pressing || coin4.GetComponent<DragRigidbody>().pressing || coin5.GetComponent<DragRigidbody>().pressing || coin6.GetComponent<DragRigidbody>().pressing){
			if(CoinSolvedCounter1 == 0){
				CoinSolvedCounter1 ++;
				if(CoinSolvedCounter1 == 1){
					_audio.volume = 0.5f;
					_audio.PlayOneShot(Sfx.getSound("metalDiscTurn"));
				}
			}
		}else if(!coin2.GetComponent<DragRigidbody>().pressing && !coin3.GetComponent<DragRigidbody>().pressing && !coin4.GetComponent<DragRigidbody>().pressing && !coin5.GetComponent<DragRigidbody>().pressing && !coin6.GetComponent<DragRigidbody>().pressing){
			CoinSolvedCounter1 = 0;
		}
		
		//for condition check
		if(coin2.GetComponent<RotateLikeLocker>().curValue == 7 && coin3.GetComponent<RotateLikeLocker>().curValue == 4 && coin4.GetComponent<RotateLikeLocker>().curValue == 8 && coin5.GetComponent<RotateLikeLocker>().curValue == 3 && coin6.GetComponent<RotateLikeLocker>().curValue == 2 && CoinSolvedCounter1 == 0){
			CoinSolvedCounter1 ++;
			if(CoinSolvedCounter1 == 1){
				Data.woodBox_CoinSolved = true;
				
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(CoinSolvedCounter1 > 10){
				CoinSolvedCounter1 = 2;
			}
		}
	}
	void action_CoinSolved(){
		// Locks the coins, opens cover1 and hands off from CloserPoint2 to CloserPoint3 in one
		// step, with no coroutine.
		if(Data.woodBox_CoinSolved && CoinSolvedCounter2 == 0){
			CoinSolvedCounter2 ++;
			if(CoinSolvedCounter2 == 1){
				//init, called only once
				coin6.GetComponent<Collider>().enabled = 
				coin5.GetComponent<Collider>().enabled = 
				coin4.GetComponent<Collider>().enabled = 
				coin3.GetComponent<Collider>().enabled = 
				coin2.GetComponent<Collider>().enabled = false;

				_audio.volume = 1.0f;
				_audio.PlayOneShot(Sfx.getSound("drawerOpen_half"));

				anim_cover1.Play("cover1_Open");
				CloserPoint2.SetActive(false);
				CloserPoint3.SetActive(true);
			}else if(CoinSolvedCounter2 > 10){
				CoinSolvedCounter2 = 2;
			}
		}		
	}
	void detact_KeyAFoundOrNot(){
		// Key A's found signal is its CheckWasHit.targetWasHit, the same as for the badge.
		if(keyA.GetComponent<CheckWasHit>().targetWasHit && KeyAFoundCounter1 == 0){
			KeyAFoundCounter1 ++;
			if(KeyAFoundCounter1 == 1){
				Data.woodBox_KeyAFound = true;

				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("keyInsert"));

				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(KeyAFoundCounter1 > 10){
				KeyAFoundCounter1 = 2;
			}
		}
	}
	void action_KeyAFound(){
		// Shows keyA and starts the chain: 0.5s key turn, 0.5s cover1 close, 0.5s camera move, 1s
		// drawer1 close, 0.5s spin cover close with drawer3 open.
		if(Data.woodBox_KeyAFound && KeyAFoundCounter2 == 0){
			KeyAFoundCounter2 ++;
			if(KeyAFoundCounter2 == 1){
				//init, called only once
				keyA.GetComponent<Renderer>().enabled = true;
				StartCoroutine(waitSecondToAnimateKeyA(0.5f));
			}else if(KeyAFoundCounter2 > 10){
				KeyAFoundCounter2 = 2;
			}
		}
	}
	/// <summary>
	/// Runs every frame while the chess stage is open. It snaps each piece to its cell position. A
	/// newly touched piece is swapped with the empty cell when the two are neighbours. After the
	/// moves, it checks the winning layout.
	/// </summary>
	void detact_ChessSolvedOrNot(){
		//check which chess was chosen
		for(int i = 0; i < 3; i ++){
			for(int j = 0; j < 2; j ++){
				if(i == 1 && j == 1)
					continue;
				
				// Moves happen only through swaps in chessTransform, so this line applies each
				// swap one frame later.
				chessTransform[i,j].localPosition = chessPos[i,j];
				
				if(!chessTransform[i,j].name.Equals("empty")){
					// A touch counts only while nothing is held and chessCounter is 0, so one
					// touch swaps a piece once.
					if(clickedChess == null && chessTransform[i,j].GetComponent<Touch_Rigidbody>().hasBeenTouched){
						chessCounter ++;
						if(chessCounter == 1){
							clickedChess = chessTransform[i,j];
							//swap into empty chess
							if(i == 0 && j == 0){
								if(chessTransform[0,1].name.Equals("empty")){
									swapChess(0, 1, i, j);
								}else if(chessTransform[1,0].name.Equals("empty")){
									swapChess(1, 0, i, j);
								}else if(chessTransform[2,0].name.Equals("empty")){
									swapChess(2, 0, i, j);
								}
							}else if(i == 0 && j == 1){
								if(chessTransform[0,0].name.Equals("empty")){
									swapChess(0, 0, i, j);
								}else if(chessTransform[1,0].name.Equals("empty")){
									swapChess(1, 0, i, j);
								}
							}else if(i == 2 && j == 0){
								if(chessTransform[0,0].name.Equals("empty")){
									swapChess(0, 0, i, j);
								}else if(chessTransform[1,0].name.Equals("empty")){
									swapChess(1, 0, i, j);
								}else if(chessTransform[2,1].name.Equals("empty")){
									swapChess(2, 1, i, j);
								}
							}else if(i == 1 && j == 0){
								if(chessTransform[0,0].name.Equals("empty")){
									swapChess(0, 0, i, j);
								}else if(chessTransform[0,1].name.Equals("empty")){
									swapChess(0, 1, i, j);
								}else if(chessTransform[2,0].name.Equals("empty")){
									swapChess(2, 0, i, j);
								}else if(chessTransform[2,1].name.Equals("empty")){
									swapChess(2, 1, i, j);
								}
							}else if(i == 2 && j == 1){
								if(chessTransform[1,0].name.Equals("empty")){
									swapChess(1, 0, i, j);
								}else if(chessTransform[2,0].name.Equals("empty")){
									swapChess(2, 0, i, j);
								}
							}
							// Returns right after a touch, so the rest of the grid isn't snapped
							// and the win check waits until the next frame.
							return;
						}else if(chessCounter > 10){
							chessCounter = 2;
						}
					}else if(clickedChess != null && !clickedChess.GetComponent<Touch_Rigidbody>().hasBeenTouched){
						chessCounter = 0;
						clickedChess = null;
					}
				}
			}
		}
		
		//for condition check
		if(chessTransform[0,0].name.Equals("chess1") && chessTransform[0,1].name.Equals("chess2") && chessTransform[2,0].name.Equals("chess3") && chessTransform[2,1].name.Equals("chess4") && ChessSolvedCounter1 == 0){
			ChessSolvedCounter1 ++;
			if(ChessSolvedCounter1 == 1){
				Data.woodBox_ChessSolved = true;
				
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(ChessSolvedCounter1 > 10){
				ChessSolvedCounter1 = 2;
			}
		}
	}
	void action_ChessSolved(){
		// Moves the camera to chessSolved_OtherView. After 1.5s drawer3 slides in, and after 1s
		// more cover2 opens and the protector's collider is disabled.
		if(Data.woodBox_ChessSolved && ChessSolvedCounter2 == 0){
			ChessSolvedCounter2 ++;
			if(ChessSolvedCounter2 == 1){
				//init, called only once
				CloserPoint4.SetActive(false);
				
				smoothOrbitCam.moveToCloserPoint(chessSolved_OtherView);
				
				StartCoroutine(waitSecondToSlideInDrawer3(1.5f));
			}else if(ChessSolvedCounter2 > 10){
				ChessSolvedCounter2 = 2;
			}
		}
	}
	void detact_KeyCFoundOrNot(){
		// Key C's found signal is its CheckWasHit.targetWasHit, the same as for keyA.
		if(keyC.GetComponent<CheckWasHit>().targetWasHit && KeyCFoundCounter1 == 0){
			KeyCFoundCounter1 ++;
			if(KeyCFoundCounter1 == 1){
				Data.woodBox_KeyCFound = true;
				
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("keyInsert"));
				
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(KeyCFoundCounter1 > 10){
				KeyCFoundCounter1 = 2;
			}
		}
	}
	void action_KeyCFound(){
		// Shows keyC and retires CloserPoint6. Then, after 0.5s the key turns, after 0.5s more the
		// camera moves, and after 1s more drawer2 opens and CloserPoint5 turns on.
		if(Data.woodBox_KeyCFound && KeyCFoundCounter2 == 0){
			KeyCFoundCounter2 ++;
			if(KeyCFoundCounter2 == 1){
				//init, called only once
				keyC.GetComponent<Collider>().enabled = false;
				keyC.GetComponent<Renderer>().enabled = true;
				CloserPoint6.SetActive(false);
				
				StartCoroutine(waitSecondToAnimateKeyC(0.5f));
			}else if(KeyCFoundCounter2 > 10){
				KeyCFoundCounter2 = 2;
			}
		}
	}
	void detact_FilterTakenOrNot(){
		// The filter counts as taken when its GrabIt_Rigidbody reports hasBeenTaken.
		if(filter.GetComponent<GrabIt_Rigidbody>().hasBeenTaken && FilterTakenCounter1 == 0){
			FilterTakenCounter1 ++;
			if(FilterTakenCounter1 == 1){
				Data.woodBox_FilterTaken = true;
				
				_audio.volume = 0.5f;
				_audio.PlayOneShot(Sfx.getSound("grabItSound"));
				
				if(Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save();
				}else if(!Data.curFileName.Equals(string.Empty)){
					SaveFilesSecurity.Save(Data.curFileName);
				}
			}else if(FilterTakenCounter1 > 10){
				FilterTakenCounter1 = 2;
			}
		}
	}
	void action_FilterTaken(){
		// Hides the filter at once. Drawer2 closes and CloserPoint5 goes off 3s later.
		if(Data.woodBox_FilterTaken && FilterTakenCounter2 == 0){
			FilterTakenCounter2 ++;
			if(FilterTakenCounter2 == 1){
				//init, called only once
				filter.GetComponent<Collider>().enabled = filter.GetComponent<Renderer>().enabled = false;
				StartCoroutine(waitSecondToSlideInDrawer2(3f));
			}else if(FilterTakenCounter2 > 10){
				FilterTakenCounter2 = 2;
			}
		}
	}
	/// <summary>
	/// Swaps the two grid entries and plays a sound. The pieces themselves move when
	/// detact_ChessSolvedOrNot next snaps positions.
	/// </summary>
	void swapChess(int targetI, int targetJ, int i, int j){
		_audio.volume = 0.5f;
		_audio.PlayOneShot(Sfx.getSound("muddyImpact"));
		tempChess						= chessTransform[targetI, targetJ];
		chessTransform[targetI, targetJ]= chessTransform[i,j];
		chessTransform[i,j]				= tempChess;
		tempChess						= null;
	}
	
	//called in action_BadgeFound()
	IEnumerator waitSecondToOpenFrontDoor(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("woodSpinCover"));

			anim_spinCover.Play("spinCover_Open");
			StartCoroutine(waitSecondToSlideOutDrawer1(0.5f));
		}
	}
	IEnumerator waitSecondToSlideOutDrawer1(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			
			// CloserPoint2 turns on in the same step that starts drawer1 opening, about 2s after
			// the badge is found: 1.5 + 0.5.
			CloserPoint2.SetActive(true);					//when animation is finished
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("plasticDrawer"));

			anim_drawer1.Play("drawer1_Open");
		}
	}
	IEnumerator waitSecondToMoveToKeyASolvedOtherView(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			smoothOrbitCam.moveToCloserPoint(keyASolved_OtherView);
			StartCoroutine(waitSecondToSlideInDrawer1(1f));
		}
	}
	IEnumerator waitSecondToSlideInDrawer1(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("plasticDrawer"));

			anim_drawer1.Play("drawer1_Close");
			StartCoroutine(waitSecondToCloseFrontDoor(0.5f));
		}
	}
	/// <summary>
	/// Closes the spin cover and opens drawer3 in the same step, each with its own sound. This ends
	/// the key A chain.
	/// </summary>
	IEnumerator waitSecondToCloseFrontDoor(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("woodSpinCover"));

			anim_spinCover.Play("spinCover_Close");

			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("woodSlide"));

			anim_drawer3.Play("drawer3_Open");
		}
	}
	IEnumerator waitSecondToSlideInDrawer3(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("woodSlide"));

			anim_drawer3.Play("drawer3_Close");
			StartCoroutine(waitSecondToOpenCover2(1f));
		}
	}
	/// <summary>
	/// The protector's collider is disabled here, after cover2 opens.
	/// </summary>
	IEnumerator waitSecondToOpenCover2(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			
			_audio.volume = 1f;
			_audio.PlayOneShot(Sfx.getSound("drawerOpen_half"));

			anim_cover2.Play("cover2_Open");
			protector.GetComponent<Collider>().enabled = false;
		}
	}
	/// <summary>
	/// Started with 3 seconds from action_FilterTaken. It closes drawer2 and retires CloserPoint5,
	/// which ends the box's stages.
	/// </summary>
	IEnumerator waitSecondToSlideInDrawer2(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("woodDoorSlideUp"));

			anim_drawer2.Play("drawer2_Close");
			CloserPoint5.SetActive(false);
		}
	}
	IEnumerator waitSecondToAnimateKeyA(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("keyOpen"));

			keyA.GetComponent<Animation>().Play("keyA_Open");
			StartCoroutine(waitSecondToDoAfterAnimateKeyA(0.5f));
		}
	}
	/// <summary>
	/// Runs 0.5s after the keyA animation starts. It hides the key and moves the active point from
	/// CloserPoint3 to CloserPoint4.
	/// </summary>
	IEnumerator waitSecondToDoAfterAnimateKeyA(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			keyA.GetComponent<Collider>().enabled = keyA.GetComponent<Renderer>().enabled = false;
			CloserPoint3.SetActive(false);
			CloserPoint4.SetActive(true);
			
			_audio.volume = 1.0f;
			_audio.PlayOneShot(Sfx.getSound("drawerOpen_half"));

			anim_cover1.Play("cover1_Close");
			StartCoroutine(waitSecondToMoveToKeyASolvedOtherView(0.5f));
		}
	}
	
	//called in action_KeyCFound()
	IEnumerator waitSecondToAnimateKeyC(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			
			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("keyOpen"));

			keyC.GetComponent<Animation>().Play("keyC_Open");
			StartCoroutine(waitSecondToDoAfterAnimateKeyC(0.5f));
		}
	}
	/// <summary>
	/// The camera moves to keyCSolved_OtherView 1s before drawer2 opens.
	/// </summary>
	IEnumerator waitSecondToDoAfterAnimateKeyC(float second){
		if(activate){
			yield return new WaitForSeconds(second);
			
			smoothOrbitCam.moveToCloserPoint(keyCSolved_OtherView);
			StartCoroutine(waitSecondToSlideOutDrawer2(1f));
		}
	}
	/// <summary>
	/// Opens drawer2 and turns on CloserPoint5, the point for the filter stage.
	/// </summary>
	IEnumerator waitSecondToSlideOutDrawer2(float second){
		if(activate){
			yield return new WaitForSeconds(second);

			_audio.volume = 0.5f;
			_audio.PlayOneShot(Sfx.getSound("woodDoorSlideUp"));

			anim_drawer2.Play("drawer2_Open");
			CloserPoint5.SetActive(true);
		}
	}
}
