// Level4's church organ, solved stage by stage from typed taps and drags after the book and the
// sphere have given keyA3, saved, and restored when the profile is loaded again.
using System.Linq;
using UnityEngine;
using Xunit;
using M = Tests.Level4MachineTests;

namespace Tests
{
	public class Level4OrganTests
	{
		static Transform Part(string name) { return Object.FindObjectOfType<ChurchOrganBehavior>().transform.Find(name); }

		/// <summary>Drags that turn each roller from its start (1, the gear pair 9 and 4) to the
		/// organ's numbers: 24 is one stop of 36 degrees, 101 two.</summary>
		static readonly string[] Game1 = { "drag middleRoller 0 24", "drag middleRoller 0 24", "drag outerRoller 0 -101", "drag outerRoller 0 -24" };
		static readonly string[] Game2 =
		{
			"drag leftRoller1 0 101", "drag leftRoller1 0 24", "drag leftRoller2 0 101", "drag leftRoller2 0 101",
			"drag leftRoller3 0 101", "drag leftRoller3 0 101", "drag leftRoller3 0 24", "drag leftRoller4 0 -101",
		};
		static readonly string[] Game3 = { "drag spinner 0 101", "drag spinner 0 24" };
		static readonly string[] Game4 =
		{
			"drag rightRoller1 0 101", "drag rightRoller1 0 101", "drag rightRoller1 0 24", "drag rightRoller2 0 -101",
			"drag rightRoller2 0 -101", "drag rightRoller3 0 -101", "drag rightRoller3 0 -24", "drag rightRoller4 0 -101",
		};

		/// <summary>From the start: the book, then the sphere up to keyA3, taken; then at the organ.</summary>
		static void KeyA3ToTheOrgan(Game game)
		{
			M.SolveBook(game, "Door1_In");
			game.Run("tap sphere", "tap sphere", "wait 3");
			M.Closer(game, "CloserPoint1");
			game.Run(M.TurnRing, M.TurnRing, M.TurnRing, "wait 0.5");
			M.SphereSliderAndKeyA2(game);
			M.Closer(game, "CloserPoint9");
			game.Run(M.DragTo("frame1A", "sphere", M.Hole(9)), "wait 0.5");
			game.Run("drag keyA2 -300 0", "drag keyA2 -300 0", "wait 3.5");
			M.Take(game, "CloserPoint15", "keyA3");
			M.Back(game);
			M.FlyTo(game, "churchOrgan", "Door2_In");
		}

		/// <summary>At a closer point of the organ, these drags, then back to its first layer.</summary>
		static void At(Game game, string point, params string[] drags)
		{
			M.Closer(game, point);
			game.Run(drags);
			game.Run("wait 3.5", "pinch -300", "wait 2");
		}

		static void KeyA3In(Game game)
		{
			M.Closer(game, "CloserPoint1");
			game.Run(M.DragTo("frame1A", "churchOrgan", Part("keyA3")), "wait 0.5");
		}

		[Fact]
		public void OrganKeyA3FourGamesMainSpinnerAndTheSmallRoomsMaze()
		{
			using (Game game = Level4Tests.Level4())
			{
				KeyA3ToTheOrgan(game);
				KeyA3In(game);
				Assert.True(Data.churchOrgan_KeyA3Found);
				Assert.Empty(Data.toolBarBag);
				At(game, "CloserPoint1", "drag keyA3 0 150", "drag keyA3 0 150");
				Assert.True(Data.churchOrgan_KeyA3Solved);
				At(game, "CloserPoint2", Game1);
				Assert.True(Data.churchOrgan_Game1Solved);
				At(game, "CloserPoint3", Game2);
				Assert.True(Data.churchOrgan_Game2Solved);
				At(game, "CloserPoint4", Game3);
				Assert.True(Data.churchOrgan_Game3Solved);
				At(game, "CloserPoint5", Game4);
				Assert.True(Data.churchOrgan_Game4Solved);
				At(game, "CloserPoint6", "drag middleSpinner 0 150", "drag middleSpinner 0 150");
				Assert.True(Data.churchOrgan_MainRollerSolved);
				Assert.True(Part("Bloom02").gameObject.activeSelf);
				M.Closer(game, "CloserPoint7");
				game.Run("wait 2");
				var room = Object.FindObjectOfType<MazRoomBehavior>();
				Assert.True(room.gameObject.activeSelf);
				Assert.True(Level4Tests.Find<SmoothOrbitCam>("CameraSystem-smallRoom").isActivate());
				// A detour to platform 4 and back lights no fire; then platforms 2 to 12 in order.
				game.Run("wait 2", "tap Collider4", "wait 2.5", "tap Collider1", "wait 2.5");
				Assert.False(room.transform.Find("PortalFires/fire4/fire/InnerCore").GetComponent<EllipsoidParticleEmitter>().emit);
				for (int i = 2; i <= 12; i++) game.Run("tap Collider" + i, "wait 2.5");
				Assert.True(Data.mazRoomSolved_MazRoomSolved);
				Assert.True(room.transform.Find("PortalFires/fire12/fire/InnerCore").GetComponent<EllipsoidParticleEmitter>().emit);
				game.Run("pinch -300", "wait 2", "pinch -300", "wait 3");
				Assert.False(room.gameObject.activeSelf);
				Assert.True(Data.churchOrgan_MazSolved);
				Assert.True(Level4Tests.Find<SmoothOrbitCam>("CameraSystem-churchOrgan").isActivate());
				Camera observer = Object.FindObjectOfType<ChurchOrganBehavior>().observeCamera_finalDoor;
				for (int i = 0; i < 600 && !observer.enabled; i++) game.Session.Frame();
				Assert.True(observer.enabled);
				game.Run("wait 5");
				Assert.False(observer.enabled);
				Assert.True(Level4Tests.Find<SmoothOrbitCam>("CameraSystem-churchOrgan").isActivate());

				// Loaded again: the maze's and the organ's flags, the bloom off and the final doors opened.
				M.Continue(game);
				Assert.True(Data.mazRoomSolved_MazRoomSolved && Data.churchOrgan_MazSolved);
				Assert.False(Part("Bloom02").gameObject.activeSelf);
				foreach (string door in new[] { "finalLeftDoor", "finalRightDoor" })
					Assert.Equal(1f, Part(door).GetComponent<Animation>()[door + "_Open"].normalizedTime);
			}
		}

		[Fact]
		public void OrganRulesGamesWaitInOrderAWrongGearPairAndReload()
		{
			using (Game game = Level4Tests.Level4())
			{
				KeyA3ToTheOrgan(game);
				KeyA3In(game);
				At(game, "CloserPoint3", Game2);
				Assert.False(Data.churchOrgan_Game2Solved);
				At(game, "CloserPoint1", "drag keyA3 0 150", "drag keyA3 0 150");
				At(game, "CloserPoint2", "drag middleRoller 0 24", "drag outerRoller 0 -101", "drag outerRoller 0 -24");
				Assert.False(Data.churchOrgan_Game1Solved);

				M.Continue(game);
				Assert.True(Data.churchOrgan_KeyA3Solved);
				Assert.False(Data.churchOrgan_Game1Solved);
				Assert.Equal(90f, Part("keyA3").localEulerAngles.z, 3);
				Assert.Empty(Data.toolBarBag);
				M.FlyTo(game, "churchOrgan", "Door1_In", "Door2_In");
				At(game, "CloserPoint2", Game1);
				Assert.True(Data.churchOrgan_Game1Solved);
			}
		}
	}
}
