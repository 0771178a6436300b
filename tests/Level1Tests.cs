// Level1: the scene loads and becomes ready, the swiper travels the camera paths to a machine's
// orbit camera and back, the finish path leaves for Level4, and the magic table, its crab and the
// key's close-up are solved stage by stage from typed taps and drags, saved and restored.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Level1Tests
	{
		static SmoothOrbitCam Orbit(string x) { return ((GameObject)Data.CameraSystems["CameraSystem-" + x]).GetComponent<SmoothOrbitCam>(); }

		static bool Flag(string name) { return (bool)typeof(Data).GetField(name).GetValue(null); }

		/// <summary>A profile whose save holds what other machines of the level would have given
		/// (flags set true, items in the bag), then Level1 loaded and ready.</summary>
		static Game Level1(string[] flags, params string[] bag)
		{
			var game = new Game();
			game.NewProfile("ann");
			// Level1 comes after Level0's intro
			Data.ModernKidsRoomAnimationFinished = true;
			foreach (string f in flags) typeof(Data).GetField(f).SetValue(null, true);
			foreach (string item in bag) Data.toolBarBag.Add(item);
			SaveFilesSecurity.Save(Data.curFileName);
			game.Run("load Level1", "wait 8");
			return game;
		}

		static void Turn(Game game, string dial, int steps)
		{
			for (int i = 0; i < Mathf.Abs(steps); i++) game.Run("drag " + dial + " " + (steps > 0 ? "-59.8" : "59.8") + " 0", "wait 0.6");
		}

		/// <summary>Through the magic table's closer point into the small room, then each handle
		/// turned to its end with two drags.</summary>
		static void Room(Game game, string closerPoint, params string[] handles)
		{
			game.Run("tap magicTable", "tap magicTable", "wait 4", "tap " + closerPoint, "tap " + closerPoint, "wait 4");
			foreach (string part in handles)
				game.Run("drag " + part + " -100 0", "wait 0.6", "drag " + part + " -100 0", "wait 2");
		}

		/// <summary>Door A's dials from 2-7-2 to 8-2-6, after the starter is in, and the crab room behind it.</summary>
		static void OpenDoorA(Game game)
		{
			// the starter that the phono gives, dropped on the table
			Data.removeableObjects["magicTable_Starter"] = new GameObject("magicTable_Starter").transform;
			game.Run("tap magicTable", "tap magicTable", "wait 4", "tap CloserPoint1", "tap CloserPoint1", "wait 2", "drag frame1A onto magicTable_Starter", "wait 6");
			game.Run("tap CloserPoint2", "tap CloserPoint2", "wait 2");
			Turn(game, "roller_Left", -2);
			Turn(game, "roller_Middle", 3);
			Turn(game, "roller_Right", 4);
			game.Run("wait 5");
		}

		[Fact]
		public void LevelBecomesReadyAndTheSwiperTravelsToAMachineAndBack()
		{
			using (var game = Level1(new string[0]))
			{
				Assert.True(Data.CameraSystemsAreReady);
				Camera swiper = Data.swiperCamera.GetComponentInChildren<Camera>();
				game.Run("tap magicTable", "tap magicTable", "wait 4");
				Assert.True(Data.attachingSwiperCameraToOrbitCam);
				Assert.True(Orbit("magicTable").isActivate());
				Assert.False(swiper.enabled);
				// back along the path: the swiper takes over from 97 % down, while still on the way
				game.Run("pinch -200", "wait 0.1");
				Assert.True(Data.curCamPathIsPlaying);
				Assert.True(swiper.enabled);
				Assert.False(Data.attachingSwiperCameraToOrbitCam);
				game.Run("wait 4");
				Assert.False(Orbit("magicTable").isActivate());
				Assert.True(swiper.enabled);
				game.Run("tap starBox", "tap starBox", "wait 4");
				Assert.True(Orbit("starBox").isActivate());
			}
		}

		[Fact]
		public void OnceThePocketWatchIsSolvedTheHubLeadsAlongTheSecondPaths()
		{
			using (var game = Level1(new[] { "pocketWatch_rollerSolved" }))
			{
				Assert.Equal("entrance2", Data.curCameraPath.name);
				game.Run("tap phono", "tap phono", "wait 4");
				Assert.Equal("phono2", Data.curCameraPath.name);
				Assert.True(Orbit("phono").isActivate());
				// left and flown to again: the trip turned its collider off, leaving turns it on
				game.Run("pinch -200", "wait 5", "tap phono", "tap phono", "wait 4");
				Assert.True(Orbit("phono").isActivate());
			}
		}

		[Fact]
		public void ThroughTheGateAndBackThenTheFinishPathSavesAndLoadsLevel4()
		{
			using (var game = Level1(new[] { "phono_batteryTaken", "phono_switchOn" }))
			{
				game.Run("tap gate_In", "tap gate_In", "wait 4");
				Assert.Equal("slotMachine_360", Data.curCameraPath.name);
				game.Run("tap gate_Out", "tap gate_Out", "wait 4", "tap finalDoorCollider", "tap finalDoorCollider", "wait 6");
				Assert.Equal("Level4", game.Scene);
				Assert.Equal("Level4", Data.sceneInFile);
			}
		}

		[Fact]
		public void MagicTableStarterAndDoorA()
		{
			using (var game = Level1(new[] { "phono_magicTableStarterTaken" }, "magicTable_Starter"))
			{
				OpenDoorA(game);
				Assert.True(Data.magicTable_magicTableStarterFound);
				Assert.True(Data.magicTable_DoorA_R_Solved);
				Assert.Empty(Data.toolBarBag);
			}
		}
	
		[Fact]
		public void DoorADialsWaitForTheStarterAndAWrongCodeLeavesItShut()
		{
			using (var game = Level1(new[] { "phono_magicTableStarterTaken" }))
			{
				Table(game, "CloserPoint2");
				Assert.False(Object.FindObjectsOfType<RotateLikeLocker>().First(r => r.name == "roller_Left").GetComponent<Collider>().enabled);
			}
			using (var game = Level1(new[] { "phono_magicTableStarterTaken", "magicTable_magicTableStarterFound" }))
			{
				game.Run("tap magicTable", "tap magicTable", "wait 4", "tap CloserPoint2", "tap CloserPoint2", "wait 2");
				Turn(game, "roller_Left", -2);
				Turn(game, "roller_Middle", 3);
				Turn(game, "roller_Right", 3);
				game.Run("wait 3");
				Assert.False(Data.magicTable_DoorA_R_Solved);
			}
		}

		[Fact]
		public void CrabBehindDoorAGivesTheClockFaceAndIsRestoredOnReload()
		{
			using (var game = Level1(new[] { "phono_magicTableStarterTaken", "magicTable_magicTableStarterFound", "magicTable_DoorA_R_Solved" }))
			{
				Room(game, "CloserPoint8", "leftFinger", "crabLeftArm", "rightFinger", "crabRightArm");
				Assert.True(Orbit("smallRoom").isActivate());
				Assert.True(Data.crab_CoverOpened);
				game.Run("tap CloserPoint1", "tap CloserPoint1", "wait 2", "tap clock_face", "wait 4", "pinch -200", "wait 3", "pinch -200", "wait 5");
				Assert.True(Data.crab_ClockFaceTaken);
				Assert.Equal(new object[] { "clock_face" }, Data.toolBarBag.ToArray());
				Assert.True(Orbit("magicTable").isActivate());
				Assert.True(Data.magicTable_DoorA_L_Solved);

				game.Restart();
				game.ToProfiles();
				game.Run("tap File1", "wait 2", "tap ContinueGame", "wait 8");
				Assert.Equal("Level1", game.Scene);
				Assert.True(Data.crab_ClockFaceTaken && Data.crab_LeftArmSolved && Data.magicTable_DoorA_L_Solved);
				Assert.False(Object.FindObjectOfType<MagicTableBehavior>().closerPoint8.activeSelf);
				Assert.Equal(new object[] { "clock_face" }, Data.toolBarBag.ToArray());
			}
		}
	
		[Fact]
		public void SharkBehindDoorCGivesThePhonoHandler()
		{
			using (var game = Level1(new[] { "magicTable_keyBodySolved", "magicTable_TableSolved", "magicTable_DoorC_R_Solved" }))
			{
				Room(game, "CloserPoint10", "tail", "nose");
				Assert.True(Data.shark_tailSolved && Data.shark_noseSolved);
				game.Run("tap CloserPoint3", "tap CloserPoint3", "wait 2", "tap handler", "wait 4", "pinch -200", "wait 3", "pinch -200", "wait 5");
				Assert.True(Data.shark_phonoHandlerTaken);
				Assert.Equal(new object[] { "handler" }, Data.toolBarBag.ToArray());
				Assert.True(Data.magicTable_DoorC_L_Solved);
			}
		}

		[Fact]
		public void HorseBehindDoorBGivesTheScrollOnlyAfterItsRoller()
		{
			using (var game = Level1(new[] { "magicTable_knobFound", "magicTable_knobSolved", "magicTable_DoorB_R_Solved" }))
			{
				Room(game, "CloserPoint9", "generalHandler", "tail");
				Assert.True(Data.horse_sliderSolved && Data.horse_tailSolved);
				game.Run("drag roller 22.3 0", "wait 2");
				Assert.False(Data.horse_rollerSolved);
				game.Run("drag roller 22.3 0", "wait 0.6", "drag roller 22.3 0", "wait 3");
				Assert.True(Data.horse_rollerSolved);
				game.Run("tap CloserPoint2", "tap CloserPoint2", "wait 2", "tap scroll", "wait 2");
				Assert.True(Data.horse_scrollTaken);
			}
		}
	
		/// <summary>Each "name dx dy" dragged in turn, with time between for the part to let go.</summary>
		static void Drags(Game game, params string[] drags)
		{
			foreach (string d in drags) game.Run("drag " + d, "wait 0.6");
			game.Run("wait 3");
		}

		static void Table(Game game, string closerPoint)
		{
			game.Run("tap magicTable", "tap magicTable", "wait 4", "tap " + closerPoint, "tap " + closerPoint, "wait 3");
		}

		[Fact]
		public void KeyFromTheDrawerIsSetInItsCloseUpThenTurnedInTheTable()
		{
			using (var game = Level1(new[] { "phono_switchOn" }))
			{
				Table(game, "CloserPoint12");
				game.Run("tap KeyBody", "wait 4", "tap frame1A", "wait 3");
				Assert.True(Data.magicTable_keyBodyTaken);
				Assert.True(Object.FindObjectOfType<SmoothOrbitCam_ObjView>().isActivate());
				Drags(game, "leftSide 81.3 0", "leftSide 81.3 0", "rightSide -81.3 0");
				Assert.False(Data.keyBody_passed);
				Drags(game, "rightSide -81.3 0");
				Assert.True(Data.keyBody_passed);
				game.Run("tap backToNormal", "wait 2", "pinch -200", "wait 2", "tap CloserPoint5", "tap CloserPoint5", "wait 3", "drag frame1A onto KeyBody", "wait 3");
				Assert.True(Data.magicTable_keyBodyFound);
				Assert.Empty(Data.toolBarBag);
				Drags(game, "keyBody2 -100 0", "keyBody2 -100 0");
				Assert.True(Data.magicTable_keyBodySolved);
			}
		}

		[Fact]
		public void CardsInTheirTriangleThenDoorC()
		{
			using (var game = Level1(new[] { "phono_switchOn", "magicTable_keyBodyTaken", "magicTable_keyBodyFound", "magicTable_keyBodySolved" }))
			{
				Table(game, "CloserPoint11");
				// cards leave the bottom row from its end (the rest move left when one goes)
				Drags(game, "poker9 -82.3 47.5", "poker7 -24 192.4", "poker6 -24.3 145.5", "poker4 -49 46.8", "poker1 173.9 48.9");
				Assert.False(Data.magicTable_TableSolved);
				Drags(game, "poker3 146.9 97.9");
				Assert.True(Data.magicTable_TableSolved);
				game.Run("tap CloserPoint7", "tap CloserPoint7", "wait 2");
				Drags(game, "roller_Left2 59.8 0", "roller_Left2 59.8 0", "roller_Left2 57.8 0", "roller_Middle2 -59.8 0");
				Turn(game, "roller_Right2", 4);
				game.Run("wait 3");
				Assert.True(Data.magicTable_DoorC_R_Solved);
			}
		}

		[Fact]
		public void KnobFromTheGiraffeTurnedThenDoorB()
		{
			using (var game = Level1(new[] { "giraffe_MagicTableKnobTaken" }, "knob"))
			{
				Table(game, "CloserPoint6");
				// the knob's place is locked until the knob is in
				Drags(game, "knob -100 0", "knob -100 0");
				game.Run("drag frame1A onto knob", "wait 2");
				Assert.True(Data.magicTable_knobFound);
				Assert.False(Data.magicTable_knobSolved);
				Drags(game, "knob -100 0", "knob -100 0");
				Assert.True(Data.magicTable_knobSolved);
				game.Run("tap CloserPoint4", "tap CloserPoint4", "wait 2");
				Turn(game, "roller_Left1", -4);
				Turn(game, "roller_Middle1", -2);
				Drags(game, "roller_Right1 59.8 0", "roller_Right1 59.8 0", "roller_Right1 57.8 0");
				Assert.True(Data.magicTable_DoorB_R_Solved);
			}
		}
	
		[Fact]
		public void GiraffeNeckHeadAndBodyThenTheSpeakerAndTheKnob()
		{
			using (var game = Level1(new[] { "cuckooClock_clockFaceFound" }))
			{
				// into the giraffe's room as the cuckoo clock's closer point 3 leads there (that
				// machine comes with host/Level1OtherMachines.cs): the model shown, the clock's camera handed to the room's
				game.Run("tap cuckooClock", "tap cuckooClock", "wait 4");
				var giraffe = (GameObject)Data.GameObjectInSmallRoom[0];
				giraffe.GetComponent<GiraffeBehavior>().activateCount = 0;
				giraffe.SetActive(true);
				Orbit("cuckooClock").setCamera_AudioEnable(false);
				Orbit("cuckooClock").setActivate(false);
				Orbit("smallRoom").setActivate(true);
				Orbit("smallRoom").setCamera_AudioEnable(true);
				game.Run("wait 3", "tap CloserPoint_neck", "tap CloserPoint_neck", "wait 2");
				// the head is locked until the neck is solved
				Drags(game, "head -100 0", "head -100 0");
				Assert.Equal(0, Object.FindObjectsOfType<RotateLikeSmooth>().First(r => r.name == "head").percent);
				Drags(game, "generalHandler3 -100 0", "generalHandler3 -100 0", "head -100 0", "head -100 0");
				Assert.True(Data.giraffe_NeckSliderSolved && Data.giraffe_HeadSolved);
				// the speaker behind the back door is locked until the body is solved
				game.Run("tap CloserPoint_body", "tap CloserPoint_body", "wait 2", "tap speaker", "wait 1");
				Assert.Empty(Data.toolBarBag);
				Drags(game, "generalHandler2 -100 0", "generalHandler2 -100 0");
				Assert.True(Data.giraffe_BodySliderSolved);
				game.Run("tap CloserPoint4", "tap CloserPoint4", "wait 2", "tap speaker", "wait 4", "tap knob", "wait 2");
				Assert.True(Data.giraffe_PhonoSpeakerTaken && Data.giraffe_MagicTableKnobTaken);
				Assert.Equal(new object[] { "speaker", "knob" }, Data.toolBarBag.ToArray());
			}
		}
	}
}
