// Level2 through the host's scene and typed input: the level starts, the swiper flies between stations and hands over to the machines' orbit cameras, and the machines are solved, saved and restored.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Level2Tests
	{
		// ------------------------------------------------------------ helpers

		/// <summary>Level2 opened as from the editor, past its chapter title.</summary>
		internal static Game Level2()
		{
			var game = new Game();
			game.Run("load Level2", "wait 6");
			return game;
		}

		/// <summary>A double tap on a collider: a path from the swiper, a closer point in an orbit view.</summary>
		internal static void DoubleTap(Game game, string name, float wait)
		{
			game.Run("tap " + name, "tap " + name, "wait " + wait);
		}

		static MovementScript2 Mover { get { return Object.FindObjectOfType<MovementScript2>(); } }

		/// <summary>The object of that name (PARENT/NAME: the one under PARENT), as the tap command finds it.</summary>
		internal static Transform Named(string name, string parent = null)
		{
			int slash = name.LastIndexOf('/');
			if (slash >= 0) { parent = name.Substring(0, slash); name = name.Substring(slash + 1); }
			return Object.FindObjectsOfType<Transform>().First(t => t.name == name && (parent == null || t.parent?.name == parent));
		}

		/// <summary>Drags `from` (a toolbar slot or a part) so that the finger ends over the world
		/// point, as seen by the active camera.</summary>
		internal static void DragTo(Game game, string from, Vector3 start, Vector3 world)
		{
			Vector3 a = start, b = Data.activateCamera.WorldToScreenPoint(world);
			game.Run($"drag {from} {Mathf.RoundToInt(b.x - a.x)} {Mathf.RoundToInt(b.y - a.y)}", "wait 0.2");
		}

		/// <summary>Drags the first toolbar item onto the named target.</summary>
		internal static void DropItem(Game game, string target, string parent)
		{
			Vector3 slot = ((RectTransform)Named("frame1A").transform).position;
			DragTo(game, "frame1A", slot, Named(target, parent).GetComponent<Collider>().bounds.center);
		}

		/// <summary>The tomb's slots, as SkullTombBehavior lays them out, and the order it accepts first.</summary>
		static readonly Vector3[] TombSlots =
		{
			new Vector3(0.049f, 0.4116f, 0), new Vector3(-0.0689f, 0.4116f, 0), new Vector3(-0.1283f, 0.4116f, 0),
			new Vector3(0.1101f, 0.366f, 0), new Vector3(0.049f, 0.366f, 0), new Vector3(-0.0689f, 0.366f, 0),
			new Vector3(-0.1283f, 0.366f, 0), new Vector3(0.1101f, 0.2705f, 0), new Vector3(0.049f, 0.2705f, 0),
			new Vector3(-0.0689f, 0.2705f, 0), new Vector3(-0.1283f, 0.2705f, 0), new Vector3(0.1101f, 0.2205f, 0),
			new Vector3(0.049f, 0.2205f, 0), new Vector3(-0.0689f, 0.2205f, 0),
		};
		static readonly string[] TombOrder = { "n28", "n29", "n21", "n27", "n23", "n30", "n20", "n18", "n32", "n33", "n17", "n31", "n19", "n26" };

		/// <summary>Drags a stone to a slot; TouchDrag_Rigidbody holds a tomb stone half a unit to
		/// the right of the finger, on the plane of the stone's face.</summary>
		internal static void PlaceStone(Game game, string stone, int slot)
		{
			Transform t = Named(stone, "numbers");
			Bounds b = t.GetComponent<Collider>().bounds;
			Vector3 face = new Vector3(0, 0, b.min.z - t.position.z);
			DragTo(game, stone, Data.activateCamera.WorldToScreenPoint(b.center), t.parent.TransformPoint(TombSlots[slot]) - new Vector3(0.5f, 0, 0) + face);
		}

		/// <summary>Turns a dial (a DragRigidbody free about the camera's view axis) by the given
		/// degrees: the finger takes its handle and goes round the axis.</summary>
		internal static void Turn(Game game, string dial, float degrees)
		{
			Transform t = Named(dial);
			Camera cam = Data.activateCamera;
			Vector3 from = cam.WorldToScreenPoint(t.GetComponent<Collider>().bounds.center);
			Physics.Raycast(cam.ScreenPointToRay(from), out RaycastHit hit);
			Vector3 to = Quaternion.AngleAxis(degrees, t.forward) * (hit.point - t.position) + t.position;
			DragTo(game, dial, from, to);
			// DragRigidbody lets go of a press half a second after it began.
			game.Run("wait 0.4");
		}

		/// <summary>Drags a weight from the balance's tray onto its right disc.</summary>
		internal static void Weigh(Game game, string weight)
		{
			Vector3 from = Data.activateCamera.WorldToScreenPoint(Named(weight, "weights").GetComponent<Collider>().bounds.center);
			DragTo(game, "weights/" + weight, from, Named("wgtCollider").GetComponent<Collider>().bounds.center);
		}

		/// <summary>A profile saved by the game with the given flags and bag, then Level2 loaded on it:
		/// where the pyramid's puzzle, which is not in the code, would have led.</summary>
		internal static void FromProfile(Game game, string[] flags, params string[] bag)
		{
			foreach (string f in flags) typeof(Data).GetField(f).SetValue(null, true);
			Data.toolBarBag.Clear();
			foreach (string item in bag) Data.toolBarBag.Add(item);
			SaveFilesSecurity.Save();
			game.Restart();
			game.Run("load Level2", "wait 6");
		}

		/// <summary>Solves the table and the tomb, which opens the door to the second room, and flies there.</summary>
		internal static void ToRoom2(Game game)
		{
			TakeSkull(game);
			FindTombSkull(game);
			for (int i = 0; i < TombOrder.Length; i++) PlaceStone(game, TombOrder[i], i);
			game.Run("wait 5", "pinch -200", "wait 2", "pinch -200", "wait 6");
			DoubleTap(game, "Door2_In", 4);
		}

		/// <summary>From the level's start: the table's skull into the bag, back to the swiper.</summary>
		internal static void TakeSkull(Game game)
		{
			DoubleTap(game, "table", 5);
			DoubleTap(game, "CloserPoint1", 2);
			game.Run("tap skull", "wait 4", "pinch -200", "wait 2", "pinch -200", "wait 6");
		}

		/// <summary>After TakeSkull: the tomb, its skull laid down, and the view of the stones.</summary>
		internal static void FindTombSkull(Game game)
		{
			DoubleTap(game, "Door1_In", 5);
			DoubleTap(game, "CloserPoint1", 2);
			DropItem(game, "skull", "floorSpecial");
			game.Run("wait 13", "pinch -200", "wait 2");
			DoubleTap(game, "CloserPoint2", 2);
		}

		// ------------------------------------------------------------ the level

		[Fact]
		public void LevelBecomesReadyAndFliesToAMachineAndBack()
		{
			using (var game = Level2())
			{
				Assert.True(Data.CameraSystemsAreReady);
				Assert.Equal(10, Data.CameraSystems.Count);
				Assert.Equal(11, Data.CameraPaths.Count);
				Transform rig = Object.FindObjectOfType<NewSwiperRotation2>().transform;

				DoubleTap(game, "table", 5);
				Assert.True(Data.attachingSwiperCameraToOrbitCam);
				Assert.Equal("CameraSystem-table", Data.activateCamSys.name);
				Assert.Equal(new[] { "Camera-table" }, Camera.allCameras.Select(c => c.name));

				game.Run("pinch -200", "wait 6");
				Assert.False(Data.attachingSwiperCameraToOrbitCam);
				Assert.DoesNotContain(true, Data.WhichCameraSysIsActive.Values.Cast<bool>());
				Assert.Equal(new[] { "SwiperCamera" }, Camera.allCameras.Select(c => c.name));
				Assert.Equal(Vector3.zero, rig.position);
			}
		}

		[Fact]
		public void RoomsAreJoinedByTheirDoorsAndTheFinalDoorLeavesForLevel3()
		{
			using (var game = Level2())
			{
				// A door the machines have not opened yet is not flown through.
				DoubleTap(game, "Door2_In", 4);
				Assert.Null(Mover.curCameraPath);
				// The tomb, the mirror and the strange box open the doors; their solved stages are
				// restored from the profile.
				FromProfile(game, new[] { "skullTomb_TombCoreSolved", "mirror_BadgeTaken", "strangeBox_BottomDrawerSolved" });
				Transform rig = Object.FindObjectOfType<NewSwiperRotation2>().transform;
				DoubleTap(game, "Door2_In", 4);
				Assert.Equal(new Vector3(0, 0, 100), rig.position);
				DoubleTap(game, "Door3_In", 4);
				Assert.Equal(new Vector3(0, 0, 200), rig.position);
				DoubleTap(game, "DoorFinal_Out", 1);
				Assert.Equal(new[] { "observeCamera_finish" }, Camera.allCameras.Select(c => c.name));
				game.Run("wait 4");
				Assert.Equal("Level3", game.Scene);
				Assert.Equal("Level3", Data.sceneInFile);
				Assert.Empty(Data.toolBarBag);
			}
		}

		[Fact]
		public void ContinueBringsBackLevel2WithTheBagItsProfileSaved()
		{
			using (var game = new Game())
			{
				game.NewProfile("ann");
				game.Run("load Level2", "wait 6");
				// As a profile that has come through Level0 (Continue shows only after its intro).
				Data.ModernKidsRoomAnimationFinished = true;
				TakeSkull(game);
				game.Restart();
				game.ToProfiles();
				game.Run("tap File1", "wait 2", "tap ContinueGame", "wait 5");
				Assert.Equal("Level2", game.Scene);
				Assert.Equal("ANN", Data.curFileName);
				Assert.Equal(new object[] { "skull" }, Data.toolBarBag.Cast<object>());
				Assert.True(Data.tableSkull_SkullTaken && Data.CameraSystemsAreReady);
			}
		}

		[Fact]
		public void ATapDuringTheChapterTitleOrASingleTapDoesNotFly()
		{
			using (var game = new Game())
			{
				game.Run("load Level2");
				for (int i = 0; i < 600 && !Data.showingChapter; i++) game.Session.Frame();
				Assert.True(Data.showingChapter);
				DoubleTap(game, "table", 3);
				Assert.Null(Mover.curCameraPath);
				game.Run("wait 2", "tap table", "wait 3");
				Assert.Null(Mover.curCameraPath);
			}
		}

		[Fact]
		public void PathHandsOverAtTheEndAndBackBelow97Percent()
		{
			using (var game = Level2())
			{
				DoubleTap(game, "table", 0.5f);
				Assert.True(Mover.percentage > 0 && Mover.percentage < 100);
				Assert.False(Data.attachingSwiperCameraToOrbitCam);
				game.Run("wait 5");
				Assert.Equal(100, Mover.percentage);
				Assert.True(Data.attachingSwiperCameraToOrbitCam);
				game.Run("pinch -200");
				for (int i = 0; i < 600 && Mover.percentage > 96; i++) game.Session.Frame();
				Assert.False(Mover.attachingSwiperCamToOrbitCam);
				Assert.True(Camera.allCameras.Single().name == "SwiperCamera");
			}
		}

		// ------------------------------------------------------------ machines

		[Fact]
		public void TableSkullIsTakenIntoTheBagAndSaved()
		{
			using (var game = Level2())
			{
				TakeSkull(game);
				Assert.True(Data.tableSkull_SkullTaken);
				Assert.Equal(new object[] { "skull" }, Data.toolBarBag.Cast<object>());
				Assert.True(File.Exists(game.ProfileFile("")));
			}
		}

		[Fact]
		public void TableSkullIsOnlyReachedFromItsCloserPointAndStaysTakenOnReload()
		{
			using (var game = Level2())
			{
				DoubleTap(game, "table", 5);
				Assert.False(Named("skull", "TableSkull").GetComponent<Collider>().enabled);
				game.Run("pinch -200", "wait 6");
				TakeSkull(game);
				game.Restart();
				game.Run("load Level2", "wait 2");
				Assert.True(Data.tableSkull_SkullTaken);
				Assert.False(Object.FindObjectOfType<TableSkullBehavior>().closerPoint1.GetComponent<Collider>().enabled);
				Assert.False(Named("skull", "TableSkull").GetComponent<Collider>().enabled);
				Assert.All(Named("skull", "skull").GetComponentsInChildren<MeshRenderer>().Skip(1), r => Assert.False(r.enabled));
			}
		}

		[Fact]
		public void SkullTombTakesTheSkullThenTheStonesOpenTheDoor()
		{
			using (var game = Level2())
			{
				TakeSkull(game);
				FindTombSkull(game);
				Assert.True(Data.skullTomb_skullFound);
				Assert.Empty(Data.toolBarBag);
				for (int i = 0; i < TombOrder.Length; i++) PlaceStone(game, TombOrder[i], i);
				game.Run("wait 4");
				Assert.True(Data.skullTomb_TombCoreSolved);
				Assert.True(Named("Door2_In").GetComponent<Collider>().enabled);

				game.Restart();
				game.Run("load Level2", "wait 2");
				Assert.True(Data.skullTomb_skullFound && Data.skullTomb_TombCoreSolved);
				Assert.True(Named("Door2_In").GetComponent<Collider>().enabled);
				Assert.False(Object.FindObjectOfType<SkullTombBehavior>().floorSpecial.gameObject.activeSelf);
			}
		}

		[Fact]
		public void TombStonesInAWrongOrderDoNotSolve()
		{
			using (var game = Level2())
			{
				TakeSkull(game);
				FindTombSkull(game);
				string[] wrong = (string[])TombOrder.Clone();
				wrong[0] = "n26"; wrong[13] = "n28";
				for (int i = 0; i < wrong.Length; i++) PlaceStone(game, wrong[i], i);
				game.Run("wait 2");
				Assert.False(Data.skullTomb_TombCoreSolved);
				Assert.False(Named("Door2_In").GetComponent<Collider>().enabled);
			}
		}
	
		/// <summary>In the second room: the hourglass, flipped from CloserPoint1.</summary>
		static void FlipHourGlass(Game game)
		{
			DoubleTap(game, "hourGlass", 5);
			DoubleTap(game, "CloserPoint1", 2);
			Turn(game, "body", 185);
			game.Run("wait 3", "pinch -200", "wait 2");
		}

		static int Value(string dial) { return Named(dial).GetComponent<RotateLikeLocker>().curValue; }

		/// <summary>In the second room: the hourglass solved stage by stage, its pointer and keyD taken, back to the swiper.</summary>
		static void SolveHourGlass(Game game)
		{
			FlipHourGlass(game);
			DoubleTap(game, "CloserPoint6", 2);
			Turn(game, "discMiddle", 45);
			Turn(game, "discOuter", 135);
			game.Run("wait 4", "pinch -200", "wait 2");
			DoubleTap(game, "CloserPoint2", 2);
			Turn(game, "roller1", 120);
			game.Run("wait 4", "pinch -200", "wait 2");
			DoubleTap(game, "CloserPoint3", 2);
			Turn(game, "roller2", 90);
			Turn(game, "roller2", 90);
			game.Run("wait 3", "pinch -200", "wait 2");
			DoubleTap(game, "CloserPoint6", 2);
			game.Run("tap pointer", "wait 4", "pinch -200", "wait 2");
			DoubleTap(game, "CloserPoint7", 2);
			game.Run("tap keyD", "wait 4", "pinch -200", "wait 2", "pinch -200", "wait 6");
		}

		[Fact]
		public void HourGlassFlipsThenDiscsAndRollersOpenThePointerAndKeyDIsTaken()
		{
			using (var game = Level2())
			{
				ToRoom2(game);
				SolveHourGlass(game);
				Assert.True(Data.hourGlass_FlipBody && Data.hourGlass_CirclesSolved && Data.hourGlass_Roller1Solved && Data.hourGlass_Roller2Solved);
				Assert.True(Data.hourGlass_PointerTaken && Data.hourGlass_KeyDTaken);
				Assert.Equal(new object[] { "pointer", "keyD" }, Data.toolBarBag.Cast<object>());

				game.Restart();
				game.Run("load Level2", "wait 2");
				Assert.True(Data.hourGlass_Roller2Solved && Data.hourGlass_PointerTaken);
				var glass = Object.FindObjectOfType<HourHGlassBehavior>();
				Assert.False(glass.CloserPoint1.activeSelf);
				Assert.True(glass.CloserPoint6.GetComponent<Collider>().enabled);
				Assert.Equal(1, Value("discMiddle"));
				Assert.False(Named("pointer").GetComponent<Renderer>().enabled);
			}
		}

		[Fact]
		public void HourGlassDiscsAndRollersDoNotSolveOutOfOrder()
		{
			using (var game = Level2())
			{
				ToRoom2(game);
				DoubleTap(game, "hourGlass", 5);
				DoubleTap(game, "CloserPoint1", 2);
				Turn(game, "discOuter", 135);
				Assert.Equal(6, Value("discOuter"));
				Turn(game, "body", 90);
				game.Run("wait 2");
				Assert.False(Data.hourGlass_FlipBody);
				Turn(game, "body", 95);
				game.Run("wait 3", "pinch -200", "wait 2");
				DoubleTap(game, "CloserPoint2", 2);
				Turn(game, "roller1", 120);
				game.Run("wait 2");
				Assert.Equal(3, Value("roller1"));
				Assert.False(Data.hourGlass_Roller1Solved);
				game.Run("pinch -200", "wait 2");
				DoubleTap(game, "CloserPoint6", 2);
				Turn(game, "discMiddle", 90);
				Turn(game, "discOuter", 135);
				game.Run("wait 2");
				Assert.False(Data.hourGlass_CirclesSolved);
			}
		}
	
		/// <summary>At the balance from the swiper: the hourglass's pointer into its place, and the
		/// view of the weights.</summary>
		static void PlaceBalancePointer(Game game)
		{
			DoubleTap(game, "balance", 5);
			DoubleTap(game, "CloserPoint1", 2);
			DropItem(game, "pointer", "Balance");
			game.Run("wait 5");
			DoubleTap(game, "CloserPoint5", 2);
		}

		[Fact]
		public void BalanceTakesThePointerIsWeighedLevelAndItsButtonsGiveThePendulum()
		{
			using (var game = Level2())
			{
				ToRoom2(game);
				SolveHourGlass(game);
				PlaceBalancePointer(game);
				Assert.True(Data.balance_PointerFound);
				foreach (string w in new[] { "wgt_B_3", "wgt_C_7", "wgt_C_8" })
				{
					Weigh(game, w);
					game.Run("wait 6");
				}
				Assert.True(Data.balance_BalanceSolved);
				game.Run("wait 2", "pinch -200", "wait 2");
				DoubleTap(game, "CloserPoint3", 2);
				game.Run("tap btnA", "tap btnB", "tap btnC", "tap btnD", "tap btnH", "tap btnI", "tap btnL", "wait 4");
				Assert.True(Data.balance_BtnSolved);
				game.Run("tap pendulum", "wait 4", "pinch -200", "wait 2");
				DoubleTap(game, "CloserPoint4", 2);
				game.Run("tap keyB", "wait 4");
				Assert.True(Data.balance_PendulumTaken && Data.balance_KeyBTaken);
				Assert.Equal(new object[] { "keyD", "pendulum", "keyB" }, Data.toolBarBag.Cast<object>());

				game.Restart();
				game.Run("load Level2", "wait 2");
				Assert.True(Data.balance_BtnSolved && Data.balance_PendulumTaken);
				Assert.Equal(270f, Named("mainBalance").localEulerAngles.z, 2);
				Assert.False(Named("pendulum").GetComponent<Collider>().enabled);
			}
		}

		[Fact]
		public void BalanceTooHeavyIsNotLevelAndAWeightTakenOffTiltsBack()
		{
			using (var game = Level2())
			{
				ToRoom2(game);
				SolveHourGlass(game);
				PlaceBalancePointer(game);
				Weigh(game, "wgt_A_1");
				game.Run("wait 6");
				// Neither an empty spot on the disc nor the weight already laid there moves the beam.
				float laid = Named("mainBalance").localEulerAngles.z;
				game.Run("tap right_disc/wgt_C_9", "wait 3");
				Weigh(game, "wgt_A_1");
				game.Run("wait 6");
				Assert.Equal(laid, Named("mainBalance").localEulerAngles.z, 2);
				Weigh(game, "wgt_A_2");
				game.Run("wait 6");
				float beam = Named("mainBalance").localEulerAngles.z;
				Assert.True(beam > 270.3f);
				Assert.False(Data.balance_BalanceSolved);
				game.Run("tap right_disc/wgt_A_2", "wait 6");
				Assert.True(Named("mainBalance").localEulerAngles.z < beam - 2f);
				Assert.False(Data.balance_BalanceSolved);
				DoubleTap(game, "CloserPoint3", 1);
				Assert.False(Data.balance_BtnSolved);
				// A run left halfway for the close-up of an item ends on the return.
				game.Run("pinch -200", "wait 2");
				DoubleTap(game, "CloserPoint5", 2);
				Weigh(game, "wgt_A_2");
				game.Run("tap frame1A", "wait 5", "tap backToNormal", "wait 1");
				float back = Named("mainBalance").localEulerAngles.z;
				game.Run("wait 6");
				Assert.Equal(back, Named("mainBalance").localEulerAngles.z, 2);
			}
		}
	
		[Fact]
		public void MirrorClockHandsOpenTheKeyHoleAndKeyAIsTakenFromBehindItsCover()
		{
			using (var game = Level2())
			{
				ToRoom2(game);
				DoubleTap(game, "mirror", 5);
				DoubleTap(game, "CloserPoint1", 2);
				Turn(game, "hourPointer", 137.14f);
				game.Run("wait 1");
				Assert.False(Data.mirror_HourMinuteSolved);
				Turn(game, "minutePointer", 90);
				Turn(game, "minutePointer", 90);
				game.Run("wait 3", "pinch -200", "wait 2");
				Assert.True(Data.mirror_HourMinuteSolved);
				Assert.False(Data.mirror_KeyFound);

				DoubleTap(game, "CloserPoint2", 2);
				game.Run("tap keyA", "wait 1");
				Assert.False(Data.mirror_KeyATaken);
				Turn(game, "hidingKeyCover", 90);
				game.Run("tap keyA", "wait 4");
				Assert.True(Data.mirror_KeyATaken);
				Assert.Equal(new object[] { "keyA" }, Data.toolBarBag.Cast<object>());

				game.Restart();
				game.Run("load Level2", "wait 2");
				Assert.True(Data.mirror_HourMinuteSolved && Data.mirror_KeyATaken);
				Assert.False(Named("hourPointer").GetComponent<Collider>().enabled);
				Assert.Equal(50f, Named("hourPointer").localEulerAngles.z, 1);
				Assert.Equal(180f, Named("minutePointer").localEulerAngles.z, 1);
				Assert.False(Named("keyA").GetComponent<Renderer>().enabled);
			}
		}
	
		/// <summary>Slides a handler of the strange box's top drawer to the given local coordinate
		/// along its free axis (x or z of the drawer).</summary>
		static void Slide(Game game, string handler, char axis, float to)
		{
			Transform t = Named(handler);
			Camera cam = Data.activateCamera;
			Vector3 from = cam.WorldToScreenPoint(t.GetComponent<Collider>().bounds.center);
			Physics.Raycast(cam.ScreenPointToRay(from), out RaycastHit hit);
			Vector3 move = axis == 'x' ? new Vector3(to - t.localPosition.x, 0, 0) : new Vector3(0, 0, to - t.localPosition.z);
			DragTo(game, handler, from, hit.point + t.parent.TransformPoint(move) - t.parent.position);
			game.Run("wait 0.4");
		}

		/// <summary>At the strange box: a key from the bag laid in its hole and turned, back a layer.</summary>
		static void KeyIntoStrangeBox(Game game, string closerPoint, string key)
		{
			DoubleTap(game, closerPoint, 2);
			DropItem(game, key, "StrangeBox");
			game.Run("wait 1");
			Turn(game, "StrangeBox/" + key, 95);
			game.Run("wait 4", "pinch -200", "wait 2");
		}

		[Fact]
		public void StrangeBoxIsSolvedStageByStageAndOpensTheFinalDoor()
		{
			using (var game = Level2())
			{
				// The second and third rooms open, the filter is in its place, keyB and keyD are in
				// the bag: the state the pyramid's puzzle (not in the code) would lead to.
				FromProfile(game, new[] { "skullTomb_TombCoreSolved", "mirror_BadgeTaken", "woodBox_FilterTaken", "strangeBox_FilterFound" }, "keyB", "keyD");
				ToRoom3Machine(game, "strangeBox");
				DoubleTap(game, "CloserPoint1", 2);
				Turn(game, "leftTopRoller", -45);
				Turn(game, "rightTopRoller", 135);
				game.Run("wait 1");
				Assert.False(Data.strangeBox_RollersSolved);
				Turn(game, "rightTopRoller", -45);
				game.Run("wait 4", "pinch -200", "wait 2");
				Assert.True(Data.strangeBox_RollersSolved);
				DoubleTap(game, "CloserPoint2", 2);
				Slide(game, "hHandler", 'z', -0.0466f);
				Slide(game, "vHandler", 'x', 0.0505f);
				game.Run("wait 5", "pinch -200", "wait 2");
				Assert.True(Data.strangeBox_TopDrawerSolved);
				KeyIntoStrangeBox(game, "CloserPoint3", "keyB");
				Assert.True(Data.strangeBox_KeyBSolved);
				DoubleTap(game, "CloserPoint4", 2);
				foreach (var (tile, taps) in new[] { ("map2", 2), ("map4", 3), ("map6", 3), ("map7", 2), ("map8", 1) })
					for (int i = 0; i < taps; i++) game.Run("tap " + tile, "wait 0.6");
				game.Run("wait 4", "pinch -200", "wait 2");
				Assert.True(Data.strangeBox_MazSolved);
				KeyIntoStrangeBox(game, "CloserPoint5", "keyD");
				Assert.True(Data.strangeBox_KeyDSolved);
				Assert.Empty(Data.toolBarBag);
				DoubleTap(game, "CloserPoint6", 2);
				foreach (var (roller, degrees) in new[] { (1, 112.5f), (1, 112.5f), (2, 135f), (2, 135f), (3, 90f), (4, 45f) })
					Turn(game, "bottomDrawer/roller" + roller, degrees);
				game.Run("wait 6");
				Assert.True(Data.strangeBox_BottomDrawerSolved);
				Assert.True(Named("DoorFinal_Out").GetComponent<Collider>().enabled);

				game.Restart();
				game.Run("load Level2", "wait 2");
				Assert.True(Data.strangeBox_BottomDrawerSolved);
				Assert.True(Named("DoorFinal_Out").GetComponent<Collider>().enabled);
				Assert.False(Object.FindObjectOfType<StrangeBoxBehavior>().CloserPoint6.activeSelf);
			}
		}
	
		/// <summary>From the first room to the third through the opened doors, and to a machine there.</summary>
		static void ToRoom3Machine(Game game, string machine)
		{
			DoubleTap(game, "Door2_In", 4);
			DoubleTap(game, "Door3_In", 4);
			DoubleTap(game, machine, 6);
		}

		[Fact]
		public void WoodBoxTakesTheBadgeCoinsKeyAAndChessInTurn()
		{
			using (var game = Level2())
			{
				// The mirror's badge taken (its stage waits on the pyramid's mirror key) opens the
				// third room; the badge and key A are in the bag.
				FromProfile(game, new[] { "skullTomb_TombCoreSolved", "mirror_BadgeTaken" }, "badge", "keyA");
				ToRoom3Machine(game, "woodBox");
				DoubleTap(game, "CloserPoint1", 2);
				DropItem(game, "badge", "WoodBox");
				game.Run("wait 4", "pinch -200", "wait 2");
				Assert.True(Data.woodBox_BadgeFound);
				DoubleTap(game, "CloserPoint2", 2);
				foreach (var (coin, degrees) in new[] { (2, 270f), (3, 135f), (4, 315f), (5, 90f), (6, 90f) })
					Turn(game, "coin" + coin, degrees);
				game.Run("wait 1");
				Assert.False(Data.woodBox_CoinSolved);
				Turn(game, "coin6", -45);
				game.Run("wait 3", "pinch -200", "wait 2");
				Assert.True(Data.woodBox_CoinSolved);
				DoubleTap(game, "CloserPoint3", 2);
				DropItem(game, "keyA", "drawer1");
				game.Run("wait 5", "pinch -200", "wait 2");
				Assert.True(Data.woodBox_KeyAFound);
				DoubleTap(game, "CloserPoint4", 2);
				foreach (string chess in new[] { "chess4", "chess2", "chess1", "chess4", "chess3", "chess2", "chess1", "chess3" })
					game.Run("tap " + chess, "wait 0.6");
				game.Run("wait 3");
				Assert.True(Data.woodBox_ChessSolved);
				Assert.Empty(Data.toolBarBag);

				game.Restart();
				game.Run("load Level2", "wait 2");
				Assert.True(Data.woodBox_ChessSolved);
				var box = Object.FindObjectOfType<WoodBoxBehavior>();
				Assert.False(box.CloserPoint4.activeSelf);
				Assert.False(Named("coin2").GetComponent<Collider>().enabled);
			}
		}

		/// <summary>The wooden box's stages up to `last` restored from a profile holding `bag`; at the box.
		/// keyC comes from the pyramid's puzzle, which is not in the code (nothing registers keyC for
		/// DragUI), so its drop is not typed: the filter's test starts with keyC already in.</summary>
		static void AtWoodBox(Game game, string last, params string[] bag)
		{
			string[] stages = { "woodBox_BadgeFound", "woodBox_CoinSolved", "woodBox_KeyAFound", "woodBox_ChessSolved", "woodBox_KeyCFound" };
			FromProfile(game, stages.Take(System.Array.IndexOf(stages, last) + 1).Concat(new[] { "skullTomb_TombCoreSolved", "mirror_BadgeTaken" }).ToArray(), bag);
			ToRoom3Machine(game, "woodBox");
		}

		[Fact]
		public void WoodBoxDrawer2FilterGoesIntoTheStrangeBox()
		{
			using (var game = Level2())
			{
				AtWoodBox(game, "woodBox_KeyCFound");
				var box = Object.FindObjectOfType<WoodBoxBehavior>();
				Assert.True(box.CloserPoint5.activeSelf);
				DoubleTap(game, "CloserPoint5", 2);
				game.Run("tap drawer2/filter", "wait 4");
				Assert.True(Data.woodBox_FilterTaken);
				Assert.Equal(new object[] { "filter" }, Data.toolBarBag.Cast<object>());

				game.Run("pinch -200", "wait 2", "pinch -200", "wait 6");
				DoubleTap(game, "strangeBox", 6);
				DoubleTap(game, "CloserPoint1", 2);
				// The rollers wait on the filter: they cannot be taken before it is in.
				Turn(game, "leftTopRoller", -45);
				Assert.Equal(1, Value("leftTopRoller"));
				DropItem(game, "filter", "StrangeBox");
				game.Run("wait 2");
				Assert.True(Data.strangeBox_FilterFound);
				Assert.True(Named("leftTopRoller").GetComponent<Collider>().enabled);
				Assert.Empty(Data.toolBarBag);

				game.Restart();
				game.Run("load Level2", "wait 2");
				Assert.True(Data.woodBox_FilterTaken && Data.strangeBox_FilterFound);
				Assert.Empty(Data.toolBarBag);
				Assert.False(Object.FindObjectOfType<WoodBoxBehavior>().CloserPoint5.activeSelf);
				Assert.True(Named("keyC", "WoodBox").GetComponent<Renderer>().enabled);
				Assert.False(Named("filter", "drawer2").GetComponent<Renderer>().enabled);
				Assert.True(Named("filter", "StrangeBox").GetComponent<Renderer>().enabled);
			}
		}

		[Fact]
		public void WoodBoxKeyCIsBehindTheProtectorUntilTheChessIsSolved()
		{
			using (var game = Level2())
			{
				AtWoodBox(game, "woodBox_KeyAFound", "keyC");
				var box = Object.FindObjectOfType<WoodBoxBehavior>();
				DoubleTap(game, "CloserPoint6", 1);
				Assert.Null(box.smoothOrbitCam.clickedTargetCloserPoint);
				Assert.False(Data.woodBox_KeyCFound);
				Assert.Equal(new object[] { "keyC" }, Data.toolBarBag.Cast<object>());
				Assert.False(box.CloserPoint5.activeSelf);
				Assert.False(Named("filter", "drawer2").GetComponent<Collider>().enabled);
			}
		}
	
		[Fact]
		public void MirrorTakesThePyramidsKeyThenPizzasStickAndPictureGiveTheBadgeAndOpenDoor3()
		{
			using (var game = Level2())
			{
				// The stone pyramid's mirror key in the bag (its room is entered from the pyramid,
				// whose puzzle is not in the code), and the clock hands already set.
				string[] pyramid = { "pyramid_FourRollersSolved", "stonePyramid_EyeBallSolved", "stonePyramid_JewelrySolved", "stonePyramid_SliderSolved", "stonePyramid_JiugonggeSolved", "stonePyramid_MirrorKeyTaken" };
				FromProfile(game, pyramid.Concat(new[] { "skullTomb_TombCoreSolved", "mirror_HourMinuteSolved" }).ToArray(), "mirrorKey");
				DoubleTap(game, "Door2_In", 4);
				DoubleTap(game, "mirror", 5);
				DoubleTap(game, "CloserPoint1", 2);
				DropItem(game, "mirrorKey", "Mirror");
				game.Run("wait 1");
				Turn(game, "Mirror/mirrorKey", 95);
				game.Run("wait 4");
				Assert.True(Data.mirror_KeyFound && Data.mirror_KeySolved);
				DoubleTap(game, "CloserPoint5", 2);
				// Every tile to 7 (a twelfth of a turn a step, from 7,3,7,12,2,9,4,6,12,2,7,1).
				foreach (var (pizza, degrees) in new[] { (2, 120f), (4, -150f), (5, 150f), (6, -60f), (7, 90f), (8, 30f), (9, -150f), (10, 150f), (12, 90f) })
					Turn(game, "pizza" + pizza, degrees);
				game.Run("wait 1");
				Assert.False(Data.mirror_PizzaSolved);
				Turn(game, "pizza12", 90);
				game.Run("wait 4", "pinch -200", "wait 2");
				Assert.True(Data.mirror_PizzaSolved);
				// Loaded again before the stick is taken, the tiles keep their solution.
				game.Restart();
				game.Run("load Level2", "wait 2");
				Assert.Single(Enumerable.Range(1, 12).Select(i => Named("pizza" + i).GetComponent<RotateLikeLocker>().curValue).Distinct());
				DoubleTap(game, "Door2_In", 4);
				DoubleTap(game, "mirror", 5);
				DoubleTap(game, "CloserPoint6", 2);
				game.Run("tap mirrorStick", "wait 5");
				DoubleTap(game, "CloserPoint3", 2);
				DropItem(game, "mirrorStick", "Mirror");
				game.Run("wait 1");
				Turn(game, "pictureSpin", 185);
				game.Run("wait 3", "pinch -200", "wait 2");
				Assert.True(Data.mirror_StickTaken && Data.mirror_StickFound && Data.mirror_PictureTurned);
				DoubleTap(game, "CloserPoint4", 2);
				game.Run("tap hidingBadge/badge", "wait 7");
				Assert.True(Data.mirror_BadgeTaken);
				Assert.Equal(new object[] { "badge" }, Data.toolBarBag.Cast<object>());
				Assert.True(Named("Door3_In").GetComponent<Collider>().enabled);
			}
		}
	}
}
