// Level4's machines, each solved stage by stage from typed taps and drags, saved, and restored
// when the profile is loaded again.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Level4MachineTests
	{
		/// <summary>Flies from the first station (through the doors given) to a machine.</summary>
		internal static void FlyTo(Game game, string machine, params string[] doors)
		{
			foreach (string door in doors) game.Run("tap " + door, "tap " + door, "wait 3");
			game.Run("tap " + machine, "tap " + machine, "wait 3");
			Assert.Equal("CameraSystem-" + machine, Data.currentCamSys.name);
		}

		/// <summary>A machine's part by its path under the machine.</summary>
		static Transform Part<T>(string path) where T : Component { return Object.FindObjectOfType<T>().transform.Find(path); }

		internal static void Closer(Game game, string point) { game.Run("tap " + point, "tap " + point, "wait 2"); }

		/// <summary>From a closer point, an item taken into the (so far empty) toolbar.</summary>
		internal static void Take(Game game, string point, string item)
		{
			Closer(game, point);
			game.Run("tap " + item, "wait 0.5");
			Assert.Equal(new[] { item }, Data.toolBarBag.Cast<string>());
		}

		/// <summary>The drag from a toolbar slot to where the system's camera shows the named part.</summary>
		internal static string DragTo(string frame, string system, Transform part)
		{
			Camera cam = Level4Tests.Find<Transform>("Camera-" + system).GetComponent<Camera>();
			Vector3 to = cam.WorldToScreenPoint(part.position);
			Vector2 from = ((RectTransform)Level4Tests.Find<Transform>(frame)).screenRect.center;
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1:0} {2:0}", frame, to.x - from.x, to.y - from.y);
		}

		/// <summary>At a closer point of the machine, the item in the first toolbar slot dropped on its part.</summary>
		static void Drop<T>(Game game, string point, string system, string part, float wait = 0.5f) where T : Component
		{
			Closer(game, point);
			game.Run(DragTo("frame1A", system, Part<T>(part)), "wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>The program started again, the profile chosen and Continue pressed.</summary>
		internal static void Continue(Game game)
		{
			game.Restart();
			game.ToProfiles();
			game.Run("wait 0.2", "tap File1", "wait 0.5", "wait 2", "tap ContinueGame", "wait 6");
			Assert.Equal("Level4", game.Scene);
		}

		static Transform Pillar(int i) { return Level4Tests.Find<Transform>("pillars").GetChild(i); }

		/// <summary>In the book's first stage: the horse popped out at CloserPoint1.</summary>
		static void BookHorseOut(Game game)
		{
			FlyTo(game, "book", "Door1_In");
			Closer(game, "CloserPoint1");
			game.Run("drag bookSide 200 0", "wait 0.5");
		}

		[Fact]
		public void BookSlidesPopsTheHorseAndTakesItOnPillar24()
		{
			using (Game game = Level4Tests.Level4())
			{
				BookHorseOut(game);
				game.Run("tap cubeHorse", "wait 0.5");
				Assert.True(Data.book_CubeHorseTaken);
				Assert.Contains("cubeHorse", Data.toolBarBag.Cast<string>());
				game.Run("wait 5");
				Closer(game, "CloserPoint2");
				game.Run(DragTo("frame1A", "book", Pillar(2)), "wait 4");
				Assert.True(Data.book_GameSolved);
				Assert.Empty(Data.toolBarBag);
			}
		}

		[Fact]
		public void BookRulesShortSlideWrongPillarAndReload()
		{
			using (Game game = Level4Tests.Level4())
			{
				FlyTo(game, "book", "Door1_In");
				Closer(game, "CloserPoint1");
				game.Run("drag bookSide 40 0", "wait 0.5");
				Assert.False(Level4Tests.Find<Transform>("cubeHorse").GetComponent<Collider>().enabled);
				game.Run("drag bookSide 160 0", "wait 0.5", "tap cubeHorse", "wait 5.5");
				Closer(game, "CloserPoint2");
				game.Run(DragTo("frame1A", "book", Pillar(0)), "wait 1");
				Assert.Empty(Data.toolBarBag);
				game.Run("tap cubeHorse", "wait 1");
				Assert.Equal(new[] { "cubeHorse" }, Data.toolBarBag.Cast<string>());
				Assert.False(Data.book_GameSolved);

				Continue(game);
				Assert.True(Data.book_CubeHorseTaken);
				Assert.False(Data.book_GameSolved);
				Assert.Equal(new[] { "cubeHorse" }, Data.toolBarBag.Cast<string>());
				Assert.Equal("cubeHorse", Pillar(2).name);
			}
		}

		/// <summary>The book solved in this session (the sphere's ring waits on it).</summary>
		internal static void SolveBook(Game game, params string[] doors)
		{
			FlyTo(game, "book", doors);
			Closer(game, "CloserPoint1");
			game.Run("drag bookSide 200 0", "wait 0.5");
			game.Run("tap cubeHorse", "wait 5.5");
			Closer(game, "CloserPoint2");
			game.Run(DragTo("frame1A", "book", Pillar(2)), "wait 4");
			Assert.True(Data.book_GameSolved);
			game.Run("pinch -300", "wait 2", "pinch -300", "wait 3");
		}

		internal static Transform Hole(int i) { return Level4Tests.Find<Transform>("keyAs").GetChild(i - 3); }

		internal const string TurnRing = "drag sphereRing -300 0";

		/// <summary>At the sphere with its ring turned: the slider, then keyA2 taken, back at the first layer.</summary>
		internal static void SphereSliderAndKeyA2(Game game)
		{
			Closer(game, "CloserPoint1");
			game.Run("drag slider 0 -200", "wait 0.5");
			Assert.True(Data.sphere_SliderSolved);
			game.Run("wait 2.5");
			Closer(game, "CloserPoint2");
			game.Run("tap keyA2", "wait 3.5", "pinch -300", "wait 2");
			Assert.True(Data.sphere_KeyA2Taken);
			Assert.Equal(new[] { "keyA2" }, Data.toolBarBag.Cast<string>());
		}

		[Fact]
		public void SphereRingSliderKeyA2InItsHoleAndKeyA3()
		{
			using (Game game = Level4Tests.Level4())
			{
				SolveBook(game, "Door1_In");
				game.Run("tap sphere", "tap sphere", "wait 3");
				Closer(game, "CloserPoint1");
				game.Run(TurnRing, TurnRing, TurnRing, "wait 0.5");
				Assert.True(Data.sphere_CircleSolved);
				SphereSliderAndKeyA2(game);
				Closer(game, "CloserPoint9");
				game.Run(DragTo("frame1A", "sphere", Hole(9)), "wait 0.5");
				Assert.True(Data.sphere_KeyA2Found);
				game.Run("drag keyA2 -300 0", "drag keyA2 -300 0", "wait 0.5");
				Assert.True(Data.sphere_KeyA2Solved);
				game.Run("wait 3");
				Take(game, "CloserPoint15", "keyA3");
				Assert.True(Data.sphere_KeyA3Taken);
			}
		}

		[Fact]
		public void SphereRulesRingWaitsOnTheBookWrongHoleAndReload()
		{
			using (Game game = Level4Tests.Level4())
			{
				FlyTo(game, "sphere", "Door1_In");
				Closer(game, "CloserPoint1");
				game.Run(TurnRing, TurnRing, TurnRing, "wait 0.5");
				Assert.False(Data.sphere_CircleSolved);
				game.Run("pinch -300", "wait 2", "pinch -300", "wait 3");
				SolveBook(game);
				game.Run("tap sphere", "tap sphere", "wait 3");
				Assert.True(Data.sphere_CircleSolved);
				SphereSliderAndKeyA2(game);
				Closer(game, "CloserPoint3");
				game.Run(DragTo("frame1A", "sphere", Hole(3)), "wait 0.5");
				Assert.False(Data.sphere_KeyA2Found);
				Assert.Empty(Data.toolBarBag);
				game.Run("tap keyA2", "wait 0.5");
				Assert.Equal(new[] { "keyA2" }, Data.toolBarBag.Cast<string>());

				Continue(game);
				Assert.True(Data.sphere_SliderSolved && Data.sphere_KeyA2Taken && !Data.sphere_KeyA2Found);
				Assert.Equal("keyA2", Hole(9).name);
				Assert.False(Level4Tests.Find<Transform>("keyAs").parent.Find("keyA2").gameObject.activeSelf);
			}
		}

		/// <summary>Turns that set the rolling machine's front rollers to 6, 7, 3, 4 (stops of 45
		/// degrees) and its pointers back to 1 (stops of 12 degrees, from 24, 12, 11, 5, 28).</summary>
		static readonly string[] RollersTo6734 =
		{
			"drag roller1 0 -88", "drag roller1 0 -88", "drag roller2 0 -37", "drag roller2 0 -37",
			"drag roller3 0 37", "drag roller3 0 37", "drag roller4 0 88", "drag roller4 0 88",
		};
		static readonly string[] PointersTo1 =
		{
			"drag pointer1 0 33", "drag pointer1 0 34", "drag pointer2 0 -80", "drag pointer2 0 -80",
			"drag pointer3 0 -62", "drag pointer3 0 -62", "drag pointer4 0 -39", "drag pointer5 0 28",
		};

		/// <summary>The rolling machine solved from its start, keyA1 taken, back at the station.</summary>
		static void SolveRollingMachine(Game game)
		{
			FlyTo(game, "rollingMachine");
			Closer(game, "CloserPoint1");
			game.Run(RollersTo6734);
			game.Run("wait 2.5");
			Assert.True(Data.rollingMachine_FrontPanelSolved);
			Closer(game, "CloserPoint2");
			game.Run("drag mazBlock -400 0", "wait 3");
			Assert.True(Data.rollingMachine_RightPanelSolved);
			Closer(game, "CloserPoint3");
			game.Run(PointersTo1);
			game.Run("wait 2");
			Assert.True(Data.rollingMachine_LeftPanelSolved);
			Closer(game, "CloserPoint5");
			game.Run("tap btnH", "tap btnA", "tap btnO", "tap btnS", "wait 3");
			Assert.True(Data.rollingMachine_BottomSolved);
			Closer(game, "CloserPoint6");
			game.Run("tap keyA1", "wait 0.5");
			Assert.True(Data.rollingMachine_KeyA1Taken);
			Assert.Contains("keyA1", Data.toolBarBag.Cast<string>());
			Back(game);
		}

		/// <summary>Back from a machine to its station, once the pop-up of a taken item has faded: out
		/// of a closer point, then along the path.</summary>
		internal static void Back(Game game) { game.Run("wait 3.5", "pinch -300", "wait 2", "pinch -300", "wait 3"); }

		[Fact]
		public void RollingMachineFrontMazeLeftBottomAndKeyA1()
		{
			using (Game game = Level4Tests.Level4())
			{
				SolveRollingMachine(game);
				Assert.Equal(new[] { "keyA1" }, Data.toolBarBag.Cast<string>());
				Assert.Null(Data.currentCamSys);
			}
		}

		/// <summary>The windmill's radio stick taken, back at the station.</summary>
		static void WindMillRadioStick(Game game)
		{
			FlyTo(game, "windMill");
			Closer(game, "CloserPoint4");
			game.Run("drag pillarCover -150 0", "drag pillarCover -150 0", "wait 0.5", "tap radioStick", "wait 0.5");
			Assert.True(Data.windMill_RadioStickTaken);
			Back(game);
		}

		/// <summary>Twelve poker blocks from 3,3,3,2,2,3,3,4,4,3,3,3 round to 1.</summary>
		static readonly int[] PokerTaps = { 2, 2, 2, 3, 3, 2, 2, 1, 1, 2, 2, 2 };

		/// <summary>From the start: the windmill's radio stick and the rolling machine's keyA1 taken,
		/// then the radio machine solved up to its windmill stick, which is taken; back at the station.</summary>
		static void RadioToTheWindMillStick(Game game)
		{
			RadioToThePoker(game);
			Closer(game, "CloserPoint3");
			for (int i = 0; i < 12; i++)
				for (int t = 0; t < PokerTaps[i]; t++) game.Run("tap block" + (i + 1), "wait 0.6");
			game.Run("wait 4");
			Assert.True(Data.radioMachine_PokerSolved);
			Take(game, "CloserPoint6", "windMillStick");
			Assert.True(Data.radioMachine_WindMillStickTaken);
			Back(game);
		}

		/// <summary>From the start: the windmill's radio stick and the rolling machine's keyA1 put in
		/// the radio machine, whose poker cover then opens.</summary>
		static void RadioToThePoker(Game game)
		{
			WindMillRadioStick(game);
			SolveRollingMachine(game);
			Assert.Equal(new[] { "radioStick", "keyA1" }, Data.toolBarBag.Cast<string>());
			FlyTo(game, "radioMachine");
			Drop<RadioMachineBehavior>(game, "CloserPoint1", "radioMachine", "radioStick");
			Assert.True(Data.radioMachine_RadioStickFound);
			game.Run("drag radioStick 150 0", "wait 0.5");
			Drop<RadioMachineBehavior>(game, "CloserPoint2", "radioMachine", "keyA1", 3f);
			Assert.True(Data.radioMachine_KeyA1Found);
			Assert.Empty(Data.toolBarBag);
		}

		/// <summary>In Level4 from its start, a machine's solving steps leave this in the toolbar.</summary>
		static void Solves(System.Action<Game> steps, params string[] bag)
		{
			using (Game game = Level4Tests.Level4())
			{
				steps(game);
				Assert.Equal(bag, Data.toolBarBag.Cast<string>());
			}
		}

		[Fact]
		public void RadioMachineStickKeyA1PokerAndTheWindMillStick() { Solves(RadioToTheWindMillStick, "windMillStick"); }

		[Fact]
		public void APokerBlockTouchedWhileTheHorseAndKeyA2AreTakenTurnsAndGivesNeither()
		{
			using (Game game = Level4Tests.Level4("sphere_KeyA2Taken"))
			{
				RadioToThePoker(game);
				Back(game);
				BookHorseOut(game);
				game.Run("tap cubeHorse", "wait 0.5");
				Assert.True(Data.book_CubeHorseTaken);
				Back(game);
				game.Run("tap Door1_Out", "tap Door1_Out", "wait 3", "swipe 300 0", "wait 2");
				FlyTo(game, "radioMachine");
				Closer(game, "CloserPoint3");
				game.Run("tap block8", "wait 0.6");
				Transform block = Part<RadioMachineBehavior>("block8");
				Assert.Equal(1, block.GetComponent<RadioPokerBlocks>().status);
				Assert.True(block.GetComponent<Collider>().enabled && block.GetComponent<Renderer>().enabled);
				Assert.Equal(new[] { "cubeHorse" }, Data.toolBarBag.Cast<string>());
			}
		}

		/// <summary>The projector's coin drawer opened and coin2 taken; back at the station.</summary>
		static void ProjectorCoin(Game game)
		{
			FlyTo(game, "projector");
			Closer(game, "CloserPoint1");
			game.Run("drag coinHolderCover -40 0", "drag coinHolderCover -40 0", "wait 0.5", "tap coin2", "wait 0.5");
			Assert.True(Data.projector_CoinFound);
			game.Run("wait 5.5");
		}

		/// <summary>Turns that set the windmill's rollers to 9, 8, 10, 5 (stops of 36 degrees).</summary>
		static readonly string[] MillRollersTo98105 =
		{
			"drag roller1 0 -101", "drag roller2 0 -101", "drag roller2 0 -24", "drag roller3 0 -24", "drag roller4 0 101", "drag roller4 0 101",
		};

		/// <summary>From the start: the radio up to its windmill stick, the projector's coin and top
		/// cap, then the windmill solved to its film, which is taken; back at the station.</summary>
		static void SolveWindMill(Game game)
		{
			RadioToTheWindMillStick(game);
			ProjectorCoin(game);
			Closer(game, "CloserPoint2");
			game.Run("drag spinnerTop 0 37", "drag spinnerTop 0 37", "wait 0.5");
			Assert.True(Data.projector_TopCapSolved);
			Back(game);
			Assert.Equal(new[] { "windMillStick", "coin2" }, Data.toolBarBag.Cast<string>());
			FlyTo(game, "windMill");
			Drop<WindMillBehavior>(game, "CloserPoint1", "windMill", "windMillStick");
			Assert.True(Data.windMill_StickFound);
			game.Run("drag windMillStick 0 150", "wait 0.5");
			Assert.True(Data.windMill_StickSolved);
			game.Run("wait 1", "pinch -300", "wait 2");
			Closer(game, "CloserPoint2");
			game.Run(MillRollersTo98105);
			game.Run("wait 3");
			Assert.True(Data.windMill_NumGameSolved);
			Drop<WindMillBehavior>(game, "CloserPoint3", "windMill", "coin2", 2f);
			Assert.True(Data.windMill_CoinFound);
			Take(game, "CloserPoint3", "film");
			Assert.True(Data.windMill_FilmTaken);
			Back(game);
		}

		[Fact]
		public void WindMillRadioStickItsStickRollersCoinAndFilm() { Solves(SolveWindMill, "film"); }

		/// <summary>Turns of the projector's rollers from 2, 6, 10 to 2, 2, 2 (stops of 36 degrees).</summary>
		static readonly string[] ProjectorRollersAlike = { "drag middleRoller 0 -112", "drag middleRoller 0 -112", "drag outerRoller 0 112" };

		[Fact]
		public void ProjectorCoinTopCapFilmRollersPlateAndScrewDriver() { Solves(ProjectorToTheScrewDriver, "screwDriver"); }

		/// <summary>From the start: the windmill solved, then the projector up to its screwdriver, taken.</summary>
		static void ProjectorToTheScrewDriver(Game game)
		{
			SolveWindMill(game);
			FlyTo(game, "projector");
			Drop<ProjectorBehavior>(game, "CloserPoint4", "projector", "filmHolder/film");
			Assert.True(Data.projector_FilmFound);
			game.Run("drag filmHolderSlider 300 0", "wait 3");
			Assert.True(Data.projector_FilmSliderSolved);
			game.Run("pinch -300", "wait 2");
			Closer(game, "CloserPoint5");
			game.Run(ProjectorRollersAlike);
			game.Run("wait 3");
			Assert.True(Data.projector_RollersSolved);
			Closer(game, "CloserPoint6");
			game.Run("drag plate 0 -40", "drag plate 250 0", "drag plate 0 -60", "wait 3");
			Assert.True(Data.projector_MetalSliderSolved);
			Take(game, "CloserPoint7", "screwDriver");
			Assert.True(Data.projector_ScrewDriverTaken);
		}

		[Fact]
		public void ProjectorRulesTopCapLeftForTheCloseUpViewRollersAndReload()
		{
			using (Game game = Level4Tests.Level4("projector_FilmFound", "projector_FilmSliderSolved"))
			{
				ProjectorCoin(game);
				Closer(game, "CloserPoint2");
				// coin2's close-up view takes over from the orbit camera during the top cap's delay.
				game.Run("drag spinnerTop 0 37", "drag spinnerTop 0 37", "tap frame1A", "wait 3", "tap backToNormal", "wait 1");
				Assert.True(Data.projector_TopCapSolved);
				Closer(game, "CloserPoint5");
				game.Run(ProjectorRollersAlike);
				game.Run("wait 3");
				Assert.True(Data.projector_RollersSolved);

				Continue(game);
				FlyTo(game, "projector");
				Closer(game, "CloserPoint5");
				Assert.False(game.Session.Drag("innerRoller", 0, -112));
			}
		}

		/// <summary>The projector's screwdriver, given back after each screw, takes out the radio's four.</summary>
		[Fact]
		public void RadioMachineScrewsWithTheProjectorsScrewDriver()
		{
			using (Game game = Level4Tests.Level4())
			{
				ProjectorToTheScrewDriver(game);
				Back(game);
				FlyTo(game, "radioMachine");
				// The spinning dials stay covered until the screws are out.
				Assert.False(game.Session.Drag("spinBlockRoller7", 0, 200));
				Closer(game, "CloserPoint4");
				for (int i = 0; i < 4; i++) game.Run(DragTo("frame1A", "radioMachine", Part<RadioMachineBehavior>("screwDrivers").GetChild(i)), "wait 2");
				game.Run("wait 1");
				Assert.True(Data.radioMachine_ScrewsSolved);
				Assert.Empty(Data.toolBarBag);
			}
		}

		[Fact]
		public void RollingMachineRulesWrongRollersPointersBeforeTheMazeAndReload()
		{
			using (Game game = Level4Tests.Level4())
			{
				FlyTo(game, "rollingMachine");
				Closer(game, "CloserPoint3");
				game.Run(PointersTo1);
				game.Run("wait 1", "pinch -300", "wait 2");
				Assert.False(Data.rollingMachine_LeftPanelSolved);
				Closer(game, "CloserPoint1");
				game.Run(RollersTo6734.Take(7).ToArray());
				game.Run("wait 1");
				Assert.False(Data.rollingMachine_FrontPanelSolved);
				game.Run(RollersTo6734.Last(), "wait 2.5");
				Assert.True(Data.rollingMachine_FrontPanelSolved);

				Continue(game);
				Assert.True(Data.rollingMachine_FrontPanelSolved);
				Assert.False(Data.rollingMachine_RightPanelSolved);
				Assert.True(Object.FindObjectOfType<RollingMachineBehavior>().CloserPoint2.GetComponent<Collider>().enabled);
				Assert.False(Part<RollingMachineBehavior>("roller4").GetComponent<Collider>().enabled);
			}
		}
	}
}
