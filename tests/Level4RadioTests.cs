// Level4's radio machine after its screws: the block run over the eight spinning dials and the
// number rollers that open the book wall, from typed drags, saved, and restored on Continue.
using UnityEngine;
using Xunit;
using M = Tests.Level4MachineTests;

namespace Tests
{
	public class Level4RadioTests
	{
		/// <summary>The radio's stages up to the screws, and what they waited on, solved.</summary>
		static readonly string[] ScrewsOut =
		{
			"windMill_RadioStickTaken", "radioMachine_RadioStickFound", "radioMachine_KeyA1Found", "radioMachine_PokerSolved",
			"radioMachine_WindMillStickTaken", "projector_ScrewDriverTaken", "radioMachine_ScrewsSolved",
		};

		/// <summary>Drags that turn the dials (stops of 12 degrees: 5 px one, 10 two, 24 four, 37 five,
		/// 66 six, 200 seven) from 8, 20, 14, 12, 20, 1, 13, 25 so that the block runs on, a second
		/// for each piece: dial 0 to 1; 1 to 1 and 0 to 16; 2 to 30 and 1 to 15; 3 to 20 and 2 to 5;
		/// 4 to 16 and 3 to 1; 5 to 24 and 4 to 9; 6 to 30 and 5 to 15; 7 to 2 and 6 to 17; 7 to 16.</summary>
		static readonly string[] BlockRun =
		{
			"drag spinBlockRoller 0 -200", "wait 1.2",
			"drag spinBlockRoller1 0 200", "drag spinBlockRoller1 0 24", "drag spinBlockRoller 0 200", "drag spinBlockRoller 0 200", "drag spinBlockRoller 0 5", "wait 1.2",
			"drag spinBlockRoller2 0 -200", "drag spinBlockRoller2 0 -200", "drag spinBlockRoller1 0 200", "drag spinBlockRoller1 0 200", "wait 1.2",
			"drag spinBlockRoller3 0 200", "drag spinBlockRoller3 0 5", "drag spinBlockRoller2 0 37", "wait 1.2",
			"drag spinBlockRoller4 0 -24", "drag spinBlockRoller3 0 200", "drag spinBlockRoller3 0 24", "wait 1.2",
			"drag spinBlockRoller5 0 -200", "drag spinBlockRoller4 0 -200", "wait 1.2",
			"drag spinBlockRoller6 0 -200", "drag spinBlockRoller6 0 -66", "drag spinBlockRoller5 0 -200", "drag spinBlockRoller5 0 -10", "wait 1.2",
			"drag spinBlockRoller7 0 200", "drag spinBlockRoller6 0 -200", "drag spinBlockRoller6 0 -66", "wait 1.2",
			"drag spinBlockRoller7 0 200", "drag spinBlockRoller7 0 200", "wait 1.2",
		};

		/// <summary>Drags that turn the number rollers (stops of 36 degrees: 16 px one, 66 two) from 1 to 6, 8, 3, 9.</summary>
		static readonly string[] Numbers6839 =
		{
			"drag roller1 0 66", "drag roller1 0 66", "drag roller1 0 16", "drag roller2 0 -66", "drag roller2 0 -16", "drag roller3 0 66", "drag roller4 0 -66",
		};

		static RadioMachineBehavior Radio { get { return Object.FindObjectOfType<RadioMachineBehavior>(); } }

		static Transform Part(string name) { return Radio.transform.Find(name); }

		/// <summary>Level4 from a profile whose radio has its screws out, at the radio's closer point.</summary>
		static Game AtTheRadio(string point)
		{
			Game game = Level4Tests.Level4(ScrewsOut);
			M.FlyTo(game, "radioMachine");
			M.Closer(game, point);
			return game;
		}

		[Fact]
		public void RadioMachineBlockRunsOverTheDialsAndTheNumbersOpenTheBookWall()
		{
			using (Game game = AtTheRadio("CloserPoint7"))
			{
				game.Run(BlockRun);
				Assert.True(Data.radioMachine_Spinner9Solved);
				Assert.True(Part("spinBlockEnd").GetComponent<Renderer>().enabled);
				Assert.True(Game.Saved("radioMachine_Spinner9Solved"));
				game.Run("wait 2");
				M.Closer(game, "CloserPoint5");
				game.Run(Numbers6839);
				Assert.True(Data.radioMachine_NumGameSolved);
				Assert.True(Game.Saved("radioMachine_NumGameSolved"));
				Camera observer = Radio.observeCamera_book;
				game.Run("wait 1.2");
				Assert.True(observer.enabled);
				game.Run("wait 2.5");
				Assert.False(observer.enabled);
				Assert.Equal(1f, Part("bookWall").GetComponent<Animation>()["wall_Open"].normalizedTime);
				Assert.True(Level4Tests.Find<SmoothOrbitCam>("CameraSystem-radioMachine").isActivate());
				Assert.Empty(Data.toolBarBag);
			}
		}

		[Fact]
		public void RadioMachineRulesNumbersWaitOnTheDialsWrongStopsAndReload()
		{
			using (Game game = AtTheRadio("CloserPoint5"))
			{
				game.Run(Numbers6839);
				game.Run("wait 0.5");
				Assert.False(Data.radioMachine_NumGameSolved);
				game.Run("drag roller4 0 -66", "pinch -300", "wait 2");
				M.Closer(game, "CloserPoint7");
				game.Run("drag spinBlockRoller7 0 -200", "drag spinBlockRoller7 0 -16", "wait 1.2");
				Assert.False(Data.radioMachine_Spinner9Solved);
				game.Run("drag spinBlockRoller7 0 5", "wait 1.2");
				Assert.False(Data.radioMachine_Spinner9Solved);
				game.Run("drag spinBlockRoller7 0 200", "drag spinBlockRoller7 0 10");
				game.Run(BlockRun);
				Assert.True(Data.radioMachine_Spinner9Solved);
				Assert.False(Data.radioMachine_NumGameSolved);
				game.Run("wait 2");
				M.Closer(game, "CloserPoint5");
				game.Run("drag roller4 0 66", "wait 0.5");
				Assert.True(Data.radioMachine_NumGameSolved);

				M.Continue(game);
				Assert.True(Data.radioMachine_Spinner9Solved && Data.radioMachine_NumGameSolved);
				int[] solved = { 16, 15, 5, 1, 9, 15, 17, 16 };
				for (int i = 0; i < 8; i++)
				{
					Transform dial = Part("spinBlockRoller" + (i == 0 ? "" : i.ToString()));
					Assert.Equal(solved[i], dial.GetComponent<RotateLikeLocker>().curValue);
					Assert.False(dial.GetComponent<Collider>().enabled);
				}
				Assert.True(Part("spinBlockEnd").GetComponent<Renderer>().enabled && !Part("spinBlock").GetComponent<Renderer>().enabled);
				Assert.False(Radio.CloserPoint7.activeSelf || Radio.CloserPoint5.activeSelf || Part("gameCover2").gameObject.activeSelf);
				Assert.Equal(1f, Part("bookWall").GetComponent<Animation>()["wall_Open"].normalizedTime);
			}
		}
	}
}
