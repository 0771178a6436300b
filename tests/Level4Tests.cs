// Level4: the scene loads and becomes ready, the swiper travels between stations and hands over
// to the machines' orbit cameras and back, and the drone's exit leads to the ending.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class Level4Tests
	{
		/// <summary>
		/// Returns the first component of type T whose GameObject has this exact name. First throws
		/// when nothing matches, so a missing object fails the test at the lookup rather than later
		/// on a null.
		/// </summary>
		internal static T Find<T>(string name) where T : Component
		{
			return Object.FindObjectsOfType<T>().First(c => c.name == name);
		}

		/// <summary>
		/// Looks up the scene's MovementScript4 again on every read, so it always refers to the
		/// object in the scene that is currently loaded.
		/// </summary>
		internal static MovementScript4 Movement { get { return Object.FindObjectOfType<MovementScript4>(); } }

		/// <summary>A profile "ann" that has been through Level0's intro (and has these flags of
		/// solved stages saved), in Level4, ready, with the intro path flown and the chapter title gone.</summary>
		internal static Game Level4(params string[] solved)
		{
			var game = new Game();
			game.NewProfile("ann");
			Data.ModernKidsRoomAnimationFinished = true;
			// Each flag name is looked up by reflection as a public static field of Data and set
			// to true. A name with no such field makes GetField return null, so SetValue throws
			// and the test fails here.
			foreach (string flag in solved) typeof(Data).GetField(flag).SetValue(null, true);
			// The profile made as "ann" is stored under the upper-cased name "ANN", as the naming
			// test in MenuTests shows. It is saved after the flags are set and before Level4
			// loads.
			SaveFilesSecurity.Save("ANN");
			game.Run("load Level4", "wait 5");
			return game;
		}

		/// <summary>
		/// Tells which view is live: true while the swiper's camera renders, false once a machine's
		/// orbit camera has taken over.
		/// </summary>
		static bool SwiperSees { get { return Find<Transform>("SwiperCamera").GetComponent<Camera>().enabled; } }

		[Fact]
		public void LoadsBecomesReadyAndFliesTheIntroToTheFirstStation()
		{
			using (Game game = Level4())
			{
				Assert.True(Data.CameraSystemsAreReady);
				Assert.Equal("Level4", Data.curScene);
				Assert.Equal("Level4", Data.sceneInFile);
				Assert.Equal(9, Data.CameraSystems.Count);
				Assert.True(Data.CameraPaths.ContainsKey("station2_360") && Data.CameraPaths.ContainsKey("finish_360"));
				Assert.Equal(Vector3.zero, Movement.cameraParentForSwiper.transform.position);
				Assert.True(Movement.ableToSwipe);
				Assert.True(SwiperSees);
			}
		}

		[Fact]
		public void ControlPassesToAMachineAtThePathsEndAndBackOnZoomingOut()
		{
			using (Game game = Level4())
			{
				// The target is tapped twice because a single tap does not start the flight, as
				// TheChapterTitle test checks. The three-second wait lets the path reach 100
				// percent.
				game.Run("tap rollingMachine", "tap rollingMachine", "wait 3");
				SmoothOrbitCam orbit = Find<SmoothOrbitCam>("CameraSystem-rollingMachine");
				Assert.Equal(100, Movement.percentage);
				Assert.Same(orbit.gameObject, Data.currentCamSys);
				Assert.True(orbit.isActivate() && orbit.GetComponentInChildren<Camera>().enabled);
				Assert.False(SwiperSees);
				Assert.Same(orbit.gameObject, Data.activateCamSys);

				// Zooming out hands the view back to the swiper almost at once, after 0.05 s while
				// percentage is still above 97. The return path needs about three more seconds to
				// fall to 0.
				game.Run("pinch -300", "wait 0.05");
				Assert.True(Movement.percentage > 97 && SwiperSees && !orbit.GetComponentInChildren<Camera>().enabled);
				game.Run("wait 3");
				Assert.Equal(0, Movement.percentage);
				Assert.False(orbit.isActivate());
				Assert.Null(Data.currentCamSys);
				Assert.Equal(Vector3.zero, Movement.cameraParentForSwiper.transform.position);
			}
		}

		[Fact]
		public void TheChapterTitleHoldsTheSwiperAndASingleTapDoesNotFly()
		{
			var game = new Game();
			using (game)
			{
				game.NewProfile("ann");
				// Without the Level4 helper, only 1.5 s have passed. The chapter title still holds
				// the swiper, so even a double tap leaves the path at "intro".
				game.Run("load Level4", "wait 1.5", "tap rollingMachine", "tap rollingMachine", "wait 3");
				Assert.Equal("intro", Movement.curCameraPath.name);
				// These taps are a second apart, so they do not count as a double tap and the path
				// stays at "intro".
				game.Run("wait 2", "tap rollingMachine", "wait 1", "tap rollingMachine", "wait 3");
				Assert.Equal("intro", Movement.curCameraPath.name);
			}
		}

		[Fact]
		public void DoorsLeadThroughTheStationsAndTheExitToTheEnding()
		{
			using (Game game = Level4())
			{
				// Each station sits 100 units further along x: Door1_In moves the swiper's parent
				// to 100, Door2_In to 200, and Door1_Out back to the origin.
				game.Run("tap Door1_In", "tap Door1_In", "wait 3");
				Assert.Equal(new Vector3(100, 0, 0), Movement.cameraParentForSwiper.transform.position);
				game.Run("tap Door1_Out", "tap Door1_Out", "wait 3");
				Assert.Equal(Vector3.zero, Movement.cameraParentForSwiper.transform.position);
				game.Run("tap Door1_In", "tap Door1_In", "wait 3", "tap Door2_In", "tap Door2_In", "wait 3");
				Assert.Equal(new Vector3(200, 0, 0), Movement.cameraParentForSwiper.transform.position);
				game.Run("tap DoorFinal_Out", "tap DoorFinal_Out", "wait 4");
				Assert.Equal("ending", game.Scene);

				game.Run("tap Play", "wait 2");
				Assert.Equal("menu_SelectProfile", game.Scene);
				Assert.Equal(" @ Game Over", Find<Text>("Chapter1").text);
			}
		}
	

		[Fact]
		public void EscapePausesAtAMachineAndResumeGoesOn()
		{
			using (Game game = Level4())
			{
				// Escape is ignored while the swiper is free. It pauses only once a machine's
				// camera is active, and pausing sets timeScale to 0.
				game.Run("key Escape");
				Assert.False(Data.gamePaused);
				game.Run("tap windMill", "tap windMill", "wait 3", "key Escape");
				Assert.True(Data.gamePaused);
				Assert.Equal(0, Time.timeScale);
				game.Run("tap Resume");
				Assert.False(Data.gamePaused);
				Assert.Equal(1, Time.timeScale);
			}
		}
	}
}
