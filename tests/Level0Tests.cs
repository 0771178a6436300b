// Level0: the kids room from the menu, its intro and tutorial, the stations, pause, the exit, the pound machine and the inventory jobs on it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Every test builds its own Game, and Game's Dispose resets the player and deletes the temp
	/// folder, so each test starts on empty saves; Data and SceneManager keep static state, which
	/// is why the Game file turns off parallel test runs.
	/// </summary>
	public class Level0Tests
	{
		// The pound machine's stages as a player types them (at the machine's first view).
		static readonly string[] ToMachine = { "tap poundingMachine", "tap poundingMachine", "wait 4" };
		/// <summary>
		/// The close-up at CloserPoint1, then for each of the five discs a 57-pixel drag left and a
		/// 100-pixel one, each given 0.5 s to settle, and a closing 3 s; the last three entries are
		/// the fifth disc's second drag, its 0.5 s wait and the 3 s wait.
		/// </summary>
		static readonly string[] Discs = Closer("CloserPoint1").Concat(Enumerable.Range(1, 5)
			.SelectMany(i => new[] { "drag topDisc" + i + " -57 0", "wait 0.5", "drag topDisc" + i + " -100 0", "wait 0.5" })).Concat(new[] { "wait 3" }).ToArray();
		/// <summary>
		/// Opens with a pinch out because Discs ends in the CloserPoint1 close-up; its last five
		/// entries are a 0.5 s wait, roller3's final 80-pixel drag, a 6 s wait and the closing
		/// pinch out with its 2 s wait.
		/// </summary>
		static readonly string[] Rollers = new[] { "pinch -300", "wait 2" }.Concat(Closer("CloserPoint2")).Concat(new[] {
			"drag roller1 0 57", "drag roller2 0 57", "wait 0.5", "drag roller2 0 80", "drag roller3 0 57", "wait 0.5",
			"drag roller3 0 80", "wait 0.5", "drag roller3 0 57", "wait 0.5", "drag roller3 0 80", "wait 6", "pinch -300", "wait 2" }).ToArray();
		/// <summary>
		/// The first four entries reach the close-up and tap the key; the remaining three wait 4 s
		/// and pinch out.
		/// </summary>
		static readonly string[] TakeKey = Closer("CloserPoint3").Concat(new[] { "tap keyB1", "wait 4", "pinch -300", "wait 2" }).ToArray();
		/// <summary>
		/// The drop that lands the toolbar's first slot on the machine; the (500, 300) drag in the
		/// wrong-drop test misses and the key goes back.
		/// </summary>
		static readonly string[] InsertKey = Closer("CloserPoint4").Concat(new[] { "drag frame1A 200 280", "wait 1" }).ToArray();
		/// <summary>
		/// Turned left, the key reaches a percent of 100; a drag of 60 to the right instead leaves
		/// it at 0.
		/// </summary>
		static readonly string[] TurnKey = { "drag keyB1 -60 0", "wait 0.5", "drag keyB1 -60 -60", "wait 5" };

		/// <summary>
		/// Two taps, the double tap that moves the orbit camera to that point's second layer, then
		/// 2 s for the move to finish.
		/// </summary>
		static string[] Closer(string point) { return new[] { "tap " + point, "tap " + point, "wait 2" }; }

		/// <summary>
		/// First throws when nothing matches, so a missing object fails the test here; tests that
		/// expect none use Assert.Empty on FindObjectsOfType instead.
		/// </summary>
		static T Find<T>(string name = null) where T : Component
		{
			return Object.FindObjectsOfType<T>().First(c => name == null || c.name == name);
		}

		/// <summary>
		/// Looked up again on every read, so after Continue rebuilds the scene it gives the new
		/// machine, not one from before the restart.
		/// </summary>
		static PoundMachineBehavior Machine { get { return Find<PoundMachineBehavior>(); } }

		/// <summary>A new profile's New Game, through the intro.</summary>
		static void NewGame(Game game)
		{
			game.NewProfile("ann");
			// The 26 s covers the whole intro: the first test sees ModernKidsRoomAnimationFinished
			// after 0.5 + 2.5 + 23 = 26 s.
			game.Run("tap NewGame", "wait 26");
		}

		/// <summary>The intro seen, the program started again and the profile continued, at the
		/// pound machine's first view.</summary>
		static void AtMachine(Game game)
		{
			NewGame(game);
			// Continuing on a restarted session skips the intro and the tutorial, so the machine
			// is reached without tutorial steps.
			Continue(game);
			game.Run(ToMachine);
		}

		/// <summary>The program started again and the profile continued.</summary>
		static void Continue(Game game)
		{
			// A new Session on the same save folder keeps only what the profile saved.
			game.Restart();
			game.ToProfiles();
			game.Run("wait 0.2", "tap File1", "wait 0.5", "tap ContinueGame", "wait 5");
			Assert.Equal("Level0", game.Scene);
		}

		[Fact]
		public void NewGameRunsTheIntroOnceAndContinueSkipsIt()
		{
			using (var game = new Game())
			{
				game.NewProfile("ann");
				game.Run("tap NewGame", "wait 0.5");
				Assert.Equal("Level0", game.Scene);
				// Nothing starts before the camera systems are ready: the white cover stays up.
				Assert.False(Data.CameraSystemsAreReady);
				Assert.Equal(1f, Data.screenFadeInWhite.color.a);
				// 0.5 + 2.5 = 3 s after New Game the camera systems are ready and the cover is
				// gone.
				game.Run("wait 2.5");
				Assert.True(Data.CameraSystemsAreReady);
				Assert.False(Data.screenFadeInWhite.gameObject.activeSelf);
				Assert.Contains("[sound] music2", game.Output.ToString());
				Assert.False(Find<NewSwiperRotation5>().activate);

				// 3 + 23 = 26 s, the same span NewGame waits.
				game.Run("wait 23");
				Assert.True(Data.ModernKidsRoomAnimationFinished);
				string heard = game.Output.ToString();
				foreach (string sound in new[] { "tense", "laser", "whoosh_short", "drone", "transition", "music3" }) Assert.Contains("[sound] " + sound, heard);
				var tutor = Find<TutorBGBehavior>();
				Assert.True(tutor.activate && tutor.GetComponent<Image>().enabled);
				Assert.Equal("Swipe the screen to look around", tutor.t_Content.GetComponent<Text>().text);
				Assert.True(Find<NewSwiperRotation5>().activate);
				Assert.True(Find<NewSwiperRotation5>().GetComponentInChildren<Camera>().enabled);
				Assert.True(Find<Image>("frame1").enabled);

				// After the restart nothing of the intro or tutorial is built, yet the swiper and
				// the toolbar frame are live.
				Continue(game);
				Assert.Empty(Object.FindObjectsOfType<AnimationManager>());
				Assert.Empty(Object.FindObjectsOfType<TutorBGBehavior>());
				Assert.True(Find<NewSwiperRotation5>().activate);
				Assert.True(Find<Image>("frame1").enabled);
			}
		}

		[Fact]
		public void TutorialLeadsToTheTableAndBackThenToTheMachine()
		{
			using (var game = new Game())
			{
				NewGame(game);
				var tutor = Find<TutorBGBehavior>();
				var swiper = Find<NewSwiperRotation5>();
				var movement = Find<MovementScript5>();
				// A swipe that starts on the toolbar does not turn the room; one on the room does.
				game.Run("drag frame1A 40 0", "wait 1");
				// The last argument is the number of decimal places compared, so the toolbar drag
				// must leave the yaw at 0 to one place.
				Assert.Equal(0f, swiper.transform.eulerAngles.y, 1);
				game.Run("drag DoorFinal_Out -100 0", "wait 4");
				// The 100-pixel drag on the room turns the swiper to somewhere between 15° and
				// 45°.
				Assert.InRange(swiper.transform.eulerAngles.y, 15f, 45f);
				Assert.Equal(1, tutor.step);
				Assert.True(tutor.colliderForTable.activeSelf);

				// The swipe back is followed by a double tap on the table.
				game.Run("drag DoorFinal_Out 100 0", "wait 1", "tap table", "tap table", "wait 4");
				Assert.Equal(2, tutor.step);
				// Carriage returns are stripped so the trailing newline matches the plain whoosh
				// line and not whoosh_short.
				Assert.Contains("[sound] whoosh\n", game.Output.ToString().Replace("\r", ""));
				var table = (GameObject)Data.CameraSystems["CameraSystem-table"];
				Assert.True(Data.attachingSwiperCameraToOrbitCam && table.GetComponent<SmoothOrbitCam>().isActivate());
				Assert.False(swiper.GetComponentInChildren<Camera>().enabled);
				Assert.Same(table, Data.activateCamSys);

				// Pinching out plays the path back: below 97 % the swiper has the view again.
				game.Run("pinch -300");
				while (movement.percentage > 90) game.Session.Frame();
				Assert.True(swiper.GetComponentInChildren<Camera>().enabled);
				Assert.False(table.GetComponentInChildren<Camera>().enabled);
				game.Run("wait 4");
				Assert.False(Data.attachingSwiperCameraToOrbitCam || table.GetComponent<SmoothOrbitCam>().isActivate());
				Assert.True(tutor.colliderForPoundingMachine.activeSelf);

				// One tap on the door here moves the tutorial to step 3; the aisle test double
				// taps it to leave the room.
				game.Run("tap DoorFinal_Out", "wait 3");
				Assert.Equal(3, tutor.step);
				game.Run(ToMachine);
				Assert.Equal(4, tutor.step);
				Assert.Equal("Double tap on the top of the machine", tutor.t_Content.GetComponent<Text>().text);
				Assert.Same(Data.CameraSystems["CameraSystem-poundingMachine"], Data.activateCamSys);
			}
		}

		[Fact]
		public void CloserPointAndBackAndOrbit()
		{
			using (var game = new Game())
			{
				AtMachine(game);
				var orbit = Machine.smoothOrbitCam;
				Quaternion first = orbit.transform.rotation;
				// At the first layer a drag that starts on a closer point turns the orbit camera.
				game.Run("drag CloserPoint3 -200 0", "wait 0.5");
				Assert.NotEqual(first, orbit.transform.rotation);

				game.Run(Closer("CloserPoint1"));
				Assert.Equal(Data.CameraSystemState.secondLayer, orbit.cameraSystemState);
				Assert.Same(Machine.CloserPoint1, orbit.clickedTargetCloserPoint);
				Assert.True(Find<Collider>("topDisc1").enabled);
				// Pinching out returns to the first layer: the closer point's collider is back and
				// the discs no longer take input.
				game.Run("pinch -300", "wait 2");
				Assert.Equal(Data.CameraSystemState.firstLayer, orbit.cameraSystemState);
				Assert.True(Machine.CloserPoint1.GetComponent<Collider>().enabled);
				Assert.False(Find<Collider>("topDisc1").enabled);
				Assert.True(orbit.isActivate());
			}
		}

		[Fact]
		public void PauseOnTheBackKeyOnlyAndResume()
		{
			using (var game = new Game())
			{
				game.NewProfile("ann");
				// Escape 3 s into the intro does not pause; the 23 s wait then completes the 26 s
				// intro.
				game.Run("tap NewGame", "wait 3", "key Escape");
				Assert.False(Data.gamePaused);
				game.Run("wait 23");
				Continue(game);
				game.Run(ToMachine);
				// Only Escape pauses; Keypad1 leaves the game running.
				game.Run("key Keypad1");
				Assert.False(Data.gamePaused);
				game.Run("key Escape");
				Assert.True(Data.gamePaused);
				// A timeScale of 0 freezes Time.deltaTime, which is step times timeScale.
				Assert.Equal(0f, Time.timeScale);
				Assert.True(Find<SaveFilesSecurity>().gamePaused.gameObject.activeSelf);
				game.Run("tap Resume");
				Assert.False(Data.gamePaused);
				Assert.Equal(1f, Time.timeScale);
				Assert.False(Find<SaveFilesSecurity>().gamePaused.gameObject.activeSelf);
			}
		}

		[Fact]
		public void TheAisleLeadsToLevel2AndTheMenuShowsChapter1()
		{
			using (var game = new Game())
			{
				NewGame(game);
				Continue(game);
				// A double tap on the door: the scene is still Level0 after 2 s and is Level2
				// after 10 s.
				game.Run("tap DoorFinal_Out", "tap DoorFinal_Out", "wait 2");
				Assert.Equal("Level0", game.Scene);
				game.Run("wait 8");
				Assert.Equal("Level2", game.Scene);
				game.Restart();
				game.ToProfiles();
				game.Run("wait 0.2");
				// The menu's chapter text is compared exactly, leading space included.
				Assert.Equal(" @ Chapter 1", Find<Text>("Chapter1").text);
			}
		}

		[Fact]
		public void PoundMachineSolvesStageByStageAndAReloadRestoresIt()
		{
			using (var game = new Game())
			{
				AtMachine(game);
				// Every disc starts at 7, and one 57-pixel drag left moves a disc a single stop.
				Assert.All(Enumerable.Range(1, 5), i => Assert.Equal(7, Find<RotateLikeLocker>("topDisc" + i).curValue));
				game.Run(Discs);
				Assert.True(Data.poundingMachine_TopDiscSolved);
				Assert.Contains("[sound] topRollerSolved", game.Output.ToString());
				game.Run(Rollers);
				Assert.Contains("[sound] rollerTurn", game.Output.ToString());
				Assert.True(Data.poundingMachine_RollersSolved);
				game.Run(TakeKey);
				Assert.True(Data.poundingMachine_KeyB1Taken);
				Assert.Equal(new object[] { "keyB1" }, Data.toolBarBag.ToArray());
				Assert.Equal("keyB1", Find<Image>("frame1").sprite.name);
				game.Run(InsertKey);
				Assert.True(Data.poundingMachine_KeyB1Found);
				Assert.Empty(Data.toolBarBag);
				// Turned the wrong way the key stops at exactly 0 and opens nothing.
				game.Run("drag keyB1 60 0", "wait 1");
				Assert.Equal(0f, Find<RotateLikeSmooth>().percent);
				Assert.False(Data.poundingMachine_KeyB1Solved);
				game.Run(TurnKey);
				Assert.Equal(100f, Find<RotateLikeSmooth>().percent);
				Assert.True(Data.poundingMachine_KeyB1Solved);
				Assert.True(Machine.camHasBack);

				// Everything checked after the restart comes from the save: all five flags, the
				// empty bag, the hidden CloserPoint1 and the key left turned to 90° about z.
				Continue(game);
				Assert.True(Data.poundingMachine_TopDiscSolved && Data.poundingMachine_RollersSolved && Data.poundingMachine_KeyB1Taken
					&& Data.poundingMachine_KeyB1Found && Data.poundingMachine_KeyB1Solved);
				Assert.Empty(Data.toolBarBag);
				Assert.False(Machine.CloserPoint1.activeSelf);
				Transform key = Machine.transform.Find("door3").Find("keyB1");
				Assert.False(key.GetComponent<Collider>().enabled);
				Assert.Equal(90f, key.localEulerAngles.z, 2);
			}
		}

		[Fact]
		public void PoundMachineStagesWaitForTheirTurnAndTheRightCombination()
		{
			using (var game = new Game())
			{
				AtMachine(game);
				game.Run(Closer("CloserPoint2"));
				// Before the discs are solved, a drag on roller1 in its close-up reports false.
				Assert.False(game.Session.Drag("roller1", 0, 57));
				game.Run("pinch -300", "wait 2");
				// Four discs right and the fifth a stop short do not open the rollers.
				game.Run(Discs.Take(Discs.Length - 3).ToArray());
				game.Run("wait 3");
				Assert.False(Data.poundingMachine_TopDiscSolved);
				Assert.Equal(8, Find<RotateLikeLocker>("topDisc5").curValue);
				game.Run("drag topDisc5 -100 0", "wait 3");
				Assert.True(Data.poundingMachine_TopDiscSolved);
				// Rollers at 2, 3, 4 are wrong; the key stays shut in.
				game.Run(Rollers.Take(Rollers.Length - 5).ToArray());
				game.Run("wait 1");
				Assert.Equal(4, Find<RotateLikeLocker>("roller3").curValue);
				Assert.False(Data.poundingMachine_RollersSolved);
				game.Run("pinch -300", "wait 2");
				Assert.False(Find<Collider>("keyB1").enabled);
			}
		}

		[Fact]
		public void TakenKeyIsInTheBagAfterContinueSeenCloseUpAndComesHomeFromAWrongDrop()
		{
			using (var game = new Game())
			{
				AtMachine(game);
				game.Run(Discs);
				game.Run(Rollers);
				// Stops right after tapping the key, so the obtain display can be checked 0.5 s
				// later before the rest of TakeKey runs.
				game.Run(TakeKey.Take(4).ToArray());
				game.Run("wait 0.5");
				var shown = (Image)Data.Images["displayObtainObject"];
				Assert.True(shown.gameObject.activeSelf);
				Assert.Equal("keyB1", shown.sprite.name);
				game.Run(TakeKey.Skip(4).ToArray());

				// The bag is restored from the save, but frame1's sprite is only checked after
				// another second has passed.
				Continue(game);
				Assert.Equal(new object[] { "keyB1" }, Data.toolBarBag.ToArray());
				game.Run("wait 1");
				Assert.Equal("keyB1", Find<Image>("frame1").sprite.name);

				game.Run(ToMachine);
				// Tapping the slot holding the key swaps the machine's orbit camera for the object
				// view, and backToNormal swaps them back.
				game.Run("tap frame1A", "wait 1");
				var objView = Find<SmoothOrbitCam_ObjView>();
				Assert.True(objView.isActivate());
				Assert.False(Machine.smoothOrbitCam.isActivate());
				Assert.True(Data.ExDynamicObjects.transform.Find("keyB1").gameObject.activeSelf);
				game.Run("tap backToNormal", "wait 1");
				Assert.False(objView.isActivate());
				Assert.False(Data.ExDynamicObjects.transform.Find("keyB1").gameObject.activeSelf);
				Assert.True(Machine.smoothOrbitCam.isActivate());

				game.Run(Closer("CloserPoint4"));
				// Read before the wrong drop, so the slot can be checked to have come back to the
				// same position.
				Vector3 home = Find<Image>("frame1A").transform.position;
				game.Run("drag frame1A 500 300", "wait 1");
				Assert.Equal(new object[] { "keyB1" }, Data.toolBarBag.ToArray());
				Assert.False(Data.poundingMachine_KeyB1Found);
				Assert.Equal(home, Find<Image>("frame1A").transform.position);
			}
		}

		[Fact]
		public void DialReportsEachStopIncludingTheOneJustBelow360()
		{
			using (var game = new Game())
			{
				AtMachine(game);
				game.Run(Closer("CloserPoint1"));
				var disc = Find<RotateLikeLocker>("topDisc3");
				Assert.Equal(7, disc.curValue);
				// From 7, a 57-pixel drag gives 8.
				game.Run("drag topDisc3 -57 0", "wait 0.5");
				Assert.Equal(8, disc.curValue);
				// From 8, a 56-pixel drag leaves the disc between 341° and 359°, which must read
				// 1; a further 57-pixel drag then gives 2.
				game.Run("drag topDisc3 -56 0", "wait 0.5");
				Assert.InRange(disc.transform.localEulerAngles.y, 341f, 359f);
				Assert.Equal(1, disc.curValue);
				game.Run("drag topDisc3 -57 0", "wait 0.5");
				Assert.Equal(2, disc.curValue);
			}
		}
	}
}
