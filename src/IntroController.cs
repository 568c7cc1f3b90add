using UnityEngine;
 
/// <summary>
/// Shows the intro for about four seconds, or until any key is pressed, and then loads the menu
/// scene.
/// </summary>
public class IntroController : MonoBehaviour {
	private float startTime;
	private bool loadingGame = false;
	private SceneLoader sceneLoader;

	void Start () {
		startTime = Time.time;
		sceneLoader = GameObject.FindGameObjectWithTag("SceneChanger").GetComponent("SceneLoader") as SceneLoader;
		SiteLock.Create("http://www.ketosgames.com/marblemuse.php", "www.ketosgames.com", "chat.kongregate.com", "assets.kongregate.com");
	}
	
	void Update () {
		// The flag and the else make sure Load is called only once, even when the timeout and a key
		// press come in the same frame.
		if(!loadingGame) {
			if(startTime + 4 < Time.time) {
				loadingGame = true;
				sceneLoader.Load("menu");
			}
			else if (Input.anyKeyDown) {
				loadingGame = true;
				sceneLoader.Load("menu");
			}
		}
	}
}
