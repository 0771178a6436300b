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

		/// <summary>A double tap on a door or a machine's path collider, and the trip.</summary>
		static void Fly(Game game, string name)
		{
			game.Run("tap " + name, "tap " + name, "wait 3");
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
	}
}
