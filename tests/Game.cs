using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Save;
using UnityEngine;

/// <summary>
/// Runs the game from its start in this process, as a new run of the program would: every static
/// field of the game and the engine stand-in goes back to its first value first.
/// </summary>
public static class Game {
	public const string MainMenu = "key A\nwait 2\nkey Space\nwait 2.5\n";
	public const string LevelSelect = MainMenu + "point Choose Level\nmouse left\nwait 2.5\n";
	public const string FirstLevel = LevelSelect + "point Cardboard\nmouse left\nwait 2\n";
	public const string AllStars = "enter Star 1\nenter Star 2\nenter Star 3\n";

	public static string NewDataFolder() {
		return Directory.CreateTempSubdirectory().FullName;
	}

	/// <summary>Read before the game runs: every static field of the game and the engine stand-in as it starts.</summary>
	static readonly Dictionary<FieldInfo, object> firstValues = new[] { typeof(Level), typeof(GameObject) }
		.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

	public static void Restart(string dataFolder) {
		foreach (KeyValuePair<FieldInfo, object> field in firstValues)
			field.Key.SetValue(null, field.Value);
		Engine.objects.Clear();
		Input.held.Clear();
		Input.pressed.Clear();
		Application.persistentDataPath = dataFolder;
	}

	/// <summary>The save as a fresh run of the program loads it from the data folder.</summary>
	public static MarbleMuseSave Save(string dataFolder) {
		Restart(dataFolder);
		return MarbleMuseSave.Instance;
	}

	/// <summary>Starts the host on the data folder, types the commands, and gives what it printed.</summary>
	public static string Play(string dataFolder, string commands, params string[] options) {
		Restart(dataFolder);
		StringBuilder printed = new StringBuilder();
		Engine.output = line => printed.AppendLine(line);
		Program.Run(new[] { "--data", dataFolder }.Concat(options).ToArray(), new StringReader(commands));
		Xunit.Assert.DoesNotContain("Exception: ", printed.ToString());
		return printed.ToString();
	}
}
