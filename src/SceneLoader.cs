using UnityEngine;

/// <summary>
/// Sits on the object tagged SceneChanger in every scene. Load shows the loading scene first, and
/// the SceneLoader there starts the asynchronous load of the requested scene, so the loading screen
/// stays up until that scene is ready.
/// </summary>
public class SceneLoader : MonoBehaviour {
	private static string nextSceneName;

	void Start() {
		if (Application.loadedLevelName == "loading" && nextSceneName != null) {
			Application.LoadLevelAsync(nextSceneName);
			nextSceneName = null;
		}
	}

	public void Load(string sceneName) {
		nextSceneName = sceneName;
		Application.LoadLevel("loading");
	}
}
