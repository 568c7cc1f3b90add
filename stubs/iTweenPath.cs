// Stand-in for iTween's path component: a named list of nodes placed in a scene.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour {
	public string pathName;
	public List<Vector3> nodes = new List<Vector3>();

	/// <summary>The nodes of the path of that name in the loaded scene, or null.</summary>
	public static Vector3[] GetPath(string requestedName) {
		foreach (iTweenPath path in FindObjectsOfType<iTweenPath>())
			if (path.pathName == requestedName)
				return path.nodes.ToArray();
		return null;
	}
}
