using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game's code afresh in this process, as a new run of the program would: every static
/// field of the game and the engine stand-in goes back to its first value, with its own data folder.
/// </summary>
public static class Game {
	public static string Restart(string dataFolder = null) {
		foreach (Type type in new[] { typeof(Level), typeof(GameObject) }.SelectMany(t => t.Assembly.GetTypes())) {
			if (type.ContainsGenericParameters)
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			if (type.TypeInitializer != null)
				type.TypeInitializer.Invoke(null, null);
		}
		Engine.objects.Clear();
		Application.persistentDataPath = dataFolder ?? Directory.CreateTempSubdirectory().FullName;
		return Application.persistentDataPath;
	}
}
