// The host's run: starts the engine stand-in at scene 0 and carries out typed commands, one a line:
//   tap NAME            a press and release on the UI object or collider of that name
//                       (PARENT/NAME: the one of that name under an object named PARENT)
//   drag NAME DX DY     a touch that moves DX, DY pixels across the screen from that object
//   drag NAME onto NAME2  a touch that moves from that object onto the other (a toolbar item onto its target)
//   swipe DX DY         a touch that moves DX, DY pixels from the middle of the screen
//   pinch AMOUNT        two fingers that move AMOUNT pixels apart (negative: together, zooming out)
//   type TEXT           types TEXT on the open on-screen keyboard and closes it
//   key KEYCODE         presses and releases a key (Escape is the phone's back key)
//   wait SECONDS        lets the game run
//   load SCENE          opens a scene by name or build index, as pressing play on it in the editor
//   show                prints the scene, the profiles, the current one, its level, the bag and the true flags
//   look NAME           prints what a player sees of the object: its parts that are shown, its dials' stops
//   enter NAME          into the small room NAME from the active system (stands in for the pyramid's hand-over, not in the code)
//   quit                ends the run
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Host
{
	public class Session
	{
		readonly TextWriter output;
		readonly string dataPath;
		string lastTapped;
		float lastTapTime = -1f;
		int lastTapCount;

		public bool Ended { get; private set; }

		/// <param name="persistentDataPath">The game's Application.persistentDataPath; its save
		/// files are written beside it, as the game appends their names to it.</param>
		public Session(string persistentDataPath, TextWriter output)
		{
			this.output = output;
			dataPath = persistentDataPath;
		}

		/// <summary>Fresh engine and game state, then scene 0.</summary>
		public void Start()
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dataPath)));
			Player.Reset();
			ResetStatics();
			UnityEngine.Random.InitState(1);
			Application.persistentDataPath = dataPath;
			Application.quitRequested = false;
			Input.SetTouches();
			Input.SetMouse(Vector3.zero, false);
			SceneManager.buildList = Scenes.BuildList;
			// The script execution order the project's settings would hold: a dial fills its stops in
			// Start before a machine's Start sets the dials of its solved stages.
			Player.executionOrder[typeof(RotateLikeLocker)] = -1;
			SceneManager.buildScene = (index, name) => { output.WriteLine("[scene] " + name); Scenes.Build(index, name); };
			UnityEngine.Debug.output = output;
			AudioSource.played = (source, clip) => output.WriteLine("[sound] " + clip.name);
			SceneManager.LoadScene(0);
			Frame();
		}

		static Dictionary<FieldInfo, object> initialStatics;

		/// <summary>Puts the game's static fields back to their first values, as a new process
		/// would have them (collections are copied, so a run cannot change the first values).</summary>
		static void ResetStatics()
		{
			if (initialStatics == null)
			{
				initialStatics = new Dictionary<FieldInfo, object>();
				foreach (Type t in typeof(Data).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = Copy(f.GetValue(null));
			}
			foreach (var entry in initialStatics) entry.Key.SetValue(null, Copy(entry.Value));
		}

		static object Copy(object value)
		{
			return value is ICollection && !(value is Array) ? Activator.CreateInstance(value.GetType(), value) : value;
		}

		public void Execute(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return;
			string rest = line.Trim().Substring(words[0].Length).Trim();
			switch (words[0])
			{
				case "tap": Tap(rest); break;
				case "drag" when words.Length == 4 && words[2] == "onto": DragOnto(words[1], words[3]); break;
				case "drag": Drag(string.Join(" ", words.Skip(1).Take(words.Length - 3)), Number(words[words.Length - 2]), Number(words[words.Length - 1])); break;
				case "swipe": Swipe(Number(words[1]), Number(words[2])); break;
				case "pinch": Pinch(Number(rest)); break;
				case "type": Type(rest); break;
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
				case "wait": Wait(Number(rest)); break;
				case "load": Load(rest); break;
				case "show": Show(); break;
				case "look": Look(rest); break;
				case "enter": Enter(rest); break;
				case "quit": Ended = true; break;
				default: output.WriteLine("unknown command: " + words[0]); break;
			}
		}

		static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

		public string Scene { get { return SceneManager.GetActiveScene().name; } }

		/// <summary>Runs one frame; the game's Application.Quit ends the run.</summary>
		public void Frame()
		{
			Player.Frame();
			if (Application.quitRequested && !Ended) { output.WriteLine("[quit]"); Ended = true; }
		}

		public void Wait(float seconds)
		{
			for (int i = 0, n = Mathf.RoundToInt(seconds / Time.step); i < n && !Ended; i++) Frame();
		}

		public void Load(string scene)
		{
			if (int.TryParse(scene, out int index)) SceneManager.LoadScene(index);
			else SceneManager.LoadScene(scene);
			Frame();
		}

		public void Key(KeyCode key)
		{
			Input.SetKey(key, true);
			Frame();
			Input.SetKey(key, false);
			Frame();
		}

		public void Type(string text)
		{
			if (TouchScreenKeyboard.current == null) { output.WriteLine("no keyboard is open"); return; }
			TouchScreenKeyboard.current.text = text;
			Frame();
			TouchScreenKeyboard.current.done = true;
			Frame();
		}

		/// <summary>A press and release on the object: one touch (which the device also reports
		/// as the mouse), held for a frame.</summary>
		public bool Tap(string name)
		{
			Vector2? at = Reach(name);
			if (at == null) return false;
			Vector2 p = at.Value;
			int taps = name == lastTapped && Time.time - lastTapTime < 0.3f ? lastTapCount + 1 : 1;
			Touch(p, Vector2.zero, TouchPhase.Began, taps, true);
			Touch(p, Vector2.zero, TouchPhase.Stationary, taps, true);
			Touch(p, Vector2.zero, TouchPhase.Ended, taps, false);
			lastTapped = name; lastTapTime = Time.time; lastTapCount = taps;
			Release();
			return true;
		}

		/// <summary>A touch that moves (dx, dy) pixels in ten steps, starting on the object.</summary>
		public bool Drag(string name, float dx, float dy)
		{
			Vector2? at = Reach(name);
			if (at == null) return false;
			Move(at.Value, dx, dy);
			return true;
		}

		/// <summary>A touch that moves (dx, dy) pixels in ten steps from the middle of the screen.</summary>
		public void Swipe(float dx, float dy) { Move(new Vector2(Screen.width / 2f, Screen.height / 2f), dx, dy); }

		void Move(Vector2 p, float dx, float dy)
		{
			Vector2 step = new Vector2(dx, dy) / 10f;
			Touch(p, Vector2.zero, TouchPhase.Began, 1, true);
			for (int i = 0; i < 10; i++) { p += step; Touch(p, step, TouchPhase.Moved, 1, true); }
			Touch(p, Vector2.zero, TouchPhase.Stationary, 1, true);
			Touch(p, Vector2.zero, TouchPhase.Ended, 1, false);
			lastTapped = null;
			Release();
		}

		/// <summary>A drag from one object onto another, wherever they are on the screen.</summary>
		public bool DragOnto(string name, string target)
		{
			Vector2? from = Reach(name), to = from == null ? null : Reach(target);
			if (to == null) return false;
			Vector2 delta = to.Value - from.Value;
			return Drag(name, delta.x, delta.y);
		}

		/// <summary>Two fingers on the middle of the screen, 400 pixels apart, whose span changes by
		/// the amount in ten steps.</summary>
		public void Pinch(float amount)
		{
			var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Vector2 half = new Vector2(200f, 0f), step = new Vector2(amount / 20f, 0f);
			for (int i = 0; i <= 11; i++)
			{
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == 11 ? TouchPhase.Ended : TouchPhase.Moved;
				Vector2 delta = phase == TouchPhase.Moved ? step : Vector2.zero;
				Input.SetTouches(new Touch { fingerId = 0, position = centre - half, deltaPosition = -delta, deltaTime = Time.step, phase = phase, tapCount = 1 },
					new Touch { fingerId = 1, position = centre + half, deltaPosition = delta, deltaTime = Time.step, phase = phase, tapCount = 1 });
				Input.SetMouse(centre - half, phase != TouchPhase.Ended);
				Frame();
				if (phase == TouchPhase.Moved) half += step;
			}
			lastTapped = null;
			Release();
		}

		void Touch(Vector2 p, Vector2 delta, TouchPhase phase, int taps, bool held)
		{
			Input.SetTouches(new Touch { fingerId = 0, position = p, deltaPosition = delta, deltaTime = Time.step, phase = phase, tapCount = taps });
			Input.SetMouse(p, held);
			Frame();
		}

		void Release()
		{
			Input.SetTouches();
			Frame();
		}

		/// <summary>Where the object can be touched: the centre of a UI object that is in front
		/// there, or of a collider that the front camera's ray reaches. Waits up to five seconds
		/// for it (a fade in front, a camera on its way), as a player would.</summary>
		Vector2? Reach(string name)
		{
			for (int i = 0; i < 300 && !Ended; i++)
			{
				Vector2? p = Spot(name);
				if (p != null) return p;
				Frame();
			}
			output.WriteLine("cannot reach " + name);
			return null;
		}

		static Vector2? Spot(string name)
		{
			int slash = name.LastIndexOf('/');
			string parent = slash < 0 ? null : name.Substring(0, slash);
			name = name.Substring(slash + 1);
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
				.Where(g => g.name == name && (parent == null || (g.transform.parent != null && g.transform.parent.name == parent))))
			{
				if (go.transform is RectTransform rt && go.GetComponent<UnityEngine.UI.Graphic>() != null)
				{
					Vector2 c = rt.screenRect.center;
					GameObject front = EventSystem.Hit(c);
					if (front != null && front.transform.IsChildOf(go.transform)) return c;
					continue;
				}
				Collider collider = go.GetComponent<Collider>();
				if (collider == null || !collider.enabled) continue;
				foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth))
				{
					Vector3 s = cam.WorldToScreenPoint(collider.bounds.center);
					if (s.z <= 0 || s.x < 0 || s.y < 0 || s.x > Screen.width || s.y > Screen.height) continue;
					if (EventSystem.Hit(s) != null) continue;
					if (Physics.Raycast(cam.ScreenPointToRay(s), out RaycastHit hit) && hit.collider == collider) return (Vector2)s;
				}
			}
			return null;
		}

		/// <summary>What a player sees of the objects of that name: of them and their parts, those
		/// shown (with a renderer on), each dial at its stop and each lever at its percent.</summary>
		public void Look(string name)
		{
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name))
			{
				var seen = new List<string>();
				foreach (Transform part in t.GetComponentsInChildren<Transform>())
				{
					if (part.GetComponent<RotateLikeLocker>() != null) seen.Add(part.name + "=" + part.GetComponent<RotateLikeLocker>().curValue);
					else if (part.GetComponent<RotateLikeSmooth>() != null) seen.Add(part.name + "=" + Mathf.Round(part.GetComponent<RotateLikeSmooth>().percent) + "%");
					else if (part.GetComponent<Renderer>() != null && part.GetComponent<Renderer>().enabled) seen.Add(part.name);
				}
				if (seen.Count > 0) output.WriteLine(name + ": " + string.Join(", ", seen));
			}
		}

		/// <summary>Stands in for the pyramid puzzle's hand-over into a small room, which the code does
		/// not have: the reverse of the room's own leaving code, with the count its openers reset.</summary>
		public void Enter(string name)
		{
			GameObject room = Data.GameObjectInSmallRoom?.Cast<GameObject>().FirstOrDefault(g => g != null && g.name == name);
			SmoothOrbitCam from = Data.activateCamSys == null ? null : Data.activateCamSys.GetComponent<SmoothOrbitCam>();
			if (room == null || from == null || !from.isActivate()) { output.WriteLine("cannot enter " + name); return; }
			MonoBehaviour model = room.GetComponents<MonoBehaviour>().First(m => m.GetType().GetField("activateCount") != null);
			model.GetType().GetField("activateCount").SetValue(model, 0);
			var inside = (SmoothOrbitCam)model.GetType().GetField("smoothOrbitCam").GetValue(model);
			from.setCamera_AudioEnable(false);
			from.setActivate(false);
			room.SetActive(true);
			inside.setCamera_AudioEnable(true);
			inside.setActivate(true);
			Frame();
		}

		public void Show()
		{
			output.WriteLine("scene: " + Scene);
			output.WriteLine("profiles: " + Data.file1 + " | " + Data.file2 + " | " + Data.file3);
			output.WriteLine("profile: " + Data.curFileName + "  level: " + Data.sceneInFile);
			output.WriteLine("bag: " + string.Join(", ", Data.toolBarBag.Cast<object>()));
			var flags = typeof(Data).GetFields(BindingFlags.Public | BindingFlags.Static)
				.Where(f => f.FieldType == typeof(bool) && (bool)f.GetValue(null)).Select(f => f.Name);
			output.WriteLine("flags: " + string.Join(", ", flags));
		}
	}
}
