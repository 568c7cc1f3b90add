// Stand-in for the Unity player: loads the intro scene, runs frames of 1/60 s and reads typed
// commands from standard input, one a line ('#' starts a comment). In web mode it also plays the
// web page's part for the Kongregate API. README lists the options and the commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program {
	static readonly string user = Environment.GetEnvironmentVariable("USER") ?? Environment.UserName;

	public static void Main(string[] args) {
		Run(args, Console.In);
	}

	public static void Run(string[] args, TextReader input) {
		// Unity sets Application.persistentDataPath, isWebPlayer and absoluteURL itself and makes
		// them read-only; this stub's Application lets the host assign all three from the
		// command-line options.
		Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".the-game");
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--web") {
				Application.isWebPlayer = true;
				Application.absoluteURL = args[i + 1];
			} else if (args[i] == "--data") {
				Application.persistentDataPath = args[i + 1];
			}
		}
		Application.page = Page;
		Engine.buildScene = Scenes.Build;
		Engine.Load("intro");
		string line;
		while (!Engine.ended && (line = input.ReadLine()) != null) {
			line = line.Split('#')[0].Trim();
			if (line.Length == 0)
				continue;
			string[] words = line.Split(' ', 2);
			try {
				if (!Command(words[0], words.Length > 1 ? words[1].Trim() : string.Empty))
					break;
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Engine.Log("Cannot do \"" + line + "\": " + e.Message);
			}
		}
	}

	/// <summary>The page answers the Kongregate API load with its user.</summary>
	static void Page(string script) {
		Match match = Regex.Match(script, @"initAPI\('([^']*)', '([^']*)'\)");
		GameObject target = match.Success ? GameObject.Find(match.Groups[1].Value) : null;
		if (target != null) {
			Engine.Log("Page: Kongregate API loaded for " + user);
			target.SendMessage(match.Groups[2].Value, "1|" + user + "|token-" + user);
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Frames(int count) {
		for (int i = 0; i < count && !Engine.ended; i++)
			Engine.Frame();
	}

	static GameObject Named(string name) {
		Camera camera = Camera.main;
		GameObject found = Engine.objects.Where(o => o.name == name)
			.OrderBy(o => camera != null && InView(camera.WorldToScreenPoint(o.transform.position)) ? 0 : 1).FirstOrDefault();
		if (found == null)
			throw new ArgumentException("no object named " + name);
		return found;
	}

	static bool InView(Vector3 point) {
		return point.z > 0 && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height;
	}

	static KeyCode Key(string name) {
		if (name == "left" || name == "0")
			return KeyCode.Mouse0;
		if (name == "right" || name == "1")
			return KeyCode.Mouse1;
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	/// <summary>Each command but wait, screen, show and quit runs one frame after it (a click or a slide one more, so its result is seen); false ends the run.</summary>
	static bool Command(string command, string rest) {
		string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (command) {
		case "wait":
			Frames((int)Math.Round(Number(rest) * 60));
			return true;
		case "key":
		case "mouse":
			Input.pressed.Add(Key(rest));
			break;
		case "hold":
			Input.held.Add(Key(rest));
			break;
		case "release":
			Input.held.Remove(Key(rest));
			break;
		case "move":
			Input.axes["Mouse X"] = Number(words[0]);
			Input.axes["Mouse Y"] = Number(words[1]);
			break;
		case "scroll":
			Input.axes["Mouse ScrollWheel"] = Number(rest);
			break;
		case "click":
			GUI.click = rest;
			Frames(1);
			if (GUI.click != null)
				Engine.Log("Nothing took the click on " + rest);
			GUI.click = null;
			break;
		case "slide":
			GUI.slideNumber = int.Parse(words[0]);
			GUI.slideValue = Number(words[1]);
			Frames(1);
			if (GUI.slideNumber != 0)
				Engine.Log("No slider " + words[0] + " took the value");
			GUI.slideNumber = 0;
			break;
		case "point":
			// Unity's Input.mousePosition is read-only and follows the real pointer; this stub
			// lets the host write it, so the pointer jumps straight to the object's screen point.
			Input.mousePosition = Camera.main.WorldToScreenPoint(Named(rest).transform.position);
			break;
		case "hit":
		case "unhit":
		case "enter":
		case "exit":
			if (!Physics.Contact(Named("Player"), Named(rest), command == "enter" || command == "exit", command == "hit" || command == "enter"))
				Engine.Log(rest + " takes no contact");
			break;
		case "place":
			Named(words[0]).transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
			break;
		case "resize":
			// Unity's Screen.width and Screen.height are read-only, and resizing goes through
			// Screen.SetResolution; this stub lets the host set them directly.
			Screen.width = int.Parse(words[0]);
			Screen.height = int.Parse(words[1]);
			break;
		case "screen":
			PrintScreen();
			return true;
		case "show":
			Show(Named(rest));
			return true;
		case "quit":
			return false;
		default:
			Engine.Log("Unknown command: " + command);
			return true;
		}
		Frames(1);
		return true;
	}

	static void PrintScreen() {
		Engine.Log("Scene: " + Application.loadedLevelName);
		foreach (GUIControl c in GUI.drawn.Where(c => !string.IsNullOrEmpty(c.text)))
			Engine.Log("  " + c.kind + " " + c.text + (c.state == null ? string.Empty : " = " + c.state) + (c.enabled ? string.Empty : " (greyed)"));
		foreach (UnityEngine.UI.Text text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
			Engine.Log("  text " + text.text);
	}

	static void Show(GameObject g) {
		Transform t = g.transform;
		Engine.Log(string.Format("{0} (tag {1}): position {2}, rotation {3}, scale {4}", g.name, g.tag, t.position, t.eulerAngles, t.localScale));
		Renderer r = g.GetComponent<Renderer>();
		if (r != null)
			Engine.Log(string.Format("  renderer {0}, material {1}, shader {2}, color {3}, emission {4}", r.enabled ? "shown" : "hidden", r.material.name, r.material.shader.name, r.material.color, r.material.GetColor("_EmissionColor")));
		Collider collider = g.GetComponent<Collider>();
		if (collider != null)
			Engine.Log("  collider " + (collider.enabled ? "on" : "off"));
		Rigidbody body = g.GetComponent<Rigidbody>();
		if (body != null)
			Engine.Log(string.Format("  rigidbody velocity {0}, drag {1}, constraints {2}, gravity {3}", body.velocity, body.drag, body.constraints, Physics.gravity));
		AudioSource audio = g.GetComponent<AudioSource>();
		if (audio != null)
			Engine.Log(string.Format("  audio {0}, volume {1:F2}, pitch {2:F2}{3}{4}", audio.clip == null ? "none" : audio.clip.name, audio.volume, audio.pitch, audio.mute ? ", muted" : string.Empty, audio.isPlaying ? ", playing" : string.Empty));
		TextMesh mesh = g.GetComponent<TextMesh>();
		if (mesh != null)
			Engine.Log(string.Format("  text \"{0}\", color {1}", mesh.text, mesh.color));
		HingeJoint hinge = g.GetComponent<HingeJoint>();
		if (hinge != null)
			Engine.Log("  hinge motor target velocity " + hinge.motor.targetVelocity);
		TrajectoryPredictor3D predictor = g.GetComponent<TrajectoryPredictor3D>();
		if (predictor != null)
			Engine.Log("  trajectory of " + predictor.points.Count + " points");
	}
}
