// Level1's second half: the pocket watch and star box, the cuckoo clock, the phono, slot machine and
// ancient phone, solved stage by stage from typed taps and drags, saved, and restored when the
// profile is chosen again; and their rules (a wrong setting does not solve, a stage waits on the
// one before it).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Level1bTests
	{
		/// <summary>A profile past the level's intro whose save holds the given flags and items (what
		/// machines not under test would have given), then Level1, ready.</summary>
		static Game Start(string flags, params string[] bag)
		{
			var game = new Game();
			game.NewProfile("ann");
			// The intro flag is put in front of the caller's names so every profile counts as past
			// Level0's intro. RemoveEmptyEntries makes Start("") set only that flag; without it
			// the empty name would make GetField return null and SetValue fail. Example: Start("a
			// b") sets ModernKidsRoomAnimationFinished, a and b to true. Each name must be a
			// static bool field on Data.
			foreach (string f in ("ModernKidsRoomAnimationFinished " + flags).Split(' ', StringSplitOptions.RemoveEmptyEntries))
				typeof(Data).GetField(f).SetValue(null, true);
			// Items enter the bag in argument order, and the tests compare the bag against arrays
			// in that order.
			Data.toolBarBag.AddRange(bag);
			// The save is written before the level loads, so the prepared flags and bag are on
			// disk as well as in Data when Level1 starts.
			SaveFilesSecurity.Save(Data.curFileName);
			// Eight seconds lets the scene load and its camera systems get ready before the first
			// tap.
			game.Run("load Level1", "wait 8");
			return game;
		}

		/// <summary>The program started again, the profile chosen and continued.</summary>
		static void Continue(Game game)
		{
			// The game is restarted and taken back to the profile screen; the short waits let the
			// file button and then the continue button appear before each is tapped.
			game.Restart();
			game.ToProfiles();
			game.Run("wait 0.2", "tap File1", "wait 0.5", "tap ContinueGame", "wait 10");
			// The saved scene name must bring the player back to Level1, or the assertions that
			// follow would not be about restored Level1 state.
			Assert.Equal("Level1", game.Scene);
		}

		/// <summary>A dial turned by steps stops (a 50-pixel drag each, up for more).</summary>
		static void Turn(Game game, string dial, int steps)
		{
			// Unlike Level1Tests' horizontal Turn, each step here is a vertical 50-pixel drag:
			// positive steps drag with dy 50, negative with dy -50. Example: Turn(game,
			// "top_disc", -3) sends "drag top_disc 0 -50" three times. Zero steps sends nothing.
			for (int i = 0; i < Math.Abs(steps); i++) game.Run("drag " + dial + " 0 " + (steps > 0 ? 50 : -50), "wait 0.4");
		}

		/// <summary>
		/// Several scene objects can share a name, as gear_Center does for its CheckWasHit and
		/// GrabIt_Rigidbody copies, so the component type picks one. With typeof(Transform) any
		/// object of that name matches. First throws if nothing matches.
		/// </summary>
		static Transform Part(string name, Type with)
		{
			return UnityEngine.Object.FindObjectsOfType<Transform>().First(t => t.name == name && t.GetComponent(with) != null);
		}

		/// <summary>
		/// SlotRound subtracts this stop from the target to get the signed number of steps to turn.
		/// </summary>
		static int Stop(string dial) { return Part(dial, typeof(RotateLikeLocker)).GetComponent<RotateLikeLocker>().curValue; }

		/// <summary>
		/// Only a clip that has reached its end exactly gives true; a clip still playing, or never
		/// played, gives false.
		/// </summary>
		static bool Ended(string part, string clip) { return Part(part, typeof(Animation)).GetComponent<Animation>()[clip].normalizedTime == 1; }

		/// <summary>The profile's file as a new run reads it.</summary>
		static void ReadBack(Game game)
		{
			// Unlike Continue, no profile is chosen and no scene is loaded, so the assertions
			// after it read only what the save file put back into Data.
			game.Restart();
			SaveFilesSecurity.Load("ANN");
		}

		[Fact]
		public void PocketWatchAndStarBoxTradeTreasureAndGearInOneSession()
		{
			using (var game = Start(""))
			{
				// As everywhere in these tests, each machine and closer point is tapped twice
				// before the wait for the camera to arrive.
				game.Run("tap pocketWatch", "tap pocketWatch", "wait 4", "tap CloserPoint3", "tap CloserPoint3", "wait 2", "tap treasure", "wait 4");
				Assert.True(Data.pocketWatch_treasureHasBeenTaken);
				Assert.Equal(new object[] { "treasure" }, Data.toolBarBag.ToArray());

				// the star box: the treasure on its disc, the disc through 1-10-7-13-4-1, four doors
				game.Run("pinch -200", "wait 2", "pinch -200", "wait 5", "tap starBox", "tap starBox", "wait 4", "tap CloserPoint1", "tap CloserPoint1", "wait 2", "drag frame1A onto treasure", "wait 4");
				// Starting from 1, the turns go +9 to 10, -3 to 7, +6 to 13, -9 to 4 and -3 back
				// to 1. This is the sequence named above.
				foreach (int steps in new[] { 9, -3, 6, -9, -3 }) Turn(game, "top_disc", steps);
				game.Run("wait 5", "pinch -200", "wait 2");
				// Each tuple names the closer point in front of a door, the prefix of its rollers,
				// and the signed steps for the _upper and _bottom dials. The loop then visits the
				// doors in this order.
				var doors = new (string point, string roller, int upper, int bottom)[] { ("CloserPoint2", "roller1", 4, -2), ("CloserPoint3", "roller2", -1, 3), ("CloserPoint4", "roller3", -2, -1), ("CloserPoint5", "roller4", 2, -3) };
				foreach (var d in doors)
				{
					game.Run("tap " + d.point, "tap " + d.point, "wait 2");
					Turn(game, d.roller + "_upper", d.upper);
					Turn(game, d.roller + "_bottom", d.bottom);
					// Five seconds after each door lets it finish opening before the next closer
					// point is tapped.
					game.Run("wait 5");
				}
				game.Run("tap CloserPoint6", "tap CloserPoint6", "wait 2", "tap gear_Center", "wait 4");
				// The first assertion covers the treasure, the disc and the first two doors. The
				// second covers the other two doors and the gear.
				Assert.True(Data.starBox_treasureFound && Data.starBox_topDiscSolved && Data.starBox_doorASolved && Data.starBox_doorBSolved);
				Assert.True(Data.starBox_doorCSolved && Data.starBox_doorDSolved && Data.starBox_gearCenterHasBeenTaken);
				Assert.Equal(new object[] { "gear_Center" }, Data.toolBarBag.ToArray());

				// back at the watch: the gear in, then its four pipes from 5-10-14-7 to 1-1-1-1
				game.Run("pinch -200", "wait 2", "pinch -200", "wait 5", "tap pocketWatch", "tap pocketWatch", "wait 4", "tap CloserPoint1", "tap CloserPoint1", "wait 2", "drag frame1A onto gear_Center", "wait 4");
				game.Run("pinch -200", "wait 2", "tap CloserPoint2", "tap CloserPoint2", "wait 2");
				// From 5-10-14-7: 5-4 gives 1 and 7-6 gives 1. 10+6 and 14+2 pass the top of their
				// dials and come round to 1.
				Turn(game, "pPipe1", -4); Turn(game, "pPipe2", 6); Turn(game, "pPipe3", 2); Turn(game, "pPipe4", -6);
				game.Run("wait 8");
				Assert.True(Data.pocketWatch_gearCenterFound && Data.pocketWatch_rollerSolved);
				Assert.Empty(Data.toolBarBag);
				// solved on the second visit: turned and zoomed, the view still leaves the watch
				game.Run("swipe 200 0", "wait 1", "pinch -200", "wait 4", "pinch -200", "wait 6");
				Assert.False(Data.attachingSwiperCameraToOrbitCam);
				Assert.False(UnityEngine.Object.FindObjectOfType<StarBoxBehavior>().CloserPoints_starBox.activeSelf);

				Continue(game);
				Assert.True(Data.pocketWatch_rollerSolved && Data.starBox_gearCenterHasBeenTaken && Data.starBox_doorDSolved);
				Assert.True(UnityEngine.Object.FindObjectOfType<PocketWatchBehavior>().closerPoint1.activeSelf);
				Assert.False(UnityEngine.Object.FindObjectOfType<StarBoxBehavior>().CloserPoints_starBox.activeSelf);
				// After the reload, the gear's CheckWasHit copy is shown in the watch, while its
				// grabbable copy stays hidden.
				Assert.True(Part("gear_Center", typeof(CheckWasHit)).GetComponent<MeshRenderer>().enabled);
				Assert.False(Part("gear_Center", typeof(GrabIt_Rigidbody)).GetComponent<MeshRenderer>().enabled);
				// Once solved, pipe 1's collider stays off after the reload, so the pipe can no
				// longer be turned.
				Assert.False(Part("pPipe1", typeof(Collider)).GetComponent<Collider>().enabled);
			}
		}

		[Fact]
		public void StarBoxDoorsWaitOnTheDiscWhichResetsOnAWrongTurnAndAReloadKeepsTheTreasure()
		{
			// The treasure is already taken from the watch and in the bag, so the star box can be
			// entered at once.
			using (var game = Start("pocketWatch_treasureHasBeenTaken", "treasure"))
			{
				game.Run("tap starBox", "tap starBox", "wait 4", "tap CloserPoint2", "tap CloserPoint2", "wait 2");
				// Door A's rollers get the same steps that open it in the test above. Because the
				// disc is not solved yet, the door's flag must stay false.
				Turn(game, "roller1_upper", 4);
				Turn(game, "roller1_bottom", -2);
				game.Run("wait 2");
				Assert.False(Data.starBox_doorASolved);

				// 1 then 10 flips the third ball; 13 instead of 7 turns it back
				game.Run("pinch -200", "wait 2", "tap CloserPoint1", "tap CloserPoint1", "wait 2", "drag frame1A onto treasure", "wait 4");
				// From 1, nine steps up reach 10, the second number of the code.
				Turn(game, "top_disc", 9);
				game.Run("wait 1");
				Assert.True(Ended("ball3", "ball3_flip"));
				// Three steps up reach 13 instead of going down to 7, so the ball flips back.
				Turn(game, "top_disc", 3);
				game.Run("wait 1");
				Assert.True(Ended("ball3", "ball3_flipBack"));
				game.Run("wait 5");
				// After the wrong turn neither the disc nor door A is solved, even though door A's
				// rollers were set earlier.
				Assert.False(Data.starBox_topDiscSolved || Data.starBox_doorASolved);

				Continue(game);
				Transform treasure = Part("treasure", typeof(CheckWasHit));
				// The treasure placed on the disc survives the reload: its CheckWasHit copy is
				// visible and parented to top_disc.
				Assert.True(treasure.GetComponent<MeshRenderer>().enabled && treasure.parent.name == "top_disc");
				Assert.False(Data.starBox_topDiscSolved);
			}
		}

		[Fact]
		public void CuckooClockTakesTheFaceAndItsThirdCloserPointLeadsToTheGiraffe()
		{
			using (var game = Start("crab_ClockFaceTaken", "clock_face"))
			{
				game.Run("tap cuckooClock", "tap cuckooClock", "wait 4", "tap CloserPoint3", "tap CloserPoint3");
				// Game.Output records the refused tap, so the test can tell that closer point 3 is
				// out of reach before the face is in.
				Assert.Contains("cannot reach CloserPoint3", game.Output.ToString());
				game.Run("tap CloserPoint1", "tap CloserPoint1", "wait 2", "drag frame1A onto clock_face", "wait 9");
				Assert.True(Data.cuckooClock_clockFaceFound);
				Assert.Empty(Data.toolBarBag);
				// Putting the face in shows the clock's hour hand.
				Assert.True(Part("hour", typeof(MeshRenderer)).GetComponent<MeshRenderer>().enabled);

				game.Run("pinch -200", "wait 2", "tap CloserPoint3", "tap CloserPoint3", "wait 4");
				Assert.True(UnityEngine.Object.FindObjectOfType<GiraffeBehavior>() != null);
				// The third closer point now leads to the giraffe's room. Its behaviour is in the
				// scene, and the small room's orbit camera is active.
				Assert.True(((GameObject)Data.CameraSystems["CameraSystem-smallRoom"]).GetComponent<SmoothOrbitCam>().isActivate());
				Assert.False(Data.cuckooClock_birdDoorSolved);

				// Reading the file back shows that the face's flag was saved.
				ReadBack(game);
				Assert.True(Data.cuckooClock_clockFaceFound);
			}
		}

		[Fact]
		public void CuckooBirdDoorWaitsOnTheFaceAndAReloadShowsItsDoorsClosed()
		{
			// The flags come as one space-separated string, and the items as separate arguments.
			using (var game = Start("crab_ClockFaceTaken giraffe_MagicTableKnobTaken giraffe_PhonoSpeakerTaken", "clock_face", "knob", "speaker"))
			{
				game.Run("tap cuckooClock", "tap cuckooClock", "wait 4");
				// With the knob and speaker already taken but no face in, the bird door is not
				// solved. Once the face is in, both flags are true.
				Assert.False(Data.cuckooClock_birdDoorSolved);
				game.Run("tap CloserPoint1", "tap CloserPoint1", "wait 2", "drag frame1A onto clock_face", "wait 4");
				Assert.True(Data.cuckooClock_clockFaceFound && Data.cuckooClock_birdDoorSolved);
				Assert.True(Ended("leftDoor", "cuckoo_Left_Close") && Ended("rightDoor", "cuckoo_Right_Close"));

				Continue(game);
				Assert.True(Ended("leftDoor", "cuckoo_Left_Close") && Ended("rightDoor", "cuckoo_Right_Close"));
				Assert.False(Ended("leftDoor", "cuckoo_Left_Open"));
				Assert.False(UnityEngine.Object.FindObjectOfType<CuckooClockBehavior>().closerPoint3.activeSelf);
			}
		}

		/// <summary>A code for each digit the slot machine shows: its big roller, its three top
		/// rollers (the first of the code's table), and the buttons of its bits.</summary>
		static readonly int[][] SlotCodes =
		{
			new[] { 1, 3, 6, 9 }, new[] { 10, 4, 4, 4 }, new[] { 9, 5, 7, 10 }, new[] { 8, 5, 5, 8 }, new[] { 7, 6, 9, 4 },
			new[] { 6, 7, 5, 8 }, new[] { 5, 7, 3, 9 }, new[] { 4, 5, 4, 4 }, new[] { 3, 3, 9, 9 }, new[] { 2, 1, 4, 8 },
		};

		/// <summary>
		/// The order matches the columns of SlotCodes: column 0 is the big roller, and columns 1 to
		/// 3 are the top rollers.
		/// </summary>
		static readonly string[] SlotRollers = { "rollerBig", "rollerA_Top", "rollerA_Top1", "rollerA_Top2" };

		/// <summary>One round: the digit shown read off the machine, its code set, the handle
		/// pulled to its end (most of the way, then the last bit as the finger stops).</summary>
		static void SlotRound(Game game, int digit)
		{
			game.Run("tap CloserPoint3", "tap CloserPoint3", "wait 2");
			// Each roller turns by its target minus its current stop, so a round works from
			// wherever the last round left the rollers. Example: digit 2 needs rollerBig at 9;
			// from a stop of 4 that is five steps up. A negative difference turns it down.
			for (int i = 0; i < 4; i++) Turn(game, SlotRollers[i], SlotCodes[digit][i] - Stop(SlotRollers[i]));
			// The digit's set bits are tapped from 8 down to 1. Digit 6 taps btn4 then btn2; digit
			// 0 taps no button.
			foreach (int bit in new[] { 8, 4, 2, 1 }) if ((digit & bit) != 0) game.Run("tap btn" + bit, "wait 0.3");
			// The handle is dragged most of the way, then given a last short drag.
			game.Run("drag handle -300 0", "wait 0.6", "drag handle -13 0", "wait 6");
		}

		static int ShownDigit()
		{
			// The number shown is the first direct child of "numbers" other than "bk" whose
			// renderer is on, and its name is read as an int. Parsing fails if that name is not
			// digits, and First fails if no such child is shown.
			return int.Parse(Part("numbers", typeof(Transform)).Cast<Transform>().First(t => t.name != "bk" && t.GetComponent<MeshRenderer>().enabled).name);
		}

		[Fact]
		public void PhonoSlotMachineAndAncientPhonePassBatteryAndHandleInOneSession()
		{
			using (var game = Start("pocketWatch_treasureHasBeenTaken pocketWatch_gearCenterFound pocketWatch_rollerSolved horse_scrollTaken shark_phonoHandlerTaken giraffe_PhonoSpeakerTaken", "scroll", "handler", "speaker"))
			{
				// the phono: its code 9-6-5-5 from 4-3-8-1, the battery, the switch, the button and
				// starter, the shark's handler and the giraffe's speaker
				game.Run("tap phono", "tap phono", "wait 4", "tap CloserPoint1", "tap CloserPoint1", "wait 2");
				// From 4-3-8-1: 4+5 gives 9, 3+3 gives 6, 8-3 gives 5 and 1+4 gives 5, the code
				// 9-6-5-5.
				Turn(game, "roller_1", 5); Turn(game, "roller_2", 3); Turn(game, "roller_3", -3); Turn(game, "roller_4", 4);
				game.Run("wait 3", "tap battery_collider", "wait 4", "drag switch -300 0", "wait 0.6", "drag switch -300 0", "wait 7");
				game.Run("tap CloserPoint2", "tap CloserPoint2", "wait 2", "tap button", "wait 2", "tap magicTable_Starter", "wait 4");
				game.Run("pinch -200", "wait 2", "tap CloserPoint4", "tap CloserPoint4", "wait 2", "drag frame1A onto handler", "wait 8");
				game.Run("pinch -200", "wait 2", "tap CloserPoint3", "tap CloserPoint3", "wait 2", "drag frame1A onto speaker", "wait 4");
				Assert.True(Data.phono_rollersSolved && Data.phono_batteryTaken && Data.phono_switchOn && Data.phono_buttonPressed);
				Assert.True(Data.phono_magicTableStarterTaken && Data.phono_handlerFound && Data.phono_speakerFound && Data.phono_level1Solved);
				// The scroll, handler and speaker have been used up; the battery and the starter
				// taken from the phono remain.
				Assert.Equal(new object[] { "battery", "magicTable_Starter" }, Data.toolBarBag.ToArray());

				// through the gate to the slot machine: the battery in, three rounds, the drawer's handle
				game.Run("pinch -200", "wait 5", "tap gate_In", "tap gate_In", "wait 6", "tap slotMachine", "tap slotMachine", "wait 4");
				game.Run("tap CloserPoint1", "tap CloserPoint1", "wait 2", "drag frame1A onto battery", "wait 5");
				// The digit is read afresh before each round, since the machine shows a new one
				// after each coin; three rounds drop coins 1 to 3.
				for (int coin = 0; coin < 3; coin++) SlotRound(game, ShownDigit());
				game.Run("wait 4", "tap CloserPoint2", "tap CloserPoint2", "wait 2", "tap handler2", "wait 4");
				Assert.True(Data.slotMachine_batteryFound && Data.slotMachine_coin1Down && Data.slotMachine_coin2Down && Data.slotMachine_coin3Down);
				Assert.True(Data.slotMachine_drawerOpen && Data.slotMachine_actientPhoneHandleTaken);
				Assert.Equal(new object[] { "magicTable_Starter", "handler2" }, Data.toolBarBag.ToArray());

				// back through the gate, turned left to the ancient phone: the handle on, cranked round
				game.Run("pinch -200", "wait 2", "pinch -200", "wait 5", "tap gate_Out", "tap gate_Out", "wait 6", "drag pocketWatch 280 0", "wait 1", "tap acientPhone", "tap acientPhone", "wait 4");
				// Here the bag holds the starter first and the handle second, so the drag starts
				// from frame2A.
				game.Run("tap CloserPoint1", "tap CloserPoint1", "wait 2", "drag frame2A onto handler2", "wait 2");
				game.Run("drag handler2 0 150", "wait 0.6", "drag handler2 0 150", "wait 0.6", "drag handler2 0 150", "wait 8");
				Assert.True(Data.acientPhone_Handler2Found && Data.acientPhone_Handler2Spun);
				Assert.Empty(Data.toolBarBag);

				ReadBack(game);
				Assert.True(Data.phono_level1Solved && Data.slotMachine_actientPhoneHandleTaken && Data.acientPhone_Handler2Spun);
			}
		}

		[Fact]
		public void PocketWatchPipesWaitOnTheGearAndAWrongSettingDoesNotSolve()
		{
			using (var game = Start("starBox_gearCenterHasBeenTaken", "gear_Center"))
			{
				game.Run("tap pocketWatch", "tap pocketWatch", "wait 4", "tap CloserPoint2", "tap CloserPoint2", "wait 2");
				// Pipe 4 at 7-5 gives 2, not 1. It is set before the gear is in, and the watch
				// stays unsolved.
				Turn(game, "pPipe1", -4); Turn(game, "pPipe2", 6); Turn(game, "pPipe3", 2); Turn(game, "pPipe4", -5);
				game.Run("pinch -200", "wait 2", "tap CloserPoint1", "tap CloserPoint1", "wait 2", "drag frame1A onto gear_Center", "wait 4");
				Assert.True(Data.pocketWatch_gearCenterFound);
				Assert.False(Data.pocketWatch_rollerSolved);
				game.Run("pinch -200", "wait 2", "tap CloserPoint2", "tap CloserPoint2", "wait 2");
				// One more step down brings pipe 4 to 1. The solve happens on this turn, with the
				// gear already in.
				Turn(game, "pPipe4", -1);
				game.Run("wait 1");
				Assert.True(Data.pocketWatch_rollerSolved);
			}
		}

		[Fact]
		public void PhonoWrongCodeDoesNotOpenItsSwitchStaysOffOnceOnAndAReloadKeepsTheCode()
		{
			using (var game = Start("pocketWatch_gearCenterFound pocketWatch_rollerSolved horse_scrollTaken", "scroll"))
			{
				game.Run("tap phono", "tap phono", "wait 4", "tap CloserPoint1", "tap CloserPoint1", "wait 2");
				// roller_4 at 1+3 gives 4, not 5, so the code is not solved. One more step solves
				// it at once, with no wait.
				Turn(game, "roller_1", 5); Turn(game, "roller_2", 3); Turn(game, "roller_3", -3); Turn(game, "roller_4", 3);
				Assert.False(Data.phono_rollersSolved);
				Turn(game, "roller_4", 1);
				Assert.True(Data.phono_rollersSolved);
				game.Run("wait 3", "tap battery_collider", "wait 4", "drag switch -300 0", "wait 0.6", "drag switch -300 0", "wait 7");
				Assert.True(Data.phono_switchOn);
				Collider switchCollider = Part("switch", typeof(RotateLikeSmooth)).GetComponent<Collider>();
				// Once the switch is on, its collider is off, so it cannot be turned back.
				Assert.False(switchCollider.enabled);

				Continue(game);
				// The restored dials read back through Stop match the code 9-6-5-5.
				Assert.Equal(new[] { 9, 6, 5, 5 }, new[] { "roller_1", "roller_2", "roller_3", "roller_4" }.Select(Stop));
				Assert.False(Part("switch", typeof(RotateLikeSmooth)).GetComponent<Collider>().enabled);
				// The battery taken from the phono is still in the bag after the reload.
				Assert.Equal(new object[] { "battery" }, Data.toolBarBag.ToArray());
			}
		}

		[Fact]
		public void PhonoGateViewEndsWhileAnItemIsLookedAtCloseUp()
		{
			using (var game = Start("pocketWatch_rollerSolved shark_phonoHandlerTaken phono_rollersSolved phono_batteryTaken phono_switchOn", "handler", "KeyBody"))
			{
				// the handler in, then the key body looked at close up while the gate opens
				game.Run("tap phono", "tap phono", "wait 4", "tap CloserPoint4", "tap CloserPoint4", "wait 2", "drag frame1A onto handler", "wait 0.5", "tap frame1A", "wait 8");
				Camera gate = UnityEngine.Object.FindObjectOfType<PhonoBehavior>().ObserveCamera_gate;
				SmoothOrbitCam phono = ((GameObject)Data.CameraSystems["CameraSystem-phono"]).GetComponent<SmoothOrbitCam>();
				// During the close-up neither the gate camera nor the phono's orbit camera is
				// active. Leaving the close-up turns the orbit camera back on.
				Assert.False(gate.enabled || phono.isActivate());
				game.Run("tap backToNormal", "wait 1");
				Assert.True(phono.isActivate());
			}
		}

		[Fact]
		public void SlotMachineWrongCodeDropsNoCoinAndAReloadGoesOnToTheNextCoin()
		{
			using (var game = Start("pocketWatch_rollerSolved phono_rollersSolved phono_batteryTaken phono_switchOn", "battery"))
			{
				game.Run("tap gate_In", "tap gate_In", "wait 6", "tap slotMachine", "tap slotMachine", "wait 4");
				game.Run("tap CloserPoint1", "tap CloserPoint1", "wait 2", "drag frame1A onto battery", "wait 5");
				Assert.True(Data.slotMachine_batteryFound);
				// The two sound lines must come next to each other, in this order, when the
				// battery goes in.
				Assert.Contains("[sound] buttonPush" + Environment.NewLine + "[sound] metalChain", game.Output.ToString());
				int digit = ShownDigit();
				// Before any coin has dropped, the digit shown is between 0 and 3.
				Assert.InRange(digit, 0, 3);
				// The handle is pulled without any code being set, so no coin must drop.
				game.Run("tap CloserPoint3", "tap CloserPoint3", "wait 2", "drag handle -300 0", "wait 0.6", "drag handle -13 0", "wait 6");
				Assert.False(Data.slotMachine_coin1Down);
				game.Run("pinch -200", "wait 2");
				SlotRound(game, digit);
				Assert.True(Data.slotMachine_coin1Down);

				Continue(game);
				Assert.True(Data.slotMachine_coin1Down);
				// The battery's cell is still shown in the slot machine after the reload.
				Assert.True(UnityEngine.Object.FindObjectOfType<SlotMachineBehavior>().transform.Find("battery/battery/cell").GetComponent<MeshRenderer>().enabled);
				Assert.False(Data.slotMachine_coin2Down);
				// The next coin's digit, shown after the first coin, is between 4 and 6.
				Assert.InRange(ShownDigit(), 4, 6);
			}
		}

		[Fact]
		public void AncientPhoneCrankWaitsOnTheHandleAndAReloadKeepsTheDoorOpen()
		{
			using (var game = Start("pocketWatch_rollerSolved slotMachine_actientPhoneHandleTaken", "handler2"))
			{
				game.Run("drag pocketWatch 280 0", "wait 1", "tap acientPhone", "tap acientPhone", "wait 4", "tap CloserPoint1", "tap CloserPoint1", "wait 2");
				// Cranking before the handle is placed does nothing, so the spun flag stays false.
				game.Run("drag handler2 0 150", "wait 0.6", "drag handler2 0 150", "wait 0.6", "drag handler2 0 150", "wait 2");
				Assert.False(Data.acientPhone_Handler2Spun);
				game.Run("drag frame1A onto handler2", "wait 2", "drag handler2 0 150", "wait 0.6", "drag handler2 0 150", "wait 0.6", "drag handler2 0 150", "wait 8");
				Assert.True(Data.acientPhone_Handler2Found && Data.acientPhone_Handler2Spun);
				Assert.True(Ended("finalDoor", "finalDoor_Open"));

				Continue(game);
				Transform handle = Part("handler2", typeof(RotateLikeSmooth));
				Assert.True(handle.GetComponent<MeshRenderer>().enabled);
				// Once the handle has been spun, it is still shown after the reload, but its
				// collider is off.
				Assert.False(handle.GetComponent<Collider>().enabled);
				Assert.True(Ended("finalDoor", "finalDoor_Open"));
				Assert.False(UnityEngine.Object.FindObjectOfType<AcientPhoneBehavior>().closerPoint1.activeSelf);
			}
		}
	}
}
