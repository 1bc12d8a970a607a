// The console start: loads "Logos" and reads one command a line from stdin.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		// An argument always wins: the ?? binds only to the environment variable, so the
		// ".cart-runner" folder in the user profile is used only when there is no argument and
		// CART_RUNNER_DATA is unset.
		string dir = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("CART_RUNNER_DATA")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cart-runner");
		// Scenes.Register makes the prefabs and registers every scene, "Logos" among them, so it
		// must run before the first LoadScene.
		Scenes.Register(dir);
		Host.LoadScene("Logos");
		Console.WriteLine("Data in " + dir + ". Type help.");
		string line;
		// The loop ends on a quit request, at end of input (ReadLine gives null) or on a "quit"
		// line.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// "quit" is caught here and never reaches Run, which has no case for it even though
			// help lists it.
			if (line.Trim() == "quit") break;
			// Each command's output, error text included, is printed as one reply.
			Console.WriteLine(Run(line));
		}
	}

	/// <summary>
	/// Position of the previous "touch" command, kept between commands so the next non-Began touch
	/// can report how far it moved; "swipe" neither reads nor updates it.
	/// </summary>
	static Vector2 lastTouch;

	/// <summary>Runs one command and returns what it prints.</summary>
	public static string Run(string line)
	{
		// The error count is taken before the command so that only errors raised by this command's
		// frames are appended at the end; the early returns leave them out.
		int errors = Host.Errors.Count;
		// Splitting into at most two parts keeps the argument whole, so paths may hold spaces:
		// "type Canvas/Player Name = Bob" gives "type" and "Canvas/Player Name = Bob".
		string[] w = line.Trim().Split(new[] { ' ' }, 2);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		string result;
		switch (w[0])
		{
			// A blank line returns nothing and runs no frame.
			case "": return "";
			case "help":
				// "quit" appears in the help text but is handled by Main's loop.
				return "frames N | press KEY | hold KEY | release KEY | click PATH | drag FROM to TO | type PATH = TEXT | touch X Y PHASE"
					+ " | swipe X1 Y1 X2 Y2 | platform WindowsPlayer|Android | state | quit";
			case "frames":
				// With no argument one frame runs, and the loop stops early once a quit is
				// requested.
				int n = arg == "" ? 1 : int.Parse(arg);
				for (int i = 0; i < n && !Host.QuitRequested; i++) Host.Frame();
				result = "ran " + n + " frames, scene " + Application.loadedLevelName;
				break;
			case "press": case "hold": case "release":
				// Key names match without regard to case, so "return" and "Return" both give
				// KeyCode.Return.
				if (!Enum.TryParse(arg, true, out KeyCode key)) return "error: unknown key " + arg;
				if (w[0] == "press") Host.Press(key); else if (w[0] == "hold") Host.Hold(key); else Host.Release(key);
				// Each input command runs one frame afterwards so the scene's code sees the input
				// before the reply.
				Host.Frame();
				result = w[0] + " " + key;
				break;
			case "click":
				GameObject go = GameObject.Find(arg);
				if (go == null || go.GetComponent<Button>() == null) return "error: no button at " + arg;
				// A button that is not interactable is neither clicked nor advanced a frame, as a
				// real button would ignore the click.
				if (!go.GetComponent<Button>().interactable) return "not interactable: " + arg;
				go.GetComponent<Button>().onClick.Invoke();
				Host.Frame();
				result = "clicked " + arg;
				break;
			case "drag":
				// "drag A to B" splits into "A" and "B"; without " to " there is one part, and the
				// target passed to Host.Drag stays null.
				string[] p = arg.Split(new[] { " to " }, StringSplitOptions.None);
				GameObject from = GameObject.Find(p[0]), to = p.Length > 1 ? GameObject.Find(p[1]) : null;
				// The command fails only when the source is missing or when a named target is
				// missing.
				if (from == null || (p.Length > 1 && to == null)) return "error: no object at " + arg;
				Host.Drag(from, to);
				Host.Frame();
				result = "dragged";
				break;
			case "type":
				// Only the first " = " splits, so "type X = a = b" types "a = b" into X.
				string[] t = arg.Split(new[] { " = " }, 2, StringSplitOptions.None);
				GameObject field = GameObject.Find(t[0]);
				if (field == null || field.GetComponent<InputField>() == null || t.Length < 2) return "error: usage type PATH = TEXT";
				// The text is set and onEndEdit is then invoked with it, as the end of an edit
				// would, so listeners such as the profile's Set_Player_Name run.
				field.GetComponent<InputField>().text = t[1];
				field.GetComponent<InputField>().onEndEdit.Invoke(t[1]);
				Host.Frame();
				result = "typed";
				break;
			case "touch":
				string[] tp = arg.Split(' ');
				if (tp.Length < 3 || !Enum.TryParse(tp[2], true, out TouchPhase phase)) return "error: usage touch X Y PHASE";
				Vector2 at = new Vector2(float.Parse(tp[0]), float.Parse(tp[1]));
				// A Began touch has zero movement; any other phase reports the step from the last
				// touch, so "touch 100 200 Began" then "touch 130 200 Moved" gives a delta of (30,
				// 0).
				Host.SetTouches(new Touch { position = at, deltaPosition = phase == TouchPhase.Began ? Vector2.zero : at - lastTouch, phase = phase });
				lastTouch = at;
				Host.Frame();
				result = "touched";
				break;
			case "swipe":
				// Words that are not numbers become NaN, so one check rejects them together with a
				// wrong count; a double space yields an empty word and so also fails.
				float[] v = arg.Split(' ').Select(x => float.TryParse(x, out float f) ? f : float.NaN).ToArray();
				if (v.Length != 4 || v.Any(float.IsNaN)) return "error: usage swipe X1 Y1 X2 Y2";
				// A swipe spends three frames: Began at the start point, Moved at the end point
				// carrying the whole distance, and Ended at the end point with no movement.
				foreach (Touch touch in new[] { new Touch { position = new Vector2(v[0], v[1]), phase = TouchPhase.Began },
					new Touch { position = new Vector2(v[2], v[3]), deltaPosition = new Vector2(v[2] - v[0], v[3] - v[1]), phase = TouchPhase.Moved },
					new Touch { position = new Vector2(v[2], v[3]), phase = TouchPhase.Ended } })
				{
					Host.SetTouches(touch);
					Host.Frame();
				}
				result = "swiped";
				break;
			case "platform":
				if (!Enum.TryParse(arg, true, out RuntimePlatform platform)) return "error: unknown platform " + arg;
				// The platform change runs no frame; code that checks the platform sees it from
				// the next frame.
				Application.platform = platform;
				result = "platform " + platform;
				break;
			case "state": result = State(); break;
			default: return "error: unknown command " + w[0] + " (type help)";
		}
		// Errors raised during this command's frames follow the result, one line each.
		foreach (string e in Host.Errors.Skip(errors)) result += "\nscript error: " + e;
		return result;
	}

	public static string State()
	{
		var s = new StringBuilder("scene: " + Application.loadedLevelName);
		// The bool test on a Unity object is false both for null and for a destroyed object.
		DataManager d = DataManager.instance;
		if (d)
		{
			// Language 0 prints as Spanish and any other value as English.
			s.Append("\nmoney: " + d.money + "\nplayer: " + d.Player_Name + "  language: " + (d.Language == 0 ? "Spanish" : "English"));
			if (d.inventory_id != null)
			{
				// Only bag slots 0 to 11 are printed: an empty slot (negative id) shows "-", and
				// item 3 held twice shows "3x2".
				s.Append("\nbag: " + string.Join(" ", Enumerable.Range(0, 12).Select(i => d.inventory_id[i] < 0 ? "-" : d.inventory_id[i] + "x" + d.inventory_id_cant[i])));
				// These arrays are printed only when inventory_id is set, on the assumption that
				// they are filled together with it.
				s.Append("\nrace row: " + string.Join(" ", d.race_id) + "  open: " + string.Join(" ", d.race_slots_status.Select(b => b ? "1" : "0")));
				s.Append("\nupgrades: " + string.Join(" ", d.upgrade_status) + "  material: " + d.current_Upgrade_material);
				s.Append("\nscores: " + string.Join(" ", d.score_list.Select(x => Mathf.RoundToInt(x.score))));
			}
			character_data ch = d.character_configuration;
			s.Append("\ncharacter: " + ch.gpr_skin_element + " " + ch.gpr_hair_element + " " + ch.gpr_short_element + " " + ch.gpr_tshirt_element
				+ "  hair colour: " + ch.hair_color.r + "," + ch.hair_color.g + "," + ch.hair_color.b + "  short feet: " + d.Short_Feet
				+ "  portrait: " + (d.Character_Image == null ? "none" : d.Character_Image.Length + " bytes"));
		}
		// For each root found by name or path, the direct children that are active themselves are
		// listed, whatever their parents' state.
		foreach (string root in new[] { "Canvas", "Customization/Canvas", "RaceUI" })
		{
			GameObject canvas = GameObject.Find(root);
			if (canvas) s.Append("\nshown in " + root + ": " + string.Join(", ", Enumerable.Range(0, canvas.transform.childCount)
				.Select(i => canvas.transform.GetChild(i).gameObject).Where(g => g.activeSelf).Select(g => g.name)));
		}
		if (PlayerManager.Instance)
		{
			PlayerManager p = PlayerManager.Instance;
			// The lane line shows the current x against toTranslate, the lane x the player is
			// heading for.
			s.Append("\nplayer state: " + p.State + "  lane x: " + p.transform.position.x.ToString("0.0") + " -> " + p.toTranslate
				+ "  grounded: " + p.Grounded + "  lower: " + p.lower + "  power timer: " + p.PowerOff.ToString("0.00") + "/" + p.TimeToPowerOff);
			s.Append("\nspeed: " + RaceManager.Instance.WorldSpeed.ToString("0.0000") + "  difficulty: " + RaceManager.Instance.Dificulty.ToString("0.0")
				+ "  racing: " + RaceManager.Instance.StartRace + "  tunnel: " + RaceManager.Instance.Tunel + "  time scale: " + Time.timeScale);
			// The block count is the number of scene objects that carry a WorldBlock.
			s.Append("\nscore: " + Mathf.RoundToInt(DataManager.instance.current_score) + "  coins: " + DataManager.instance.money
				+ "  curita price: " + DataManager.instance.current_MoneyCurita + "  quality: " + QualitySettings.GetQualityLevel()
				+ "  blocks: " + Host.SceneObjects.Count(g => g.GetComponent<WorldBlock>()));
		}
		if (GameManager.Instance) s.Append("\nmusic: " + GameManager.Instance.BackGround + "  sfx: " + GameManager.Instance.SFX);
		GameObject dialogs = GameObject.Find("Informations Dialogs");
		// Only the dialogs that are open, meaning active children of "Informations Dialogs", are
		// listed.
		if (dialogs) for (int i = 0; i < dialogs.transform.childCount; i++)
			if (dialogs.transform.GetChild(i).gameObject.activeSelf) s.Append("\ndialog: " + dialogs.transform.GetChild(i).name);
		GameObject log = GameObject.Find("ShowLog");
		if (log) s.Append("\nShowLog: " + log.GetComponent<Text>().text);
		GameObject play = GameObject.Find("PlayButton");
		if (play) s.Append("\nPlayButton interactable: " + play.GetComponent<Button>().interactable);
		// Every other visible, non-empty Text is listed under its parent's name; ShowLog is
		// skipped because it was printed above, and line breaks become " | " so each text stays on
		// one output line.
		foreach (Text text in Host.SceneObjects.Select(g => g.GetComponent<Text>()).Where(t => t))
			if (text.isActiveAndEnabled && !string.IsNullOrEmpty(text.text) && text.name != "ShowLog")
				s.Append("\ntext " + text.transform.parent.name + "/" + text.name + ": " + text.text.Replace("\n", " | "));
		return s.ToString();
	}
}
