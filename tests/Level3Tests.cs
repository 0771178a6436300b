// Level3: the scene loads and becomes ready, the swiper travels between stations and hands over to
// the machines' orbit cameras and back, the exit to Level1, and the machines along the item chain.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Tests drive Level3 through the Game's scripted commands ("load", "wait", "tap", "drag",
	/// "pinch") and then check the static Data flags, the toolbar bag and what Game.Saved reports.
	/// The helpers look scene objects up by name on each use. Tests for a later machine start from
	/// a profile seeded with the flags and items the earlier machines leave, instead of playing the
	/// whole chain again.
	/// </summary>
	public class Level3Tests
	{
		/// <summary>
		/// Looked up on every read rather than cached, so it follows whatever scene is loaded at
		/// that moment.
		/// </summary>
		static MovementScript3 Mover { get { return Object.FindObjectOfType<MovementScript3>(); } }
		/// <summary>
		/// Tests compare this transform's position with station coordinates. For example, it sits
		/// at (0,1.5,0) once the level is ready and at (0,1.5,40) after Door1_In.
		/// </summary>
		static Transform Rig { get { return Mover.cameraParentForSwiper.transform; } }
		/// <summary>
		/// Passing true lets GetComponentInChildren return a camera on an inactive child. The tests
		/// read its enabled flag to see whether the swiper or an orbit camera has the view.
		/// </summary>
		static Camera SwiperCamera { get { return Rig.GetComponentInChildren<Camera>(true); } }
		/// <summary>
		/// Orbit camera systems are named "CameraSystem-" plus the machine's name, so
		/// Orbit("kichenTable") finds "CameraSystem-kichenTable". First throws when nothing
		/// matches, which fails the test.
		/// </summary>
		static SmoothOrbitCam Orbit(string x) { return Object.FindObjectsOfType<SmoothOrbitCam>().First(s => s.name == "CameraSystem-" + x); }

		/// <summary>Level3 for the profile ann, ready, the swiper at station 1 and the chapter
		/// title gone.</summary>
		static Game Level3()
		{
			var game = new Game();
			game.NewProfile("ann");
			// At 0.5 s the camera systems are not yet ready, and by 3 s they are (see the first
			// test). Waiting 5.5 s puts every test past that point and past the chapter title.
			game.Run("load Level3", "wait 5.5");
			return game;
		}

		/// <summary>Level3 for ann, whose saved profile holds the given solved flags and toolbar
		/// items (what the machines before this one in the chain leave).</summary>
		static Game Level3(string[] solved, params string[] bag)
		{
			var game = new Game();
			game.NewProfile("ann");
			// Each name must be a public static field of Data, so it is set with a null target.
			// GetField returns null for an unknown name, and the SetValue call then throws,
			// failing the test during setup.
			foreach (string flag in solved) typeof(Data).GetField(flag).SetValue(null, true);
			// Items are appended in the given order. Later tests assert the bag's exact order, and
			// that order also decides which item sits in frame1A and which in frame2A.
			Data.toolBarBag.AddRange(bag);
			// Writes the profile under the upper-case key "ANN" (the same key the exit test checks
			// with ProfileFile) before the load, so the level starts from the seeded flags and
			// items.
			SaveFilesSecurity.Save("ANN");
			game.Run("load Level3", "wait 5.5");
			return game;
		}

		/// <summary>A double tap on a closer point, and the flight there, once the taken item's
		/// pop-up has faded and the camera stands still; from another closer point, a pinch back to
		/// the machine's first view before.</summary>
		static void Zoom(Game game, string closerPoint)
		{
			// Runs single frames until no fade or camera transit is in progress. The 300-frame cap
			// keeps a flag that stays set from hanging the test; after the cap the helper carries
			// on anyway.
			for (int i = 0; i < 300 && (Data.isFading || Data.transiting); i++) game.Session.Frame();
			// A closer point's collider is tapped from the machine's first view. So when an orbit
			// camera already stands at its second layer, one pinch out first brings it back. This
			// is also why calling Zoom twice with the same closer point leaves and then re-enters
			// it.
			if (Object.FindObjectsOfType<SmoothOrbitCam>().Any(o => o.isActivate() && o.cameraSystemState == Data.CameraSystemState.secondLayer))
				game.Run("pinch -300", "wait 2");
			// Two taps form the double tap that travels; ASingleTapDoesNotTravel shows that one
			// tap alone does not. The 1 s wait covers the flight in.
			game.Run("tap " + closerPoint, "tap " + closerPoint, "wait 1");
		}

		/// <summary>Turns a dial up a step at a time, as a player would until it shows the number
		/// (or the machine locks it, solved).</summary>
		static void TurnTo(Game game, string machine, string dial, int value)
		{
			// Filtering by IsChildOf the machine is needed because dial names such as innerRoller
			// and outerRoller occur in both piscesBox and pillar.
			var locker = Object.FindObjectsOfType<RotateLikeLocker>().First(l => l.name == dial && l.transform.IsChildOf(Machine(machine)));
			// Each drag moves the dial 60 pixels up. The loop stops as soon as curValue matches,
			// once the dial's collider is disabled (solved and locked), or after 30 drags, so a
			// dial that never reaches the value cannot loop forever.
			for (int i = 0; i < 30 && locker.curValue != value && locker.GetComponent<Collider>().enabled; i++)
				game.Run("drag " + dial + " 0 60", "wait 0.5");
		}

		/// <summary>
		/// Machines are root objects. The parent == null check keeps a child with the same name
		/// from being picked.
		/// </summary>
		static Transform Machine(string name) { return Object.FindObjectsOfType<Transform>().First(t => t.name == name && t.parent == null); }

		/// <summary>Pinches out, once the pop-up has faded, until back with the swiper.</summary>
		static void Leave(Game game)
		{
			// The same settle wait as in Zoom, so the pinch does not land during a fade or a
			// flight.
			for (int i = 0; i < 300 && (Data.isFading || Data.transiting); i++) game.Session.Frame();
			// From a closer point one pinch returns to the machine's first view and the next
			// returns to the swiper. The loop allows three pinches, 3 s apart, and stops once no
			// orbit camera is active.
			for (int i = 0; i < 3 && Object.FindObjectsOfType<SmoothOrbitCam>().Any(o => o.isActivate()); i++) game.Run("pinch -300", "wait 3");
		}

		/// <summary>A double tap on a door or a machine's path collider, and the trip.</summary>
		static void Fly(Game game, string name)
		{
			// The 4 s wait covers the whole flight, so the next assertion or tap sees the rig at
			// rest.
			game.Run("tap " + name, "tap " + name, "wait 4");
		}

		[Fact]
		public void LoadsBecomesReadyAndFliesToTheFirstStation()
		{
			// A bare Game without a profile, so the test can observe the level partway through its
			// startup.
			using (var game = new Game())
			{
				game.Run("load Level3", "wait 0.5");
				Assert.False(Data.CameraSystemsAreReady);
				// At 0.5 s the rig still stands at its start, 20 units behind (0,1.5,0), where it
				// stands once ready.
				Assert.Equal(new Vector3(0, 1.5f, -20), Rig.position);
				game.Run("wait 2.5");
				Assert.True(Data.CameraSystemsAreReady);
				// Once ready, ten orbit camera systems are registered with Data.
				Assert.Equal(10, Data.CameraSystems.Count);
				Assert.Equal(new Vector3(0, 1.5f, 0), Rig.position);
				Assert.True(Mover.ableToSwipe);
				// Output collects the logged lines; the level's music shows up there as "[sound]
				// music3".
				Assert.Contains("[sound] music3", game.Output.ToString());
			}
		}

		[Fact]
		public void StationsAMachineAndBack()
		{
			using (var game = Level3())
			{
				// Each _In door moves the rig forward and the matching _Out door moves it back.
				// Door1_In takes (0,1.5,0) to (0,1.5,40), Door2_In then moves it 40 along -x, and
				// flying the two _Out doors in reverse order retraces both steps.
				Fly(game, "Door1_In");
				Assert.Equal(new Vector3(0, 1.5f, 40), Rig.position);
				Fly(game, "Door2_In");
				Assert.Equal(new Vector3(-40, 1.5f, 40), Rig.position);
				Fly(game, "Door2_Out");
				Assert.Equal(new Vector3(0, 1.5f, 40), Rig.position);
				Fly(game, "Door1_Out");
				Assert.Equal(new Vector3(0, 1.5f, 0), Rig.position);

				// At the kitchen table its orbit camera takes over, and the manager sees it active.
				Fly(game, "path-kichenTable");
				SmoothOrbitCam kitchen = Orbit("kichenTable");
				Assert.True(kitchen.isActivate());
				Assert.False(SwiperCamera.enabled);
				// Identity check: Data.activateCamSys holds the orbit system's own GameObject, not
				// a copy.
				Assert.Same(kitchen.gameObject, Data.activateCamSys);
				Assert.Equal("Camera-kichenTable", Data.activateCamera.name);

				// Pinching out at its first view plays the path back and hands over to the swiper.
				game.Run("pinch -300", "wait 3");
				Assert.False(kitchen.isActivate());
				Assert.False(kitchen.GetComponentInChildren<Camera>().enabled);
				Assert.True(SwiperCamera.enabled);
				Assert.Equal(new Vector3(0, 1.5f, 0), Rig.position);
				Assert.True(Mover.ableToSwipe);
			}
		}

		[Fact]
		public void ASingleTapDoesNotTravel()
		{
			using (var game = Level3())
			{
				// One tap and a full 3 s wait leave the rig where it was.
				game.Run("tap Door1_In", "wait 3");
				Assert.Equal(new Vector3(0, 1.5f, 0), Rig.position);
			}
		}

		[Fact]
		public void TheExitDroneSavesAndLoadsLevel1()
		{
			using (var game = Level3())
			{
				Fly(game, "Door1_In");
				// Door3_In is taken from (0,1.5,40); DoorFinal_Out then leaves the level.
				Fly(game, "Door3_In");
				Fly(game, "DoorFinal_Out");
				game.Run("wait 3");
				Assert.Equal("Level1", game.Scene);
				// Leaving the level wrote the profile file under the upper-case key.
				Assert.True(File.Exists(game.ProfileFile("ANN")));
			}
		}
	
		[Fact]
		public void MicroscopeGivesTheDrillerKey()
		{
			using (var game = Level3())
			{
				Fly(game, "Door1_In");
				Fly(game, "path-microscope");
				// From the microscope's first view the tap does not take the key; only after
				// flying to CloserPoint5 does it.
				game.Run("tap drillerKey");
				Assert.False(Data.microscope_DrillerKeyTaken);
				Zoom(game, "CloserPoint5");
				game.Run("tap drillerKey", "wait 0.5");
				Assert.True(Data.microscope_DrillerKeyTaken);
				Assert.Contains("drillerKey", Data.toolBarBag.Cast<string>());
				// Game.Saved checks the saved profile, so this proves the flag was written to
				// disk, not only set in Data.
				Assert.True(Game.Saved("microscope_DrillerKeyTaken"));
			}
		}

		[Fact]
		public void KitchenTableGivesTheBigFrameOnceTheMicroscopeOpenedIt()
		{
			// With microscope_RollersSolved seeded, the kitchen table hands over bigFrame2; no
			// item needs to be in the bag.
			using (var game = Level3(new[] { "microscope_RollersSolved" }))
			{
				// The kitchen table's path is reached from the starting station, with no door
				// flown first.
				Fly(game, "path-kichenTable");
				Zoom(game, "CloserPoint1");
				game.Run("tap bigFrame2", "wait 0.5");
				Assert.True(Data.kitchenTable_BigFrame2Taken);
				Assert.Contains("bigFrame2", Data.toolBarBag.Cast<string>());
				Assert.True(Game.Saved("kitchenTable_BigFrame2Taken"));
			}
		}

		[Fact]
		public void PictureFrameTakesTheBigFrameAndGivesKey3()
		{
			using (var game = Level3(new[] { "microscope_RollersSolved", "kitchenTable_BigFrame2Taken" }, "bigFrame2"))
			{
				Fly(game, "path-pictureFrame");
				Zoom(game, "CloserPoint1");
				// bigFrame2 is the only item, so it sits in frame1A; dragging it onto its place
				// uses it up.
				game.Run("drag frame1A onto bigFrame2", "wait 3");
				Assert.True(Data.pictureFrame_BigFrame2Found);
				Assert.DoesNotContain("bigFrame2", Data.toolBarBag.Cast<string>());
				Zoom(game, "CloserPoint4");
				game.Run("tap key3", "wait 0.5");
				Assert.True(Data.pictureFrame_Key3Taken);
				Assert.Contains("key3", Data.toolBarBag.Cast<string>());
				Assert.True(Game.Saved("pictureFrame_BigFrame2Found"));
				Assert.True(Game.Saved("pictureFrame_Key3Taken"));
			}
		}
	
		[Fact]
		public void MicroscopeTakesTheLensShowsThePaperAndOpensTheSpecialTable()
		{
			// Seeds the microscope's earlier stage and the shelf's lens, with "lens" as the only
			// item.
			using (var game = Level3(new[] { "microscope_DrillerKeyTaken", "shelf_ConvexLensFound" }, "lens"))
			{
				Fly(game, "Door1_In");
				Fly(game, "path-microscope");
				Zoom(game, "CloserPoint1");
				game.Run("drag frame1A onto lens", "wait 2");
				Assert.True(Data.microscope_LensFound);
				// The lens was the only item, so placing it empties the bag.
				Assert.Empty(Data.toolBarBag);

				// Through the scope: the arrows slide the paper until its numbers line up.
				Zoom(game, "CloserPoint2");
				// CloserPoint2 hands over to the smallRoom orbit system (the view through the
				// scope), not to a closer view of the microscope.
				Assert.True(Orbit("smallRoom").isActivate());
				// Two presses right and two down line the numbers up. After the 3 s wait, the view
				// is back with the microscope's orbit camera.
				game.Run("drag Btn_ArrowRight 0 0", "drag Btn_ArrowRight 0 0", "drag Btn_ArrowDown 0 0", "drag Btn_ArrowDown 0 0", "wait 3");
				Assert.True(Data.paper_paperPass);
				Assert.True(Orbit("microscope").isActivate());
				Assert.True(Data.microscope_NumbersSolved);

				Zoom(game, "CloserPoint3");
				TurnTo(game, "microscope", "roller1", 6);
				TurnTo(game, "microscope", "roller2", 8);
				TurnTo(game, "microscope", "roller3", 9);
				TurnTo(game, "microscope", "roller4", 6);
				game.Run("wait 1");
				Assert.True(Data.microscope_RollersSolved);
				// Each stage's flag must also have reached the saved profile.
				foreach (string flag in new[] { "microscope_LensFound", "paper_paperPass", "microscope_NumbersSolved", "microscope_RollersSolved" })
					Assert.True(Game.Saved(flag));
			}
		}
	
		[Fact]
		public void RoundTableDrawerGivesTheRightSlider()
		{
			using (var game = Level3())
			{
				// The round table lies behind Door1_In and then Door3_In.
				Fly(game, "Door1_In");
				Fly(game, "Door3_In");
				Fly(game, "path-roundTable");
				Zoom(game, "CloserPoint1");
				// One tap opens drawer3; the 2 s wait lets it finish opening before the flag is
				// checked.
				game.Run("tap drawer3", "wait 2");
				Assert.True(Data.roundTable_Drawer3Solved);
				Zoom(game, "CloserPoint2");
				game.Run("tap sliderRight", "wait 0.5");
				Assert.True(Data.roundTable_SliderRightTaken);
				Assert.Contains("sliderRight", Data.toolBarBag.Cast<string>());
				Assert.True(Game.Saved("roundTable_Drawer3Solved"));
				Assert.True(Game.Saved("roundTable_SliderRightTaken"));
			}
		}
	
		[Fact]
		public void PiscesBoxTakesBothSlidersAndGivesKey1()
		{
			using (var game = Level3(new[] { "roundTable_Drawer3Solved", "roundTable_SliderRightTaken" }, "sliderRight"))
			{
				Fly(game, "Door1_In");
				Fly(game, "Door2_In");
				Fly(game, "path-piscesBox");
				Zoom(game, "CloserPoint2");
				// Dragging the side cover 200 pixels left uncovers sliderLeft, and the tap in the
				// same Run takes it.
				game.Run("drag sideCover -200 0", "tap sliderLeft", "wait 0.5");
				Assert.True(Data.piscesBox_LeftSliderTaken);
				// The seeded sliderRight comes first and the newly taken sliderLeft is appended
				// after it.
				Assert.Equal(new[] { "sliderRight", "sliderLeft" }, Data.toolBarBag.Cast<string>());

				Zoom(game, "CloserPoint1");
				TurnTo(game, "piscesBox", "innerRoller", 1);
				TurnTo(game, "piscesBox", "outerRoller", 1);
				// The 3 s wait gives the rollers time to be checked as solved after the last turn.
				game.Run("wait 3");
				Assert.True(Data.piscesBox_TopRollerSolved);

				// Zoom to the same closer point again: it first pinches back to the first view and
				// then flies in.
				Zoom(game, "CloserPoint1");
				// With the bag [sliderRight, sliderLeft], frame2A holds sliderLeft. Once that is
				// placed, sliderRight is the only item left and sits in frame1A.
				game.Run("drag frame2A onto sliderLeft", "wait 0.5", "drag frame1A onto sliderRight", "wait 0.5");
				Assert.True(Data.piscesBox_LeftSliderFound);
				Assert.True(Data.piscesBox_RightSliderFound);
				Assert.Empty(Data.toolBarBag);
				// The sliders are pushed in opposite directions, 300 pixels up and 300 down.
				game.Run("drag sliderLeft 0 300", "drag sliderRight 0 -300", "wait 2");
				Assert.True(Data.piscesBox_LeftSliderSolved);
				Assert.True(Data.piscesBox_RightSliderSolved);
				Assert.True(Data.piscesBox_BothSlidersSolved);
				// Solved while still held, both sliders are locked in place all the same.
				foreach (var slider in Machine("piscesBox").GetComponentsInChildren<TranslateStartEnd>().Where(t => t.name == "sliderLeft" || t.name == "sliderRight"))
					Assert.True(slider.GetComponent<Rigidbody>().isKinematic && !slider.GetComponent<Collider>().enabled);

				Zoom(game, "CloserPoint3");
				game.Run("tap key1", "wait 0.5");
				Assert.True(Data.piscesBox_Key1Taken);
				// Both sliders were used up, so key1 is the only item.
				Assert.Equal(new[] { "key1" }, Data.toolBarBag.Cast<string>());
				foreach (string flag in new[] { "piscesBox_LeftSliderTaken", "piscesBox_TopRollerSolved", "piscesBox_BothSlidersSolved", "piscesBox_Key1Taken" })
					Assert.True(Game.Saved(flag));
			}
		}
	
		/// <summary>
		/// The piscesBox stages up to taking key1, all solved; later tests seed from these.
		/// </summary>
		static readonly string[] pisces1To8 = { "piscesBox_LeftSliderTaken", "piscesBox_TopRollerSolved", "piscesBox_LeftSliderFound", "piscesBox_RightSliderFound",
			"piscesBox_LeftSliderSolved", "piscesBox_RightSliderSolved", "piscesBox_BothSlidersSolved", "piscesBox_Key1Taken" };

		[Fact]
		public void PillarTakesKey1GivesKey2AndTheCoinAndGivesKey1Back()
		{
			// key1 is the only item carried to the pillar, so it sits in frame1A.
			using (var game = Level3(pisces1To8, "key1"))
			{
				Fly(game, "Door1_In");
				// The pillar stands behind, turned to by a swipe.
				game.Run("drag path-microscope -490 0", "wait 2");
				Fly(game, "path-pillar");
				Zoom(game, "CloserPoint1");
				game.Run("drag frame1A onto key1", "wait 1");
				Assert.True(Data.pillar_Key1Found);
				// The key, now in the key hole, turns it.
				game.Run("drag key1 -150 0", "wait 0.5", "drag key1 -150 0", "wait 0.5", "drag key1 -150 0", "wait 2");
				Assert.True(Data.pillar_Key1Solved);

				// F, E, R, W and X, each held down in turn; a letter out of turn lets them all up.
				Zoom(game, "CloserPoint2");
				game.Run("tap circle_F");
				Zoom(game, "CloserPoint4");
				game.Run("tap circle_W");
				// W out of turn has let circle_F up again, as its PressRigidbody's pressDown
				// shows, so the full sequence starts again from F.
				Assert.False(Object.FindObjectsOfType<PressRigidbody>().First(p => p.name == "circle_F").pressDown);
				// Each letter sits under its own closer point, so every tap is preceded by a Zoom
				// there.
				Zoom(game, "CloserPoint2");
				game.Run("tap circle_F");
				Zoom(game, "CloserPoint4");
				game.Run("tap circle_E");
				Zoom(game, "CloserPoint3");
				game.Run("tap circle_R");
				Zoom(game, "CloserPoint4");
				game.Run("tap circle_W");
				Zoom(game, "CloserPoint5");
				game.Run("tap circle_X", "wait 3");
				Assert.True(Data.pillar_AlphaSolved);

				Zoom(game, "CloserPoint6");
				game.Run("tap key2", "wait 0.5");
				Assert.True(Data.pillar_Key2Taken);
				Zoom(game, "CloserPoint7");
				// The center, inner and outer rollers are each turned to 1, then the test waits 3
				// s for the solve.
				TurnTo(game, "pillar", "centerRoller", 1);
				TurnTo(game, "pillar", "innerRoller", 1);
				TurnTo(game, "pillar", "outerRoller", 1);
				game.Run("wait 3");
				Assert.True(Data.pillar_BaguaSolved);
				Zoom(game, "CloserPoint7");
				// The 6 s wait covers what follows taking the coin; the next check finds the cover
				// closed and key1 ready to take again.
				game.Run("tap coin", "wait 6");
				Assert.True(Data.pillar_CoinTaken);
				// key2 and the coin are appended in the order they were taken.
				Assert.Equal(new[] { "key2", "coin" }, Data.toolBarBag.Cast<string>());

				// The cover closes and key1 pops out again, for the pisces box.
				Zoom(game, "CloserPoint1");
				game.Run("tap key1", "wait 0.5");
				Assert.True(Data.pillar_Key1Taken);
				Assert.Equal(new[] { "key2", "coin", "key1" }, Data.toolBarBag.Cast<string>());
				// Taken, the key is gone from the cover: nothing is left there to tap.
				Assert.False(game.Session.Tap("key1"));
				foreach (string flag in new[] { "pillar_Key1Found", "pillar_Key1Solved", "pillar_AlphaSolved", "pillar_Key2Taken", "pillar_BaguaSolved", "pillar_CoinTaken", "pillar_Key1Taken" })
					Assert.True(Game.Saved(flag));
			}
		}
	
		[Fact]
		public void PiscesBoxTakesTheCoinAndKey1AndGivesTheScroll()
		{
			// Seeds the piscesBox and pillar stages that leave the coin and key1 in hand.
			using (var game = Level3(pisces1To8.Concat(new[] { "pillar_Key1Found", "pillar_Key1Solved", "pillar_AlphaSolved", "pillar_BaguaSolved", "pillar_CoinTaken", "pillar_Key1Taken" }).ToArray(), "coin", "key1"))
			{
				Fly(game, "Door1_In");
				Fly(game, "Door2_In");
				Fly(game, "path-piscesBox");
				Zoom(game, "CloserPoint4");
				// The coin is the first item, so it sits in frame1A.
				game.Run("drag frame1A onto coin", "wait 2");
				Assert.True(Data.piscesBox_CoinFound);
				Zoom(game, "CloserPoint5");
				// With the coin used, key1 is now the only item and sits in frame1A.
				game.Run("drag frame1A onto key1", "wait 1");
				Assert.True(Data.piscesBox_Key1Found);
				// As at the pillar, three 150-pixel drags to the left, with waits between them,
				// turn the placed key.
				game.Run("drag keySpinner -150 0", "wait 0.5", "drag keySpinner -150 0", "wait 0.5", "drag keySpinner -150 0", "wait 2");
				Assert.True(Data.piscesBox_Key1Solved);
				Zoom(game, "CloserPoint6");
				// On a system whose numbers take a decimal comma the handles are solved all the same.
				var comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
				comma.NumberFormat.NumberDecimalSeparator = ",";
				System.Globalization.CultureInfo.CurrentCulture = comma;
				game.Run("drag slider2_Left -100 0", "drag slider2_Right -100 0", "wait 1");
				Assert.True(Data.piscesBox_HandlersSolved);
				// The extra wait comes before the tap on scroll2, and the tap takes it.
				game.Run("wait 1", "tap scroll2", "wait 0.5");
				Assert.True(Data.piscesBox_ScrollTaken);
				// The coin and key1 were used, so only the scroll is left.
				Assert.Equal(new[] { "scroll2" }, Data.toolBarBag.Cast<string>());
				foreach (string flag in new[] { "piscesBox_CoinFound", "piscesBox_Key1Found", "piscesBox_Key1Solved", "piscesBox_HandlersSolved", "piscesBox_ScrollTaken" })
					Assert.True(Game.Saved(flag));
			}
		}
	
		[Fact]
		public void ShelfFromTheStickToTheSunnyKey()
		{
			// The bag order is scroll2, key2, drillerKey.
			using (var game = Level3(new[] { "piscesBox_ScrollTaken", "pillar_Key2Taken", "microscope_DrillerKeyTaken" }, "scroll2", "key2", "drillerKey"))
			{
				Fly(game, "Door1_In");
				Fly(game, "Door2_In");
				Fly(game, "path-shelf");
				Zoom(game, "CloserPoint1");
				// One 150-pixel drag to the left solves the stick.
				game.Run("drag stick -150 0", "wait 1");
				Assert.True(Data.shelf_StickSolved);

				// The code from the scroll: 9, 5, 2, 7.
				Zoom(game, "CloserPoint2");
				game.Run("drag numPad1 0 189", "drag numPad2 0 90", "drag numPad3 0 20", "drag numPad4 0 140", "wait 1");
				Assert.True(Data.shelf_Digit4Solved);
				// Entering the code used up scroll2; key2 and drillerKey remain, in their seeded
				// order.
				Assert.Equal(new[] { "key2", "drillerKey" }, Data.toolBarBag.Cast<string>());

				Zoom(game, "CloserPoint3");
				// key2 is now first, so it sits in frame1A. Once placed, two upward drags of 150
				// pixels turn it.
				game.Run("drag frame1A onto key2", "wait 1", "drag key2 0 150", "wait 0.5", "drag key2 0 150", "wait 2");
				Assert.True(Data.shelf_Key2Found);
				Assert.True(Data.shelf_Key2Solved);
				Zoom(game, "CloserPoint4");
				// The two top rollers are turned to 4 and 5, then the test waits 3 s for the
				// solve.
				TurnTo(game, "shelf", "top_Roller1", 4);
				TurnTo(game, "shelf", "top_Roller2", 5);
				game.Run("wait 3");
				Assert.True(Data.shelf_TwoRollerSolved);
				Zoom(game, "CloserPoint5");
				// After key2 was used, drillerKey is the only item and sits in frame1A.
				game.Run("drag frame1A onto drillerKey", "wait 2");
				Assert.True(Data.shelf_DrillerKeyFound);
				Zoom(game, "CloserPoint6");
				// The three middle rollers are turned to 5, 3 and 6 in turn.
				TurnTo(game, "shelf", "mid_Roller1", 5);
				TurnTo(game, "shelf", "mid_Roller2", 3);
				TurnTo(game, "shelf", "mid_Roller3", 6);
				game.Run("wait 3");
				Assert.True(Data.shelf_ThreeRollerSolved);
				Zoom(game, "CloserPoint7");
				// Tapping the lens takes it into the bag, even though the flag's name says
				// "Found".
				game.Run("tap lens", "wait 0.5");
				Assert.True(Data.shelf_ConvexLensFound);
				Zoom(game, "CloserPoint8");
				// r_Roller1 through r_Roller5 are each turned to 1.
				for (int i = 1; i <= 5; i++) TurnTo(game, "shelf", "r_Roller" + i, 1);
				game.Run("wait 3");
				Assert.True(Data.shelf_Circle5Solved);
				Zoom(game, "CloserPoint9");
				game.Run("tap sunnyKey", "wait 0.5");
				Assert.True(Data.shelf_SunKeyFound);
				// drillerKey was used; the lens and sunnyKey are appended in the order they were
				// taken.
				Assert.Equal(new[] { "lens", "sunnyKey" }, Data.toolBarBag.Cast<string>());
				foreach (string flag in new[] { "shelf_StickSolved", "shelf_Digit4Solved", "shelf_Key2Solved", "shelf_TwoRollerSolved", "shelf_DrillerKeyFound", "shelf_ThreeRollerSolved", "shelf_ConvexLensFound", "shelf_Circle5Solved", "shelf_SunKeyFound" })
					Assert.True(Game.Saved(flag));
			}
		}
	
		[Fact]
		public void SunnyKeyOpensInTheCloseUpAndBecomesSunnyKey2()
		{
			using (var game = Level3(new[] { "shelf_SunKeyFound" }, "sunnyKey"))
			{
				// The picture frame's path is reached from the starting station.
				Fly(game, "path-pictureFrame");
				// Tapping frame1A opens the close-up of the held item. The 1.5 s wait lets it open
				// before the button is tapped.
				game.Run("tap frame1A", "wait 1.5", "tap sunnyKeyButton", "wait 0.5");
				Assert.True(Data.sunnyKey_ButtonPressed);
				// Pressing the button swaps sunnyKey for sunnyKey2 in the bag; no item is added.
				Assert.Equal(new[] { "sunnyKey2" }, Data.toolBarBag.Cast<string>());
				// each press turns it: shut again, then open
				game.Run("wait 0.5", "tap sunnyKeyButton", "wait 1");
				Assert.Equal(new[] { "sunnyKey" }, Data.toolBarBag.Cast<string>());
				game.Run("tap sunnyKeyButton", "wait 1");
				Assert.Equal(new[] { "sunnyKey2" }, Data.toolBarBag.Cast<string>());
				// backToNormal closes the close-up, and the picture frame's orbit camera is still
				// the active one.
				game.Run("tap backToNormal", "wait 1");
				Assert.True(Orbit("pictureFrame").isActivate());
				Assert.True(Game.Saved("sunnyKey_ButtonPressed"));
				// After the close-up, the bag keeps the state of the last press.
				Assert.Equal(new[] { "sunnyKey2" }, Data.toolBarBag.Cast<string>());
			}
		}

		[Fact]
		public void WingGivesTheDiamondInTheCloseUp()
		{
			using (var game = Level3(new[] { "roundTable_WingsTaken" }, "wing"))
			{
				// taken before the load, the wing no longer shows on the round table
				Transform wing = Object.FindObjectsOfType<Transform>().First(t => t.name == "wing" && t.parent.name == "drawer1");
				// Every renderer under the wing is disabled; none is left enabled.
				Assert.DoesNotContain(wing.GetComponentsInChildren<Renderer>(), r => r.enabled);
				Fly(game, "path-pictureFrame");
				// In the close-up of the wing, tapping the diamond takes it.
				game.Run("tap frame1A", "wait 1.5", "tap diamond", "wait 0.5");
				Assert.True(Data.wing_DiamondTaken);
				// The wing is replaced by the diamond; the bag holds only the diamond.
				Assert.Equal(new[] { "diamond" }, Data.toolBarBag.Cast<string>());
				Assert.True(Game.Saved("wing_DiamondTaken"));
				Assert.Equal(new[] { "diamond" }, Data.toolBarBag.Cast<string>());
			}
		}
	
		[Fact]
		public void LastMechanismTakesCompassAndDiamondAndMakesTheXKey()
		{
			// Seeds every shelf stage before the stamps, plus the wing and diamond stages, with
			// the diamond in hand.
			using (var game = Level3(shelf1To12.Concat(new[] { "roundTable_WingsTaken", "wing_DiamondTaken" }).ToArray(), "diamond"))
			{
				Fly(game, "Door1_In");
				// CompassFromTheShelf begins with Door2_In, so Door1_In must be flown first.
				CompassFromTheShelf(game);
				// Back with the swiper at (-40,1.5,40). Door2_Out then returns to (0,1.5,40), from
				// where Door3_In is flown.
				Leave(game);
				Fly(game, "Door2_Out");
				Fly(game, "Door3_In");
				Fly(game, "path-lastMechanism");
				Zoom(game, "CloserPoint1");
				// The close-up, opened during the wait, does not stop the cover and the diamond holder.
				game.Run("drag frame2A onto compass", "tap frame1A", "wait 1.5", "tap backToNormal", "wait 3");
				Assert.True(Data.lastMechanism_CompassFound);
				// The logged rustedDoor2 sound shows the cover went on opening even though the
				// close-up was opened during the wait.
				Assert.Contains("[sound] rustedDoor2", game.Output.ToString());
				Zoom(game, "CloserPoint3");
				// With the compass used, the diamond is the only item and sits in frame1A.
				game.Run("drag frame1A onto diamond", "wait 2");
				Assert.True(Data.lastMechanism_DiamondFound);
				Zoom(game, "CloserPoint2");
				game.Run("tap xBottom", "wait 0.5");
				Zoom(game, "CloserPoint4");
				game.Run("tap xTop", "wait 0.5");
				Assert.True(Data.lastMechanism_XBottomTaken && Data.lastMechanism_XTopTaken);
				// Both halves are appended in the order they were taken.
				Assert.Equal(new[] { "xBottom", "xTop" }, Data.toolBarBag.Cast<string>());
				Zoom(game, "CloserPoint5");
				// After xBottom is placed, xTop is the only item and so moves into frame1A.
				game.Run("drag frame1A onto xBottom", "wait 0.5", "drag frame1A onto xTop", "wait 1");
				Assert.True(Data.lastMechanism_XBottomFound && Data.lastMechanism_XTopFound);
				game.Run("tap xKey", "wait 0.5");
				Assert.True(Data.lastMechanism_XKeyTaken);
				// Both halves were used up; only the assembled xKey remains.
				Assert.Equal(new[] { "xKey" }, Data.toolBarBag.Cast<string>());
				foreach (string flag in new[] { "lastMechanism_CompassFound", "lastMechanism_DiamondFound", "lastMechanism_XBottomFound", "lastMechanism_XTopFound", "lastMechanism_XKeyTaken" })
					Assert.True(Game.Saved(flag));
			}
		}
	
		/// <summary>The sliding stones' taps that solve them from their start (found by a breadth-first search).</summary>
		static readonly string[] stoneTaps = ("2 1 6 2 7 3 2 7 1 0 4 5 3 1 0 4 5 0 4 6 7 4 0 3").Split(' ').Select(n => n == "0" ? "jiugongge" : "jiugongge" + n).ToArray();

		[Fact]
		public void RoundTableFromKey3ToTheExitDoor()
		{
			// Seeds the round table's first stages and what the picture frame, shelf, sunny key
			// and last mechanism leave, with key3, sunnyKey2 and xKey in hand.
			using (var game = Level3(new[] { "roundTable_Drawer3Solved", "roundTable_SliderRightTaken", "pictureFrame_BigFrame2Found", "pictureFrame_Key3Taken",
				"shelf_SunKeyFound", "sunnyKey_ButtonPressed", "lastMechanism_XKeyTaken" }, "key3", "sunnyKey2", "xKey"))
			{
				Fly(game, "Door1_In");
				Fly(game, "Door3_In");
				Fly(game, "path-roundTable");
				Zoom(game, "CloserPoint3");
				// key3 is placed from frame1A and then turned by two upward drags of 150 pixels.
				game.Run("drag frame1A onto key3", "wait 1", "drag key3 0 150", "wait 0.5", "drag key3 0 150", "wait 2");
				Assert.True(Data.roundTable_Key3Found && Data.roundTable_Key3Solved);
				// With key3 used, sunnyKey2 is now first in the bag, ahead of xKey.
				game.Run("drag frame1A onto sunnyKey2", "wait 3");
				Assert.True(Data.roundTable_SunnyKeyFound);

				Zoom(game, "CloserPoint4");
				// In stoneTaps a "0" maps to "jiugongge" with no suffix and any other digit n to
				// "jiugongge" + n, so "2" becomes "jiugongge2". The taps are 0.6 s apart.
				foreach (string stone in stoneTaps) game.Run("tap " + stone, "wait 0.6");
				game.Run("wait 3");
				Assert.True(Data.roundTable_JiugonggeSolved);
				Zoom(game, "CloserPoint5");
				game.Run("tap wing", "wait 0.5");
				Assert.True(Data.roundTable_WingsTaken);
				Zoom(game, "CloserPoint6");
				// Dragging the left cover 200 pixels aside uncovers key4, and the tap in the same
				// Run takes it.
				game.Run("drag cover_Left -200 0", "tap key4", "wait 0.5");
				Assert.True(Data.roundTable_Key4Taken);
				// sunnyKey2 was used, so xKey leads, followed by the wing and key4 in the order
				// they were taken.
				Assert.Equal(new[] { "xKey", "wing", "key4" }, Data.toolBarBag.Cast<string>());

				Zoom(game, "CloserPoint7");
				// xKey is first in the bag, so it sits in frame1A.
				game.Run("drag frame1A onto xKey", "wait 2");
				Assert.True(Data.roundTable_XKeyFound);
				Zoom(game, "CloserPoint8");
				// Each named roller is turned to its own value, one after another.
				foreach (var (roller, value) in new[] { ("roller", 4), ("roller1", 2), ("roller2", 3), ("roller3", 3), ("roller5", 4), ("roller6", 4), ("roller7", 3), ("roller8", 3) })
					TurnTo(game, "roundTable", roller, value);
				game.Run("wait 1");
				Assert.True(Data.roundTable_AddNumSolved);
				// The door's sound is logged only after four more seconds following the solve.
				game.Run("wait 4");
				Assert.Contains("[sound] bigDoorOpen2", game.Output.ToString());
				foreach (string flag in new[] { "roundTable_Key3Solved", "roundTable_SunnyKeyFound", "roundTable_JiugonggeSolved", "roundTable_WingsTaken", "roundTable_Key4Taken", "roundTable_XKeyFound", "roundTable_AddNumSolved" })
					Assert.True(Game.Saved(flag));
			}
		}
	
		[Fact]
		public void ShelfCodeWaitsForTheScrollAndRefusesAWrongNumber()
		{
			// Without the scroll flag, the drags that solve the shelf in the full run leave the
			// code unsolved.
			using (var game = Level3(new[] { "shelf_StickSolved" }))
			{
				Fly(game, "Door1_In");
				Fly(game, "Door2_In");
				Fly(game, "path-shelf");
				Zoom(game, "CloserPoint2");
				game.Run("drag numPad1 0 189", "drag numPad2 0 90", "drag numPad3 0 20", "drag numPad4 0 140", "wait 1");
				Assert.False(Data.shelf_Digit4Solved);
			}
			// With the scroll seeded, the last pad is first given only 20 pixels, which is
			// refused. A further 120 pixels brings it to the 140 of the correct drags, and the
			// code is accepted.
			using (var game = Level3(new[] { "shelf_StickSolved", "piscesBox_ScrollTaken" }, "scroll2"))
			{
				Fly(game, "Door1_In");
				Fly(game, "Door2_In");
				Fly(game, "path-shelf");
				Zoom(game, "CloserPoint2");
				game.Run("drag numPad1 0 189", "drag numPad2 0 90", "drag numPad3 0 20", "drag numPad4 0 20", "wait 1");
				Assert.False(Data.shelf_Digit4Solved);
				game.Run("drag numPad4 0 120", "wait 1");
				Assert.True(Data.shelf_Digit4Solved);
				// The scroll was the only item and is used up by the code.
				Assert.Empty(Data.toolBarBag);
			}
		}

		[Fact]
		public void AReloadRestoresTheSolvedStages()
		{
			// Seeds the piscesBox stages, the microscope's taken driller key and the pillar's
			// placed and turned key1, without playing any of them.
			using (var game = Level3(pisces1To8.Concat(new[] { "microscope_DrillerKeyTaken", "pillar_Key1Found", "pillar_Key1Solved" }).ToArray()))
			{
				Transform pisces = Machine("piscesBox"), microscope = Machine("microscope"), pillar = Machine("pillar");
				// The taken left slider gave its name to its slot, and key1's to the box's key slot.
				Assert.Contains(pisces.GetComponentsInChildren<CheckWasHit>(), c => c.name == "sliderLeft");
				Assert.Contains(pisces.GetComponentsInChildren<CheckWasHit>(), c => c.name == "key1");
				// After the reload, the left slider is kinematic again, as it was when solved.
				Assert.True(pisces.GetComponentsInChildren<TranslateStartEnd>().First(t => t.name == "sliderLeft").GetComponent<Rigidbody>().isKinematic);
				// Passing true includes inactive children. The taken driller key is still there
				// but is no longer drawn.
				Assert.False(microscope.GetComponentsInChildren<GrabIt_Rigidbody>(true).First(g => g.name == "drillerKey").GetComponent<Renderer>().enabled);
				// The pillar's turned key1 is gone, and the one that pops out later is named key1.
				Assert.Contains(pillar.GetComponentsInChildren<GrabIt_Rigidbody>(true), g => g.name == "key1");
			}
		}
	
		[Fact]
		public void ShelfTakesAndTurnsKey4()
		{
			// Seeds every shelf stage before key4, with key4 taken from the round table as the
			// only item.
			using (var game = Level3(new[] { "shelf_StickSolved", "piscesBox_ScrollTaken", "shelf_Digit4Solved", "shelf_Key2Found", "shelf_Key2Solved", "shelf_TwoRollerSolved",
				"shelf_DrillerKeyFound", "shelf_ThreeRollerSolved", "shelf_ConvexLensFound", "shelf_Circle5Solved", "shelf_SunKeyFound", "roundTable_Key4Taken" }, "key4"))
			{
				Fly(game, "Door1_In");
				Fly(game, "Door2_In");
				Fly(game, "path-shelf");
				Zoom(game, "CloserPoint10");
				// key4 is placed from frame1A and then turned by two upward drags of 150 pixels.
				game.Run("drag frame1A onto key4", "wait 1", "drag key4 0 150", "wait 0.5", "drag key4 0 150", "wait 2");
				Assert.True(Data.shelf_Key4Found && Data.shelf_Key4Solved);
				Assert.True(Game.Saved("shelf_Key4Solved"));
			}
		}
	
		/// <summary>The shelf's stages before the stamps, all solved.</summary>
		static readonly string[] shelf1To12 = { "shelf_StickSolved", "piscesBox_ScrollTaken", "shelf_Digit4Solved", "shelf_Key2Found", "shelf_Key2Solved", "shelf_TwoRollerSolved",
			"shelf_DrillerKeyFound", "shelf_ThreeRollerSolved", "shelf_ConvexLensFound", "shelf_Circle5Solved", "shelf_SunKeyFound", "roundTable_Key4Taken", "shelf_Key4Found", "shelf_Key4Solved" };

		/// <summary>Each stamp's drag (pixels) from its place below to its slot above, stamp9 first so
		/// that the stamps left below keep their places: slots 0-8 hold 5, 7, 9, 1, 3, 4, 6, 2, 8.</summary>
		static readonly string[] stampDrags = { "stamp9 0 459", "stamp8 91 278", "stamp7 91 459", "stamp6 -181 188", "stamp5 -91 369",
			"stamp4 181 278", "stamp3 -91 188", "stamp2 0 97", "stamp1 0 188" };

		/// <summary>From station 1 to the shelf; the stamps set in their slots and the compass taken.</summary>
		static void CompassFromTheShelf(Game game)
		{
			// Door2_In is flown from (0,1.5,40) and takes the rig to (-40,1.5,40), where the
			// shelf's path is.
			Fly(game, "Door2_In");
			Fly(game, "path-shelf");
			Zoom(game, "CloserPoint11");
			// The stamps are dragged in stampDrags order, 0.3 s apart. Each distance assumes the
			// stamps dragged before it have already left their places.
			foreach (string drag in stampDrags) game.Run("drag " + drag, "wait 0.3");
			// The 3 s wait gives the stamps time to be checked as solved.
			game.Run("wait 3");
			Assert.True(Data.shelf_StampSolved);
			Zoom(game, "CloserPoint12");
			// The stamps' solve opens the door to the compass, and the tap takes it.
			game.Run("tap compass", "wait 0.5");
			Assert.True(Data.shelf_CompassFound);
		}

		[Fact]
		public void ShelfStampsOpenTheDoorToTheCompass()
		{
			// Only the shelf's earlier stages are seeded and the bag starts empty, so the compass
			// ends up as the only item.
			using (var game = Level3(shelf1To12))
			{
				Fly(game, "Door1_In");
				CompassFromTheShelf(game);
				Assert.Equal(new[] { "compass" }, Data.toolBarBag.Cast<string>());
				Assert.True(Game.Saved("shelf_StampSolved"));
				Assert.True(Game.Saved("shelf_CompassFound"));
				// Loaded again, the compass stays gone from the shelf.
				game.Run("load Level3", "wait 5.5");
				// Passing true includes inactive children. The compass is still found but is no
				// longer drawn.
				Assert.False(Machine("shelf").GetComponentsInChildren<GrabIt_Rigidbody>(true).First(g => g.name == "compass").GetComponent<Renderer>().enabled);
			}
		}
	}
}
