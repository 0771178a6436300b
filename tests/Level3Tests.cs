// Level3: the scene loads and becomes ready, the swiper travels between stations and hands over to
// the machines' orbit cameras and back, the exit to Level1, and the machines along the item chain.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Level3Tests
	{
		static MovementScript3 Mover { get { return Object.FindObjectOfType<MovementScript3>(); } }
		static Transform Rig { get { return Mover.cameraParentForSwiper.transform; } }
		static Camera SwiperCamera { get { return Rig.GetComponentInChildren<Camera>(true); } }
		static SmoothOrbitCam Orbit(string x) { return Object.FindObjectsOfType<SmoothOrbitCam>().First(s => s.name == "CameraSystem-" + x); }

		/// <summary>Level3 for the profile ann, ready, the swiper at station 1 and the chapter
		/// title gone.</summary>
		static Game Level3()
		{
			var game = new Game();
			game.NewProfile("ann");
			game.Run("load Level3", "wait 5.5");
			return game;
		}

		/// <summary>Level3 for ann, whose saved profile holds the given solved flags and toolbar
		/// items (what the machines before this one in the chain leave).</summary>
		static Game Level3(string[] solved, params string[] bag)
		{
			var game = new Game();
			game.NewProfile("ann");
			foreach (string flag in solved) typeof(Data).GetField(flag).SetValue(null, true);
			Data.toolBarBag.AddRange(bag);
			SaveFilesSecurity.Save("ANN");
			game.Run("load Level3", "wait 5.5");
			return game;
		}

		static bool Flag(string name) { return (bool)typeof(Data).GetField(name).GetValue(null); }

		/// <summary>Whether the profile file holds the flag: it is cleared and the file loaded again.</summary>
		static bool Saved(string flag)
		{
			typeof(Data).GetField(flag).SetValue(null, false);
			SaveFilesSecurity.Load("ANN");
			return Flag(flag);
		}

		/// <summary>A double tap on a closer point, and the flight there, once the taken item's
		/// pop-up has faded; from another closer point, a pinch back to the machine's first view
		/// before.</summary>
		static void Zoom(Game game, string closerPoint)
		{
			for (int i = 0; i < 300 && Data.isFading; i++) game.Session.Frame();
			if (Object.FindObjectsOfType<SmoothOrbitCam>().Any(o => o.isActivate() && o.cameraSystemState == Data.CameraSystemState.secondLayer))
				game.Run("pinch -300", "wait 2");
			game.Run("tap " + closerPoint, "tap " + closerPoint, "wait 1");
		}

		/// <summary>Turns a dial a step at a time, as a player would until it shows the number (or
		/// the machine locks it, solved): up, or down onto 1, whose stop counts only from above.</summary>
		static void TurnTo(Game game, string machine, string dial, int value)
		{
			var locker = Object.FindObjectsOfType<RotateLikeLocker>().First(l => l.name == dial && l.transform.IsChildOf(Machine(machine)));
			for (int i = 0; i < 30 && locker.curValue != value && locker.GetComponent<Collider>().enabled; i++)
				game.Run("drag " + dial + (value == 1 ? " 0 -60" : " 0 60"), "wait 0.5");
		}

		static Transform Machine(string name) { return Object.FindObjectsOfType<Transform>().First(t => t.name == name && t.parent == null); }

		/// <summary>A double tap on a door or a machine's path collider, and the trip.</summary>
		static void Fly(Game game, string name)
		{
			game.Run("tap " + name, "tap " + name, "wait 4");
		}

		[Fact]
		public void LoadsBecomesReadyAndFliesToTheFirstStation()
		{
			using (var game = new Game())
			{
				game.Run("load Level3", "wait 0.5");
				Assert.False(Data.CameraSystemsAreReady);
				Assert.Equal(new Vector3(0, 1.5f, -20), Rig.position);
				game.Run("wait 2.5");
				Assert.True(Data.CameraSystemsAreReady);
				Assert.Equal(10, Data.CameraSystems.Count);
				Assert.Equal(new Vector3(0, 1.5f, 0), Rig.position);
				Assert.True(Mover.ableToSwipe);
				Assert.Contains("[sound] music3", game.Output.ToString());
			}
		}

		[Fact]
		public void StationsAMachineAndBack()
		{
			using (var game = Level3())
			{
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
				Fly(game, "Door3_In");
				Fly(game, "DoorFinal_Out");
				game.Run("wait 3");
				Assert.Equal("Level1", game.Scene);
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
				game.Run("tap drillerKey");
				Assert.False(Data.microscope_DrillerKeyTaken);
				Zoom(game, "CloserPoint5");
				game.Run("tap drillerKey", "wait 0.5");
				Assert.True(Data.microscope_DrillerKeyTaken);
				Assert.Contains("drillerKey", Data.toolBarBag.Cast<string>());
				Assert.True(Saved("microscope_DrillerKeyTaken"));
			}
		}

		[Fact]
		public void KitchenTableGivesTheBigFrameOnceTheMicroscopeOpenedIt()
		{
			using (var game = Level3(new[] { "microscope_RollersSolved" }))
			{
				Fly(game, "path-kichenTable");
				Zoom(game, "CloserPoint1");
				game.Run("tap bigFrame2", "wait 0.5");
				Assert.True(Data.kitchenTable_BigFrame2Taken);
				Assert.Contains("bigFrame2", Data.toolBarBag.Cast<string>());
				Assert.True(Saved("kitchenTable_BigFrame2Taken"));
			}
		}

		[Fact]
		public void PictureFrameTakesTheBigFrameAndGivesKey3()
		{
			using (var game = Level3(new[] { "microscope_RollersSolved", "kitchenTable_BigFrame2Taken" }, "bigFrame2"))
			{
				Fly(game, "path-pictureFrame");
				Zoom(game, "CloserPoint1");
				game.Run("drag frame1A onto bigFrame2", "wait 3");
				Assert.True(Data.pictureFrame_BigFrame2Found);
				Assert.DoesNotContain("bigFrame2", Data.toolBarBag.Cast<string>());
				Zoom(game, "CloserPoint4");
				game.Run("tap key3", "wait 0.5");
				Assert.True(Data.pictureFrame_Key3Taken);
				Assert.Contains("key3", Data.toolBarBag.Cast<string>());
				Assert.True(Saved("pictureFrame_BigFrame2Found"));
				Assert.True(Saved("pictureFrame_Key3Taken"));
			}
		}
	
		[Fact]
		public void MicroscopeTakesTheLensShowsThePaperAndOpensTheSpecialTable()
		{
			using (var game = Level3(new[] { "microscope_DrillerKeyTaken", "shelf_ConvexLensFound" }, "lens"))
			{
				Fly(game, "Door1_In");
				Fly(game, "path-microscope");
				Zoom(game, "CloserPoint1");
				game.Run("drag frame1A onto lens", "wait 2");
				Assert.True(Data.microscope_LensFound);
				Assert.Empty(Data.toolBarBag);

				// Through the scope: the arrows slide the paper until its numbers line up.
				Zoom(game, "CloserPoint2");
				Assert.True(Orbit("smallRoom").isActivate());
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
				foreach (string flag in new[] { "microscope_LensFound", "paper_paperPass", "microscope_NumbersSolved", "microscope_RollersSolved" })
					Assert.True(Saved(flag));
			}
		}
	
		[Fact]
		public void RoundTableDrawerGivesTheRightSlider()
		{
			using (var game = Level3())
			{
				Fly(game, "Door1_In");
				Fly(game, "Door3_In");
				Fly(game, "path-roundTable");
				Zoom(game, "CloserPoint1");
				game.Run("tap drawer3", "wait 2");
				Assert.True(Data.roundTable_Drawer3Solved);
				Zoom(game, "CloserPoint2");
				game.Run("tap sliderRight", "wait 0.5");
				Assert.True(Data.roundTable_SliderRightTaken);
				Assert.Contains("sliderRight", Data.toolBarBag.Cast<string>());
				Assert.True(Saved("roundTable_Drawer3Solved"));
				Assert.True(Saved("roundTable_SliderRightTaken"));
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
				game.Run("drag sideCover -200 0", "tap sliderLeft", "wait 0.5");
				Assert.True(Data.piscesBox_LeftSliderTaken);
				Assert.Equal(new[] { "sliderRight", "sliderLeft" }, Data.toolBarBag.Cast<string>());

				Zoom(game, "CloserPoint1");
				TurnTo(game, "piscesBox", "innerRoller", 1);
				TurnTo(game, "piscesBox", "outerRoller", 1);
				game.Run("wait 3");
				Assert.True(Data.piscesBox_TopRollerSolved);

				Zoom(game, "CloserPoint1");
				game.Run("drag frame2A onto sliderLeft", "wait 0.5", "drag frame1A onto sliderRight", "wait 0.5");
				Assert.True(Data.piscesBox_LeftSliderFound);
				Assert.True(Data.piscesBox_RightSliderFound);
				Assert.Empty(Data.toolBarBag);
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
				Assert.Equal(new[] { "key1" }, Data.toolBarBag.Cast<string>());
				foreach (string flag in new[] { "piscesBox_LeftSliderTaken", "piscesBox_TopRollerSolved", "piscesBox_BothSlidersSolved", "piscesBox_Key1Taken" })
					Assert.True(Saved(flag));
			}
		}
	}
}
