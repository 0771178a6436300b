/*
 * Runs a two-stage tomb puzzle. First, once the table skull has been taken, a hit on the hidden
 * skull starts a timed chain of sounds, animations and camera shake that hides the floor piece and
 * raises the tomb. Second, fourteen draggable number pieces must be moved from a bottom rack into
 * fourteen target slots in one of four accepted arrangements, which opens a door while a second
 * camera watches. Progress is kept in static Data flags that are saved when each stage completes
 * and replayed by Start. Update does nothing until the orbit camera is active and the camera
 * systems are ready. It then calls the current stage's detect method each frame, and the matching
 * action method once that stage's flag is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SkullTombBehavior : MonoBehaviour
{
	[HideInInspector]
	public AudioSource _audio;
	/// <summary>
	/// Pieces that are not in a target slot, in rack order: the piece at index i is snapped to
	/// chessListPositions[i] each frame, so removing one shifts every later piece one rack position
	/// down.
	/// </summary>
	private ArrayList chessListAtBottom = new ArrayList();
	/// <summary>
	/// Boxed Vector3 rack positions 0 to 13, filled in Awake from position0 to position13.
	/// </summary>
	private ArrayList chessListPositions = new ArrayList();
	/// <summary>
	/// Copied from the orbit camera every frame; it gates Update's main block and is checked when
	/// each skull-sequence coroutine starts.
	/// </summary>
	private bool activate;
	private Animation anim_Floor;
	private Animation anim_Floor2;
	private Animation anim_door1;
	public SmoothOrbitCam smoothOrbitCam;
	public Camera _camera;
	public Transform floorSpecial;
	public Transform door1;
	public Transform door2_In;
	public Transform door2_Out;
	private Transform skull;
	private Transform skull_Down;
	private Transform tempChess;
	private Transform n17;
	private Transform n18;
	private Transform n19;
	private Transform n20;
	private Transform n21;
	private Transform n23;
	private Transform n26;
	private Transform n27;
	private Transform n28;
	private Transform n29;
	private Transform n30;
	private Transform n31;
	private Transform n32;
	private Transform n33;
	/// <summary>
	/// CloserPoint1 belongs to the skull stage and CloserPoint2 to the puzzle stage; each one's
	/// collider state is mirrored, inverted, onto that stage's interactive colliders.
	/// </summary>
	public GameObject CloserPoint1;
	public GameObject CloserPoint2;
	public GameObject skullFound_OtherView;
	public Camera observeCamera_door1;
	private int CameraSystemReadyCounter;
	/// <summary>
	/// Each of these four counters goes from 0 to 1 once and is never reset, so the block it guards
	/// runs at most once for this component's lifetime, even though its caller runs every frame.
	/// </summary>
	private int skullFoundCounter1;
	private int skullFoundCounter2;
	private int tombCoreSolvedCounter1;
	private int tombCoreSolvedCounter2;
	/// <summary>
	/// Set only by the restore methods called from Start. Once set, they stop Update from replaying
	/// the live action sequence for a stage that was already finished when the game loaded.
	/// </summary>
	private bool _setSkullFound;
	private bool _setTombCoreSolved;
	/// <summary>
	/// Local positions of the bottom rack: position0 to position6 form an upper row near y 0.146,
	/// and position7 to position13 form a lower row at y 0.0952.
	/// </summary>
	private Vector3 position0 = new Vector3(0.1799f, 0.1478f, -0.0005f);
	private Vector3 position1 = new Vector3(0.129f, 0.1461f, -0.0005f);
	private Vector3 position2 = new Vector3(0.0767f, 0.1461f, -0.0005f);
	private Vector3 position3 = new Vector3(0.0248f, 0.1461f, -0.0005f);
	private Vector3 position4 = new Vector3(-0.0258f, 0.1461f, -0.0005f);
	private Vector3 position5 = new Vector3(-0.0776f, 0.1461f, -0.0005f);
	private Vector3 position6 = new Vector3(-0.1294f, 0.1468f, -0.0005f);
	private Vector3 position7 = new Vector3(0.129f, 0.0952f, -0.0005f);
	private Vector3 position8 = new Vector3(0.0767f, 0.0952f, -0.0005f);
	private Vector3 position9 = new Vector3(0.0248f, 0.0952f, -0.0005f);
	private Vector3 position10 = new Vector3(-0.0258f, 0.0952f, -0.0005f);
	private Vector3 position11 = new Vector3(-0.0778f, 0.0952f, -0.0005f);
	private Vector3 position12 = new Vector3(-0.1302f, 0.0952f, -0.0005f);
	private Vector3 position13 = new Vector3(-0.1813f, 0.0952f, -0.0005f);
	/// <summary>
	/// Local positions of the fourteen target slots in four rows: three at y 0.4116, four at 0.366,
	/// four at 0.2705 and three at 0.2205.
	/// </summary>
	private Vector3 _position0 = new Vector3(0.049f, 0.4116f, -0.0005f);
	private Vector3 _position1 = new Vector3(-0.0689f, 0.4116f, -0.0005f);
	private Vector3 _position2 = new Vector3(-0.1283f, 0.4116f, -0.0005f);
	private Vector3 _position3 = new Vector3(0.1101f, 0.366f, -0.0005f);
	private Vector3 _position4 = new Vector3(0.049f, 0.366f, -0.0005f);
	private Vector3 _position5 = new Vector3(-0.0689f, 0.366f, -0.0005f);
	private Vector3 _position6 = new Vector3(-0.1283f, 0.366f, -0.0005f);
	private Vector3 _position7 = new Vector3(0.1101f, 0.2705f, -0.0005f);
	private Vector3 _position8 = new Vector3(0.049f, 0.2705f, -0.0005f);
	private Vector3 _position9 = new Vector3(-0.0689f, 0.2705f, -0.0005f);
	private Vector3 _position10 = new Vector3(-0.1283f, 0.2705f, -0.0005f);
	private Vector3 _position11 = new Vector3(0.1101f, 0.2205f, -0.0005f);
	private Vector3 _position12 = new Vector3(0.049f, 0.2205f, -0.0005f);
	private Vector3 _position13 = new Vector3(-0.0689f, 0.2205f, -0.0005f);
	private Vector3 tempVector3;
	private Vector3 tempAbovePosition;
	/// <summary>
	/// abovePosition and aboveChess are parallel arrays: aboveChess[i] is the piece sitting in slot
	/// abovePosition[i], or null when that slot is empty.
	/// </summary>
	private Vector3[] abovePosition;
	private Transform[] aboveChess;
	/// <summary>
	/// Half-widths of the drop box around each slot centre. A release point counts for a slot only
	/// when it lies strictly within 0.015 in x and 0.025 in y of that slot.
	/// </summary>
	private float rangeX = 0.015f;
	private float rangeY = 0.025f;
	private Vector3 curMousePositionWhenRelease;
	private bool curMouseReleasing;
	/// <summary>
	/// The piece currently dragged. It is set by checkWhichChessIsHolding, cleared only after a
	/// release has been processed, and read by Update to pick the take or put sound.
	/// </summary>
	private Transform holdingChess;
	private bool oneChessIsPressing;
	/// <summary>
	/// One flag per slot telling whether the last processed release point fell inside that slot's
	/// box. The flags persist between drops.
	/// </summary>
	private bool chessInCorrectPosition0;
	private bool chessInCorrectPosition1;
	private bool chessInCorrectPosition2;
	private bool chessInCorrectPosition3;
	private bool chessInCorrectPosition4;
	private bool chessInCorrectPosition5;
	private bool chessInCorrectPosition6;
	private bool chessInCorrectPosition7;
	private bool chessInCorrectPosition8;
	private bool chessInCorrectPosition9;
	private bool chessInCorrectPosition10;
	private bool chessInCorrectPosition11;
	private bool chessInCorrectPosition12;
	private bool chessInCorrectPosition13;
	/// <summary>
	/// Index of the slot chosen for the current drop. When boxes overlap, the highest matching
	/// index wins, because the checks run from 0 to 13.
	/// </summary>
	private int tempInteger;
	private Vector3 originPosition;
	private Quaternion originRotation;
	/// <summary>
	/// While true, Update jitters the camera around the pose that Shake() recorded.
	/// </summary>
	private bool shake;
	private float shake_decay;
	private float shake_intensity;
	/// <summary>
	/// playOnce and playOnce2 select the take or put sound. The counters make each sound fire only
	/// on the first frame of a holding or not-holding run. firstTime holds back the put sound until
	/// a piece has been taken at least once.
	/// </summary>
	private bool playOnce;
	private bool playOnce2;
	private bool firstTime;
	private int playOnceCounter;
	private int playOnceCounter2;
	void Awake()
	{
		_audio = GetComponent<AudioSource>();
		// The lists are rebuilt from scratch so that rack index i lines up with positionI.
		chessListAtBottom.Clear ();
		chessListPositions.Clear ();
		chessListPositions.Add (position0);
		chessListPositions.Add (position1);
		chessListPositions.Add (position2);
		chessListPositions.Add (position3);
		chessListPositions.Add (position4);
		chessListPositions.Add (position5);
		chessListPositions.Add (position6);
		chessListPositions.Add (position7);
		chessListPositions.Add (position8);
		chessListPositions.Add (position9);
		chessListPositions.Add (position10);
		chessListPositions.Add (position11);
		chessListPositions.Add (position12);
		chessListPositions.Add (position13);
		// The target slots are stored in an array so that the drop check and the solution check
		// can address them by index.
		abovePosition = new Vector3[14];
		abovePosition [0] = _position0;
		abovePosition [1] = _position1;
		abovePosition [2] = _position2;
		abovePosition [3] = _position3;
		abovePosition [4] = _position4;
		abovePosition [5] = _position5;
		abovePosition [6] = _position6;
		abovePosition [7] = _position7;
		abovePosition [8] = _position8;
		abovePosition [9] = _position9;
		abovePosition [10] = _position10;
		abovePosition [11] = _position11;
		abovePosition [12] = _position12;
		abovePosition [13] = _position13;
		aboveChess = new Transform[14];
		anim_Floor = floorSpecial.GetComponent<Animation>();
		anim_door1 = door1.GetComponent<Animation>();
		anim_Floor2 = GetComponent<Animation> ();
		// The puzzle stage's close-up point stays hidden until the skull stage finishes, either
		// live in waitSecondToDisableSkull or on restore in setSkullFound.
		CloserPoint2.SetActive (false);

		// Finds the skull under the special floor and hides all of its child renderers.
		// action_SkullFound shows them again when the skull is hit. skull_Down is kept because it
		// plays the laugh animation.
		foreach(Transform child in floorSpecial.transform)
		{
			if(child.name.Equals("skull"))
			{
				skull = child;
				foreach(Transform child1 in skull)
				{
					child1.GetComponent<Renderer>().enabled = false;
					if(child1.name.Equals("skull_Down"))
					{
						skull_Down = child1;
					}
				}
			}
		}
		// Collects the fourteen pieces under the "numbers" child. They go into the rack list in
		// hierarchy order, not case order, and that order sets which rack position each piece
		// starts in.
		foreach (Transform child in this.transform) 
		{
			switch(child.name)
			{
			case "numbers":
				foreach(Transform child1 in child)
				{
					switch(child1.name)
					{
					case "n17": 
						n17 = child1; 
						chessListAtBottom.Add(n17);
						break;
					case "n18":
						n18 = child1; 
						chessListAtBottom.Add(n18);
						break;
					case "n19":
						n19 = child1; 
						chessListAtBottom.Add(n19);
						break;
					case "n20":
						n20 = child1; 
						chessListAtBottom.Add(n20);
						break;
					case "n21":
						n21 = child1; 
						chessListAtBottom.Add(n21);
						break;
					case "n23":
						n23 = child1; 
						chessListAtBottom.Add(n23);
						break;
					case "n26":
						n26 = child1; 
						chessListAtBottom.Add(n26);
						break;
					case "n27":
						n27 = child1;
						chessListAtBottom.Add(n27);
						break;
					case "n28":
						n28 = child1; 
						chessListAtBottom.Add(n28);
						break;
					case "n29":
						n29 = child1; 
						chessListAtBottom.Add(n29);
						break;
					case "n30":
						n30 = child1; 
						chessListAtBottom.Add(n30);
						break;
					case "n31":
						n31 = child1; 
						chessListAtBottom.Add(n31);
						break;
					case "n32":
						n32 = child1; 
						chessListAtBottom.Add(n32);
						break;
					case "n33":
						n33 = child1; 
						chessListAtBottom.Add(n33);
						break;
					}
				}
				break;
			}
		}
	}
	void Start()
	{
		// Replays saved progress before the first Update. A game loaded past either stage goes
		// straight to that stage's finished state, without the animated sequence.
		setSkullFound(Data.skullTomb_skullFound);
		setTombCoreSolved (Data.skullTomb_TombCoreSolved);
	}
	void Update ()
	{
		// Read every frame, before the gate below, so the coroutines see the current value when
		// they start.
		activate = smoothOrbitCam.isActivate ();
		checkIf_Behavior_IsReady ();

		// All interaction waits until the orbit camera is active, the camera systems are ready and
		// the orbit camera reports preventFirstGo.
		if(activate && Data.CameraSystemsAreReady && smoothOrbitCam.preventFirstGo)
		{

			if(shake)
			{
				// The position offset is a random point inside a sphere of radius shake_intensity.
				// With 0.0045 from Shake(), the camera moves at most 0.0045 units from its
				// recorded position.
				_camera.transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
				
				// Each quaternion component is offset by up to 0.2 × 0.0045 = 0.0009 in either
				// direction from the recorded rotation.
				_camera.transform.rotation = new Quaternion(originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f, 
				                                           originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f, 
				                                           originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f, 
				                                           originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
			}

			// holdingChess is still the value from the previous frame here, because the puzzle
			// methods that update it run later in Update.
			if(holdingChess != null)
			{
				playOnce = true;
				playOnce2 = false;
			}
			else
			{
				playOnce = false;
				playOnce2 = true;
			}
			if(playOnce)
			{
				// The counter climbs each frame while a piece is held and the sound plays only at
				// 1. It wraps from 11 back to 2, never reaching 1 again until a frame without a
				// held piece resets it to 0.
				playOnceCounter++;
				if(playOnceCounter == 1)
				{
					_audio.volume = 1f;
					_audio.PlayOneShot(Sfx.getSound("takeStone"));
					playOnce = false;
					firstTime = true;
				}
				else if (playOnceCounter > 10)
				{
					playOnceCounter = 2;
				}
			}
			else
			{
				playOnceCounter = 0;
			}
			if(playOnce2)
			{
				// The put sound needs firstTime, so no put sound plays before the first take.
				// After that, every switch from holding to not holding plays it once, with the
				// same counter wrap as the take sound.
				if(firstTime)
				{
				playOnceCounter2++;
					if(playOnceCounter2 == 1)
					{
						_audio.volume = 1f;
						_audio.PlayOneShot(Sfx.getSound("putStone"));
						playOnce2 = false;
					}
					else if (playOnceCounter2 > 10)
					{
						playOnceCounter2 = 2;
					}
				}
			}
			else
			{
				playOnceCounter2 = 0;
			}

			// Runs before the stage logic so that the colliders match the close-up point's state
			// for this frame's hit and drag checks.
			check_CloserPoint_ColliderEnableOrNot ();


			// Skull stage: detection runs only after the table skull has been taken. The action
			// runs on the first frame after detection sets the saved flag. action_SkullFound is
			// called every frame after that, but its counter limits it to one run.
			if (!Data.skullTomb_skullFound && Data.tableSkull_SkullTaken)
			{
				detact_SkullFoundOrNot ();
			}
			else if(Data.skullTomb_skullFound && Data.tableSkull_SkullTaken && !_setSkullFound )
			{
				action_SkullFound();
			}

			// Puzzle stage: it opens only once the skull has been found, and it follows the same
			// detect-then-act pattern.
			if (!Data.skullTomb_TombCoreSolved && Data.skullTomb_skullFound)
			{
				detact_TombCoreSolvedOrNot ();

			}
			else if(Data.skullTomb_TombCoreSolved && Data.skullTomb_skullFound && !_setTombCoreSolved)
			{
				action_TombCoreSolved ();
			}
		}
	}
	private void setSkullFound(bool skullFound)
	{
		// Restore path for a saved skull stage: it jumps to the end of the live sequence, with the
		// floor piece gone, the tomb animation played and the puzzle close-up point active.
		if (skullFound) 
		{
			CloserPoint1.SetActive(false);
			anim_Floor2.Play("tombGoUp");
			floorSpecial.gameObject.SetActive(false);
			CloserPoint2.SetActive (true);

			_setSkullFound = true;
		}
	}
	private void setTombCoreSolved(bool tombCoreSolved)
	{
		// Restore path for a solved puzzle: it opens the door and lays the pieces out in the first
		// accepted arrangement.
		if (tombCoreSolved) 
		{
			anim_door1.Play ("door1_Open");
			door2_In.GetComponent<Collider>().enabled = door2_Out.GetComponent<Collider>().enabled = true;
			// Emptying the rack list stops checkChessesBottomList from snapping any piece back to
			// the rack.
			chessListAtBottom.Clear();
			n28.localPosition = abovePosition[0];
			n29.localPosition = abovePosition[1];
			n21.localPosition = abovePosition[2];
			n27.localPosition = abovePosition[3];
			n23.localPosition = abovePosition[4];
			n30.localPosition = abovePosition[5];
			n20.localPosition = abovePosition[6];
			n18.localPosition = abovePosition[7];
			n32.localPosition = abovePosition[8];
			n33.localPosition = abovePosition[9];
			n17.localPosition = abovePosition[10];
			n31.localPosition = abovePosition[11];
			n19.localPosition = abovePosition[12];
			n26.localPosition = abovePosition[13];
			// Piece colliders are switched off so the restored layout can no longer be dragged.
			n33.GetComponent<Collider>().enabled = 
				n32.GetComponent<Collider>().enabled = 
				n31.GetComponent<Collider>().enabled = 
				n30.GetComponent<Collider>().enabled = 
				n29.GetComponent<Collider>().enabled = 
				n28.GetComponent<Collider>().enabled = 
				n27.GetComponent<Collider>().enabled = 
				n26.GetComponent<Collider>().enabled = 
				n23.GetComponent<Collider>().enabled = 
				n21.GetComponent<Collider>().enabled = 
				n20.GetComponent<Collider>().enabled = 
				n19.GetComponent<Collider>().enabled = 
				n18.GetComponent<Collider>().enabled = 
				n17.GetComponent<Collider>().enabled =
				false;
			_setTombCoreSolved = true;
		}
	}
	private void checkIf_Behavior_IsReady()
	{
		if (Data.CameraSystemsAreReady && CameraSystemReadyCounter == 0) 
		{
			CameraSystemReadyCounter++;
			if (CameraSystemReadyCounter == 1)
			{
			} 
			else if (CameraSystemReadyCounter > 10) 
			{
				CameraSystemReadyCounter = 2;
			}
		}
	}
	private void check_CloserPoint_ColliderEnableOrNot()
	{
		// During the skull stage, the skull can be hit only while CloserPoint1's collider is off,
		// and the reverse.
		if (CloserPoint1 != null && !Data.skullTomb_skullFound && Data.tableSkull_SkullTaken)
		{
			skull.GetComponent<Collider>().enabled = !CloserPoint1.GetComponent<Collider>().enabled ;
		}
		// During the puzzle stage, all fourteen pieces take the inverse of CloserPoint2's collider
		// state, so they can be dragged only while that collider is off.
		if (CloserPoint2 != null && !Data.skullTomb_TombCoreSolved && Data.skullTomb_skullFound)
		{
			n33.GetComponent<Collider>().enabled = 
				n32.GetComponent<Collider>().enabled = 
				n31.GetComponent<Collider>().enabled = 
				n30.GetComponent<Collider>().enabled = 
				n29.GetComponent<Collider>().enabled = 
				n28.GetComponent<Collider>().enabled = 
				n27.GetComponent<Collider>().enabled = 
				n26.GetComponent<Collider>().enabled = 
				n23.GetComponent<Collider>().enabled = 
				n21.GetComponent<Collider>().enabled = 
				n20.GetComponent<Collider>().enabled = 
				n19.GetComponent<Collider>().enabled = 
				n18.GetComponent<Collider>().enabled = 
				n17.GetComponent<Collider>().enabled = !CloserPoint2.GetComponent<Collider>().enabled;
		}
	}
	private void detact_SkullFoundOrNot()
	{
		// The skull's CheckWasHit component reports the hit. The first hit sets the saved flag and
		// writes the save once.
		if (skull.GetComponent<CheckWasHit>().targetWasHit && skullFoundCounter1 == 0)
		{
			skullFoundCounter1++;
			if (skullFoundCounter1 == 1)
			{
				Data.skullTomb_skullFound = true;
				// An empty current file name selects the default save; otherwise progress is saved
				// under the current file name.
				if(Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save();
				}
				else if(!Data.curFileName.Equals(string.Empty))
				{
					SaveFilesSecurity.Save(Data.curFileName);
				}
			} 
			else if (skullFoundCounter1 > 10) 
			{
				skullFoundCounter1 = 2;
			}
		}
	}
	private void action_SkullFound()
	{
		// Runs once per component lifetime. It shows the skull, moves the orbit camera to
		// skullFound_OtherView and starts the timed chain.
		if (Data.skullTomb_skullFound && skullFoundCounter2 == 0)
		{
			skullFoundCounter2 ++;
			if (skullFoundCounter2 == 1)
			{
				_audio.volume = .5f;
				_audio.PlayOneShot(Sfx.getSound("stoneImpact"));
				_audio.PlayOneShot(Sfx.getSound("evilLaugh"));
				// Reverses the renderer hiding done in Awake, using each child's MeshRenderer.
				foreach(Transform child in skull)
				{
					child.GetComponent<MeshRenderer>().enabled = true;
				}
				CloserPoint1.SetActive(false);
				smoothOrbitCam.moveToCloserPoint(skullFound_OtherView);
				// Coroutine timeline from this call: laugh at 1.5 s, shake and skull descent at
				// 2.5 s, tomb rise at 8.0 s, floor hidden at 11.0 s, shake and sound stopped at
				// 11.5 s.
				StartCoroutine(waitSecondToAnimateSkull(1.5f));
			} 
			else if (skullFoundCounter2 > 10) 
			{
				skullFoundCounter2 = 2;
			}
		}
	}
	private void detact_TombCoreSolvedOrNot()
	{
		// The order matters: pieces still on the rack are snapped first, then the held piece is
		// found, and only then is a release placed into a slot. The solution check therefore sees
		// this frame's placement.
		checkChessesBottomList ();
		checkWhichChessIsHolding ();
		checkAbovePositionList ();
		// The arrangement is judged only when all fourteen slots are filled.
		if ((aboveChess [0] != null) &&
		    (aboveChess [1] != null) &&
		    (aboveChess [2] != null) &&
		    (aboveChess [3] != null) &&
		    (aboveChess [4] != null) &&
		    (aboveChess [5] != null) &&
		    (aboveChess [6] != null) &&
		    (aboveChess [7] != null) &&
		    (aboveChess [8] != null) &&
		    (aboveChess [9] != null) &&
		    (aboveChess [10] != null) &&
		    (aboveChess [11] != null) &&
		    (aboveChess [12] != null) &&
		    (aboveChess [13] != null)) 
		{
			// Slots 0, 3, 4, 9, 10 and 13 are fixed to n28, n27, n23, n33, n17 and n26. Pair (1,2)
			// holds n29,n21 or n30,n20 and pair (5,6) holds the other. Pair (7,8) holds n18,n32 or
			// n31,n19 and pair (11,12) holds the other. The four branches cover all four
			// combinations.
			if ((((aboveChess [0].name.Equals (n28.name)) &&
				(aboveChess [1].name.Equals (n29.name)) &&
				(aboveChess [2].name.Equals (n21.name)) &&
				(aboveChess [3].name.Equals (n27.name)) &&
				(aboveChess [4].name.Equals (n23.name)) &&
				(aboveChess [5].name.Equals (n30.name)) &&
				(aboveChess [6].name.Equals (n20.name)) &&
				(aboveChess [7].name.Equals (n18.name)) &&
				(aboveChess [8].name.Equals (n32.name)) &&
				(aboveChess [9].name.Equals (n33.name)) &&
				(aboveChess [10].name.Equals (n17.name)) &&
				(aboveChess [11].name.Equals (n31.name)) &&
				(aboveChess [12].name.Equals (n19.name)) &&
				(aboveChess [13].name.Equals (n26.name))) ||
				((aboveChess [0].name.Equals (n28.name)) &&
				(aboveChess [1].name.Equals (n30.name)) &&
				(aboveChess [2].name.Equals (n20.name)) &&
				(aboveChess [3].name.Equals (n27.name)) &&
				(aboveChess [4].name.Equals (n23.name)) &&
				(aboveChess [5].name.Equals (n29.name)) &&
				(aboveChess [6].name.Equals (n21.name)) &&
				(aboveChess [7].name.Equals (n31.name)) &&
				(aboveChess [8].name.Equals (n19.name)) &&
				(aboveChess [9].name.Equals (n33.name)) &&
				(aboveChess [10].name.Equals (n17.name)) &&
				(aboveChess [11].name.Equals (n18.name)) &&
				(aboveChess [12].name.Equals (n32.name)) &&
				(aboveChess [13].name.Equals (n26.name))) ||
				((aboveChess [0].name.Equals (n28.name)) &&
				(aboveChess [1].name.Equals (n30.name)) &&
				(aboveChess [2].name.Equals (n20.name)) &&
				(aboveChess [3].name.Equals (n27.name)) &&
				(aboveChess [4].name.Equals (n23.name)) &&
				(aboveChess [5].name.Equals (n29.name)) &&
				(aboveChess [6].name.Equals (n21.name)) &&
				(aboveChess [7].name.Equals (n18.name)) &&
				(aboveChess [8].name.Equals (n32.name)) &&
				(aboveChess [9].name.Equals (n33.name)) &&
				(aboveChess [10].name.Equals (n17.name)) &&
				(aboveChess [11].name.Equals (n31.name)) &&
				(aboveChess [12].name.Equals (n19.name)) &&
				(aboveChess [13].name.Equals (n26.name))) ||
				((aboveChess [0].name.Equals (n28.name)) &&
				(aboveChess [1].name.Equals (n29.name)) &&
				(aboveChess [2].name.Equals (n21.name)) &&
				(aboveChess [3].name.Equals (n27.name)) &&
				(aboveChess [4].name.Equals (n23.name)) &&
				(aboveChess [5].name.Equals (n30.name)) &&
				(aboveChess [6].name.Equals (n20.name)) &&
				(aboveChess [7].name.Equals (n31.name)) &&
				(aboveChess [8].name.Equals (n19.name)) &&
				(aboveChess [9].name.Equals (n33.name)) &&
				(aboveChess [10].name.Equals (n17.name)) &&
				(aboveChess [11].name.Equals (n18.name)) &&
				(aboveChess [12].name.Equals (n32.name)) &&
				(aboveChess [13].name.Equals (n26.name)))
			    ))
			{
				// The saved flag, the sound and the save happen once, on the first matching frame.
				// action_TombCoreSolved runs from the next frame.
				if (tombCoreSolvedCounter1 == 0) 
				{
					tombCoreSolvedCounter1++;
					if (tombCoreSolvedCounter1 == 1)
					{
						Data.skullTomb_TombCoreSolved = true;
						_audio.volume = .5f;
						_audio.PlayOneShot (Sfx.getSound ("buttonUp"));
						if(Data.curFileName.Equals(string.Empty))
						{
							SaveFilesSecurity.Save();
						}
						else if(!Data.curFileName.Equals(string.Empty))
						{
							SaveFilesSecurity.Save(Data.curFileName);
						}
					} 
					else if (tombCoreSolvedCounter1 > 10) 
					{
						tombCoreSolvedCounter1 = 2;
					}
				}
			}
		}
	}
	private void action_TombCoreSolved()
	{
		// Runs once per component lifetime. It locks the pieces and starts the door cut-scene
		// chain.
		if (Data.skullTomb_TombCoreSolved && tombCoreSolvedCounter2 == 0)
		{
			tombCoreSolvedCounter2 ++;
			if (tombCoreSolvedCounter2 == 1)
			{
				n33.GetComponent<Collider>().enabled = 
					n32.GetComponent<Collider>().enabled = 
						n31.GetComponent<Collider>().enabled = 
						n30.GetComponent<Collider>().enabled = 
						n29.GetComponent<Collider>().enabled = 
						n28.GetComponent<Collider>().enabled = 
						n27.GetComponent<Collider>().enabled = 
						n26.GetComponent<Collider>().enabled = 
						n23.GetComponent<Collider>().enabled = 
						n21.GetComponent<Collider>().enabled = 
						n20.GetComponent<Collider>().enabled = 
						n19.GetComponent<Collider>().enabled = 
						n18.GetComponent<Collider>().enabled = 
						n17.GetComponent<Collider>().enabled = false;
				// Timeline from this call: switch to the door camera at 1 s, door opens at 1.5 s,
				// orbit camera restored at 3.5 s.
				StartCoroutine(waitSecondForObserveCamera_Door1(1f));
			} 
			else if (tombCoreSolvedCounter2 > 10) 
			{
				tombCoreSolvedCounter2 = 2;
			}
		}
	}
	IEnumerator waitSecondToAnimateSkull(float second)
	{
		// Each coroutine in the skull chain checks activate only when it starts, before its wait.
		// If activate is false at that moment, that step and every later step are dropped.
		if (activate)
		{
			yield return new WaitForSeconds(second);
			Data.isFading = true;
			skull_Down.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			skull_Down.GetComponent<Animation>().Play("skullLaugh");
			StartCoroutine (waitSecondToSkullGoDown (1f));
		}
	}
	IEnumerator waitSecondToSkullGoDown(float second)
	{
		if (activate)
		{
			yield return new WaitForSeconds(second);
			shake = true;
			Shake();

			// The descent plays at one tenth of normal speed. The looping rumble from _audio and
			// the camera shake run alongside it.
			anim_Floor["skullGoDown"].speed = 0.1f;
			anim_Floor.Play("skullGoDown");
			_audio.Play();

			StartCoroutine (waitSecondToTombGoUp (5.5f));
		}
	}
	IEnumerator waitSecondToTombGoUp(float second)
	{
		if (activate)
		{
			yield return new WaitForSeconds(second);
			// The tomb rises at 0.3 speed. The shake stop (3.5 s) and the floor hiding (3 s) are
			// timed from this moment.
			anim_Floor2["tombGoUp"].speed = 0.3f;
			anim_Floor2.Play("tombGoUp");
			StartCoroutine(waitSecondToStopShaking(3.5f));
			StartCoroutine (waitSecondToDisableSkull (3f));
		}
	}
	IEnumerator waitSecondToStopShaking(float second)
	{
		if (activate)
		{
			yield return new WaitForSeconds(second);
			_audio.Stop();
			shake = false;
			
		}
	}
	IEnumerator waitSecondToDisableSkull(float second)
	{
		if (activate)
		{
			yield return new WaitForSeconds(second);
			// Ends the skull sequence: it clears Data.isFading, which was set when the laugh
			// began, hides the floor piece with the skull, and brings up the puzzle close-up
			// point.
			Data.isFading = false;
			floorSpecial.gameObject.SetActive (false);
			CloserPoint2.SetActive (true);
		}
	}
	IEnumerator waitSecondForObserveCamera_Door1(float second)
	{
		
		// Unlike the skull chain, the door chain does not check activate, because it switches the
		// orbit camera off itself.
		yield return new WaitForSeconds(second);
		// Audio and control move to the door camera, so only one camera and one AudioListener are
		// active at a time.
		smoothOrbitCam.setAudioEnable (false);
		smoothOrbitCam.setActivate (false);
		observeCamera_door1.GetComponent<Camera>().enabled = true;
		observeCamera_door1.GetComponent<AudioListener>().enabled = true;
		StartCoroutine (waitSecondToOpenDoor1 (.5f));
		
		
	}
	IEnumerator waitSecondToOpenDoor1(float second)
	{
		
		// Door 2's colliders are enabled here and in setTombCoreSolved, so they are usable only
		// once the puzzle is solved.
		yield return new WaitForSeconds(second);
		_audio.volume = .5f;
		_audio.PlayOneShot(Sfx.getSound("bigDoorOpen"));
		anim_door1.Play ("door1_Open");
		door2_In.GetComponent<Collider>().enabled = door2_Out.GetComponent<Collider>().enabled = true;
		StartCoroutine (waitSecondToGoBackLastCameraSystem (2f));
		
	}
	IEnumerator waitSecondToGoBackLastCameraSystem(float second)
	{
		
		// Undoes the switch made by waitSecondForObserveCamera_Door1, returning view, audio and
		// control to the orbit camera.
		yield return new WaitForSeconds(second);
		observeCamera_door1.GetComponent<AudioListener>().enabled = false;
		observeCamera_door1.GetComponent<Camera>().enabled = false;
		smoothOrbitCam.setAudioEnable (true);
		smoothOrbitCam.setActivate (true);
		
	}
	/// <summary>
	/// Records the camera pose that Update jitters around. It must run before shake is read as
	/// true, or the jitter centres on a stale pose. shake_decay is only stored here.
	/// </summary>
	void Shake()
	{
		originPosition = _camera.transform.position;
		originRotation = _camera.transform.rotation;
		shake_intensity = .0045f;
		shake_decay = 0.00002f;
	}
	private void checkChessesBottomList()
	{
		// Only the first chessListAtBottom.Count rack positions are used. With 12 pieces left on
		// the rack, positions 12 and 13 stay empty. A piece being pressed is skipped so the drag
		// is not overridden.
		for (int i = 0; i < chessListPositions.Count; i++) 
		{
			if(i < chessListAtBottom.Count)
			{
				tempChess = (Transform)chessListAtBottom[i];
				if(!tempChess.GetComponent<TouchDrag_Rigidbody>().pressing)
				{
					tempVector3 = (Vector3)chessListPositions[i];
					tempChess.localPosition = tempVector3;
				}
			}
		}
	}
	/// <summary>
	/// oneChessIsPressing tells whether any piece is pressed.
	/// </summary>
	private void checkWhichChessIsHolding()
	{
		if (!n17.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n18.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n19.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n20.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n21.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n23.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n26.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n27.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n28.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n29.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n30.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n31.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n32.GetComponent<TouchDrag_Rigidbody> ().pressing &&
		    !n33.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			oneChessIsPressing = false;
		}
		else
		{
			oneChessIsPressing = true;
		}
		// holdingChess becomes the first pressed piece in the order n17 to n33. If none is pressed
		// it keeps its old value, so a piece just let go can still have its release processed.
		if (n17.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n17;
			return;
		}
		if (n18.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n18;
			return;
		}
		if (n19.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n19;
			return;
		}
		if (n20.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n20;
			return;
		}
		if (n21.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n21;
			return;
		}
		if (n23.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n23;
			return;
		}
		if (n26.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n26;
			return;
		}
		if (n27.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n27;
			return;
		}
		if (n28.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n28;
			return;
		}
		if (n29.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n29;
			return;
		}
		if (n30.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n30;
			return;
		}
		if (n31.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n31;
			return;
		}
		if (n32.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n32;
			return;
		}
		if (n33.GetComponent<TouchDrag_Rigidbody> ().pressing) 
		{
			holdingChess = n33;
			return;
		}
	}
	private void checkAbovePositionList()
	{
		if (holdingChess != null) 
		{
			// A held piece dragged beyond ±0.25 in local x is forced to let go, which limits drags
			// to the puzzle board.
			if(holdingChess.localPosition.x > (0.25f))
			{
				holdingChess.GetComponent<TouchDrag_Rigidbody>().letGo();
			}
			else if(holdingChess.localPosition.x < (-0.25f))
			{
				holdingChess.GetComponent<TouchDrag_Rigidbody>().letGo();
			}
		
			// The release point and the releasing flag come from the piece's TouchDrag_Rigidbody.
			// The point is compared directly with the slot coordinates.
			curMousePositionWhenRelease = holdingChess.GetComponent<TouchDrag_Rigidbody>().curMousePositionWhenRelease;
			curMouseReleasing = holdingChess.GetComponent<TouchDrag_Rigidbody>().releasing;
			// The drop is judged only when no piece is pressed and the held piece reports
			// releasing. The trailing holdingChess = null then consumes the release.
			if (holdingChess != null && !oneChessIsPressing && curMouseReleasing) 
			{
				// Example: a release at (0.05, 0.40) against slot 0 at (0.049, 0.4116) gives dx
				// 0.001 < 0.015 and dy 0.0116 < 0.025, so it is inside. Against slot 4 at (0.049,
				// 0.366), dy 0.034 > 0.025, so it is outside.
				if (curMousePositionWhenRelease.x > (abovePosition [0].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [0].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [0].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [0].y + rangeY)) {
					chessInCorrectPosition0 = true;
					tempInteger = 0;
				} else if (curMousePositionWhenRelease.x < (abovePosition [0].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [0].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [0].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [0].y + rangeY)) {
					// A point strictly outside clears the flag. A point exactly on a box edge
					// matches neither test and leaves the flag as it was.
					chessInCorrectPosition0 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [1].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [1].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [1].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [1].y + rangeY)) {
					chessInCorrectPosition1 = true;
					tempInteger = 1;
				} else if (curMousePositionWhenRelease.x < (abovePosition [1].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [1].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [1].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [1].y + rangeY)) {
					chessInCorrectPosition1 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [2].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [2].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [2].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [2].y + rangeY)) {
					chessInCorrectPosition2 = true;
					tempInteger = 2;
				} else if (curMousePositionWhenRelease.x < (abovePosition [2].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [2].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [2].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [2].y + rangeY)) {
					chessInCorrectPosition2 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [3].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [3].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [3].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [3].y + rangeY)) {
					chessInCorrectPosition3 = true;
					tempInteger = 3;
				} else if (curMousePositionWhenRelease.x < (abovePosition [3].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [3].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [3].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [3].y + rangeY)) {
					chessInCorrectPosition3 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [4].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [4].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [4].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [4].y + rangeY)) {
					chessInCorrectPosition4 = true;
					tempInteger = 4;
				} else if (curMousePositionWhenRelease.x < (abovePosition [4].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [4].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [4].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [4].y + rangeY)) {
					chessInCorrectPosition4 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [5].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [5].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [5].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [5].y + rangeY)) {
					chessInCorrectPosition5 = true;
					tempInteger = 5;
				} else if (curMousePositionWhenRelease.x < (abovePosition [5].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [5].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [5].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [5].y + rangeY)) {
					chessInCorrectPosition5 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [6].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [6].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [6].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [6].y + rangeY)) {
					chessInCorrectPosition6 = true;
					tempInteger = 6;
				} else if (curMousePositionWhenRelease.x < (abovePosition [6].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [6].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [6].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [6].y + rangeY)) {
					chessInCorrectPosition6 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [7].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [7].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [7].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [7].y + rangeY)) {
					chessInCorrectPosition7 = true;
					tempInteger = 7;
				} else if (curMousePositionWhenRelease.x < (abovePosition [7].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [7].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [7].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [7].y + rangeY)) {
					chessInCorrectPosition7 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [8].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [8].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [8].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [8].y + rangeY)) {
					chessInCorrectPosition8 = true;
					tempInteger = 8;
				} else if (curMousePositionWhenRelease.x < (abovePosition [8].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [8].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [8].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [8].y + rangeY)) {
					chessInCorrectPosition8 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [9].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [9].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [9].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [9].y + rangeY)) {
					chessInCorrectPosition9 = true;
					tempInteger = 9;
				} else if (curMousePositionWhenRelease.x < (abovePosition [9].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [9].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [9].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [9].y + rangeY)) {
					chessInCorrectPosition9 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [10].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [10].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [10].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [10].y + rangeY)) {
					chessInCorrectPosition10 = true;
					tempInteger = 10;
				} else if (curMousePositionWhenRelease.x < (abovePosition [10].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [10].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [10].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [10].y + rangeY)) {
					chessInCorrectPosition10 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [11].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [11].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [11].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [11].y + rangeY)) {
					chessInCorrectPosition11 = true;
					tempInteger = 11;
				} else if (curMousePositionWhenRelease.x < (abovePosition [11].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [11].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [11].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [11].y + rangeY)) {
					chessInCorrectPosition11 = false;
				}
				if (curMousePositionWhenRelease.x > (abovePosition [12].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [12].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [12].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [12].y + rangeY)) {
					chessInCorrectPosition12 = true;
					tempInteger = 12;
				} else if (curMousePositionWhenRelease.x < (abovePosition [12].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [12].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [12].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [12].y + rangeY)) {
					chessInCorrectPosition12 = false;
				}
				
				if (curMousePositionWhenRelease.x > (abovePosition [13].x - rangeX) && curMousePositionWhenRelease.x < (abovePosition [13].x + rangeX) && 
				    curMousePositionWhenRelease.y > (abovePosition [13].y - rangeY) && curMousePositionWhenRelease.y < (abovePosition [13].y + rangeY)) {
					chessInCorrectPosition13 = true;
					tempInteger = 13;
				} else if (curMousePositionWhenRelease.x < (abovePosition [13].x - rangeX) || curMousePositionWhenRelease.x > (abovePosition [13].x + rangeX) || 
				           curMousePositionWhenRelease.y < (abovePosition [13].y - rangeY) || curMousePositionWhenRelease.y > (abovePosition [13].y + rangeY)) {
					chessInCorrectPosition13 = false;
				}
				
				// The drop landed in some slot box, so it targets slot tempInteger.
				if(chessInCorrectPosition0 || chessInCorrectPosition1 || chessInCorrectPosition2 || chessInCorrectPosition3 ||
				   chessInCorrectPosition4 || chessInCorrectPosition5 || chessInCorrectPosition6 || chessInCorrectPosition7 || 
				   chessInCorrectPosition8 || chessInCorrectPosition9 || chessInCorrectPosition10 || chessInCorrectPosition11 || 
				   chessInCorrectPosition12 || chessInCorrectPosition13) 
				{
					// First the held piece is removed from any slot it already occupied, so moving
					// it between slots frees its old one.
					for (int i = 0; i < aboveChess.Length; i++) 
					{
						if (aboveChess [i] != null && holdingChess.name.Equals (aboveChess [i].name)) 
						{
							aboveChess [i] = null;
						}
					}
					// Only an empty slot accepts the piece. It is taken off the rack list
					// (removing a piece not in the list does nothing), snapped to the slot centre
					// and recorded.
					if (aboveChess [tempInteger] == null)
					{
						chessListAtBottom.Remove (holdingChess);
						holdingChess.localPosition = abovePosition [tempInteger];
						aboveChess [tempInteger] = holdingChess;
					}
				} 
				else if(!chessInCorrectPosition0 && !chessInCorrectPosition1 && !chessInCorrectPosition2 && !chessInCorrectPosition3 &&
				        !chessInCorrectPosition4 && !chessInCorrectPosition5 && !chessInCorrectPosition6 && !chessInCorrectPosition7 && 
				        !chessInCorrectPosition8 && !chessInCorrectPosition9 && !chessInCorrectPosition10 && !chessInCorrectPosition11 && 
				        !chessInCorrectPosition12 && !chessInCorrectPosition13)
				{
					// The drop missed every slot. A piece lifted out of a slot goes back to the
					// end of the rack list, and the next snap moves it to rack position Count−1. A
					// piece that came from the rack keeps its index and snaps back.
					for (int i = 0; i < aboveChess.Length; i++) 
					{
						if (aboveChess [i] != null && holdingChess.name.Equals (aboveChess [i].name)) 
						{
							aboveChess [i] = null;
							chessListAtBottom.Add (holdingChess);
						}
					}
				}
				// Clearing the held piece ends this drop and makes Update play the put sound on
				// the next frame.
				holdingChess = null;
			}
		}
	}
}
