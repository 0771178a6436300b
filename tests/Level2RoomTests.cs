// Level2's small rooms through the host's scene and typed input, from a profile saved with the pyramid's flags (its puzzle, which would set them and open the rooms, is not in the code): Digit4's rollers and eye ball, the stone pyramid's five stages, saved and restored.
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Level2Tests;

namespace Tests
{
	public class Level2RoomTests
	{
		// ------------------------------------------------------------ helpers

		/// <summary>From a profile saved with the flags, to the pyramid's orbit system in the second room.</summary>
		static void ToPyramid(Game game, string[] flags, params string[] bag)
		{
			FromProfile(game, flags.Concat(new[] { "skullTomb_TombCoreSolved" }).ToArray(), bag);
			DoubleTap(game, "Door2_In", 4);
			DoubleTap(game, "pyramid", 5);
		}

		/// <summary>From the pyramid's system into a small room (the stand-in for the pyramid's hand-over).</summary>
		static void Enter(Game game, string room) { game.Run("enter " + room, "wait 3"); }

		/// <summary>Drags a part so that the point taken moves by `by` in the world.</summary>
		static void Slide(Game game, string part, Vector3 by)
		{
			Camera cam = Data.activateCamera;
			Vector3 from = cam.WorldToScreenPoint(Named(part).GetComponent<Collider>().bounds.center);
			Physics.Raycast(cam.ScreenPointToRay(from), out RaycastHit hit);
			DragTo(game, part, from, hit.point + by);
			game.Run("wait 0.4");
		}

		/// <summary>Digit4's rollers from 5-4-5 to 1-1-1 (a tenth of a turn a step), the third by the
		/// given turn.</summary>
		static void Digit4Rollers(Game game, float third = -144)
		{
			Turn(game, "upperBox/roller1", -144);
			Turn(game, "upperBox/roller2", -108);
			Turn(game, "upperBox/roller3", third);
			game.Run("wait 1");
		}

		/// <summary>Digit4 entered, its rollers set, then the eye ball taken at CloserPoint1.</summary>
		static void SolveDigit4(Game game)
		{
			Enter(game, "Digit4");
			Digit4Rollers(game);
			DoubleTap(game, "CloserPoint1", 2);
			game.Run("tap Digit4/eyeBall", "wait 4");
		}

		/// <summary>The sliding stones touched in turn (each moves into the empty place beside it)
		/// until sq8, sq6, sq3 and sq1 are in the corners.</summary>
		static readonly string[] StoneMoves = "sq7 sq8 sq5 sq3 sq2 sq7 sq8 sq6 sq4 sq1 sq7 sq8 sq6 sq5 sq3 sq6 sq1 sq7 sq8 sq2 sq6 sq1 sq5 sq3 sq1 sq5 sq7 sq4 sq3".Split(' ');

		static void TouchStones(Game game, string[] stones)
		{
			foreach (string s in stones) game.Run("tap " + s, "wait 0.6");
		}

		/// <summary>The rollers to 1 and the eye ball from the bag laid between them (CloserPoint2).</summary>
		static void PlaceEyeBall(Game game)
		{
			DoubleTap(game, "CloserPoint2", 2);
			Turn(game, "leftRoller", -60);
			Turn(game, "rightRoller", 120);
			DropItem(game, "eyeBall", "StonePyramid");
			game.Run("wait 3", "pinch -200", "wait 2");
		}

		/// <summary>At CloserPoint3: the square rock back to 0, the roller to 4 (an eighth of a turn a
		/// step), the slider up to its place (from 40 to 59.7 percent of its track).</summary>
		static void RockRollerSlider(Game game)
		{
			DoubleTap(game, "CloserPoint3", 2);
			Turn(game, "squareRock", -50);
			game.Run("wait 3");
			Turn(game, "topTriangle/roller", 135);
			Slide(game, "slider", new Vector3(0, SliderToPlace, 0));
			game.Run("wait 2");
		}
		const float SliderToPlace = 0.097f;

		static StonePyramidBehavior Pyramid { get { return Object.FindObjectOfType<StonePyramidBehavior>(); } }


		// ------------------------------------------------------------ the rooms

		[Fact]
		public void Digit4OpensAtOneOneOneAndGivesTheEyeBall()
		{
			using (var game = Level2())
			{
				ToPyramid(game, new[] { "pyramid_hookSolved" });
				SolveDigit4(game);
				Assert.True(Data.digit4_RollersSolved && Data.digit4_EyeBallTaken);
				Assert.Equal(new object[] { "eyeBall" }, Data.toolBarBag.Cast<object>());
				// Pinching out of the room gives the view back to the pyramid.
				game.Run("pinch -200", "wait 2", "pinch -200", "wait 4");
				Assert.Equal("CameraSystem-pyramid", Data.activateCamSys.name);

				game.Restart();
				game.Run("load Level2", "wait 2");
				Assert.True(Data.digit4_RollersSolved && Data.digit4_EyeBallTaken);
				Assert.Equal(new object[] { "eyeBall" }, Data.toolBarBag.Cast<object>());
				DoubleTap(game, "Door2_In", 4);
				DoubleTap(game, "pyramid", 5);
				Enter(game, "Digit4");
				Assert.All(new[] { "roller1", "roller2", "roller3" }, r => Assert.Equal(1, Named(r, "upperBox").GetComponent<RotateLikeLocker>().curValue));
				Assert.False(Named("eyeBall", "Digit4").GetComponent<Renderer>().enabled);
			}
		}

		[Fact]
		public void StonePyramidTakesDigit4sEyeBallAndGivesTheMirrorKey()
		{
			using (var game = Level2())
			{
				ToPyramid(game, new[] { "pyramid_hookSolved", "pyramid_FourRollersSolved" });
				SolveDigit4(game);
				game.Run("pinch -200", "wait 2", "pinch -200", "wait 4");
				Enter(game, "StonePyramid");
				PlaceEyeBall(game);
				Assert.True(Data.stonePyramid_EyeBallSolved);
				Assert.Empty(Data.toolBarBag);
				RockRollerSlider(game);
				Assert.True(Data.stonePyramid_JewelrySolved && Data.stonePyramid_SliderSolved);
				TouchStones(game, StoneMoves);
				game.Run("wait 2", "pinch -200", "wait 2");
				Assert.True(Data.stonePyramid_JiugonggeSolved);
				DoubleTap(game, "CloserPoint4", 2);
				game.Run("tap mirrorKey", "wait 7");
				Assert.True(Data.stonePyramid_MirrorKeyTaken);
				Assert.Equal(new object[] { "mirrorKey" }, Data.toolBarBag.Cast<object>());

				game.Restart();
				game.Run("load Level2", "wait 2");
				Assert.True(Data.stonePyramid_EyeBallSolved && Data.stonePyramid_JewelrySolved && Data.stonePyramid_SliderSolved
					&& Data.stonePyramid_JiugonggeSolved && Data.stonePyramid_MirrorKeyTaken);
				Assert.Equal(new object[] { "mirrorKey" }, Data.toolBarBag.Cast<object>());
			}
		}

		// ------------------------------------------------------------ rules

		[Fact]
		public void AWrongSettingDoesNotSolve()
		{
			using (var game = Level2())
			{
				ToPyramid(game, new[] { "pyramid_hookSolved", "pyramid_FourRollersSolved", "stonePyramid_EyeBallSolved" });
				Enter(game, "Digit4");
				Digit4Rollers(game, -108);
				Assert.False(Data.digit4_RollersSolved);
				Turn(game, "upperBox/roller3", -36);
				game.Run("wait 1");
				Assert.True(Data.digit4_RollersSolved);
				game.Run("pinch -200", "wait 4");

				Enter(game, "StonePyramid");
				DoubleTap(game, "CloserPoint3", 2);
				Turn(game, "squareRock", -20);
				game.Run("wait 1");
				Assert.False(Data.stonePyramid_JewelrySolved);
				Turn(game, "squareRock", -30);
				game.Run("wait 3");
				Assert.True(Data.stonePyramid_JewelrySolved);
				Turn(game, "topTriangle/roller", 135);
				Slide(game, "slider", new Vector3(0, SliderToPlace - 0.02f, 0));
				Assert.False(Data.stonePyramid_SliderSolved);
				Slide(game, "slider", new Vector3(0, 0.02f, 0));
				Assert.True(Data.stonePyramid_SliderSolved);
				game.Run("wait 2");
				TouchStones(game, StoneMoves.Take(StoneMoves.Length - 1).ToArray());
				Assert.False(Data.stonePyramid_JiugonggeSolved);
				TouchStones(game, StoneMoves.Skip(StoneMoves.Length - 1).ToArray());
				Assert.True(Data.stonePyramid_JiugonggeSolved);
			}
		}

		[Fact]
		public void AStageDoesNotOpenBeforeThePyramidsFlagOrTheStageBefore()
		{
			using (var game = Level2())
			{
				// Without pyramid_hookSolved, Digit4's rollers at 1-1-1 do nothing.
				ToPyramid(game, new string[0], "eyeBall");
				Enter(game, "Digit4");
				Digit4Rollers(game);
				Assert.False(Data.digit4_RollersSolved);
				game.Run("pinch -200", "wait 4");
				// Without pyramid_FourRollersSolved, the eye ball laid in does nothing, and the square
				// rock's closer point stays off.
				Enter(game, "StonePyramid");
				PlaceEyeBall(game);
				Assert.False(Data.stonePyramid_EyeBallSolved);
				Assert.False(Pyramid.CloserPoint3.activeSelf);
			}
		}

		[Fact]
		public void AReloadRestoresTheTakenEyeBallAndTheSolvedStonesAndEntryOffersOnlyTheMirrorKey()
		{
			using (var game = Level2())
			{
				ToPyramid(game, new[] { "pyramid_hookSolved", "digit4_RollersSolved", "digit4_EyeBallTaken", "pyramid_FourRollersSolved",
					"stonePyramid_EyeBallSolved", "stonePyramid_JewelrySolved", "stonePyramid_SliderSolved", "stonePyramid_JiugonggeSolved" });
				// Digit4's eye ball, taken and laid in the pyramid before the reload, is not taken again.
				Enter(game, "Digit4");
				DoubleTap(game, "CloserPoint1", 2);
				game.Run("tap Digit4/eyeBall", "wait 4", "pinch -200", "wait 2", "pinch -200", "wait 4");
				Assert.Empty(Data.toolBarBag);
				// Saved with the sliding stones solved: the room shows the key's closer point, and
				// not again the one of the stones that were done.
				Enter(game, "StonePyramid");
				Assert.False(Pyramid.CloserPoint3.activeSelf);
				Assert.True(Pyramid.CloserPoint4.activeSelf);
				Assert.Equal(new Vector3(0.1525119f, -0.2731843f, -0.2206877f), Named("sq8").localPosition);
				Assert.False(Named("sq1").GetComponent<Collider>().enabled);
				DoubleTap(game, "CloserPoint4", 2);
				game.Run("tap mirrorKey", "wait 7");
				Assert.True(Data.stonePyramid_MirrorKeyTaken);
			}
		}
	}
}
