/*
 * Shows the player's chosen marble spinning on the loading screen, using marble_01 when none is
 * selected, under a text whose dots animate.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class LoadingController : MonoBehaviour {
	public Font font;
	public GameObject marble;
	public GameObject text;
	private GUIStyle titleStyle;
	private Save.MarbleMuseSave marbleMuseSave;
	private float lastUpdate = 0;
	private int numEllipses = 1;

	void Start() {
		marbleMuseSave = Save.MarbleMuseSave.Instance;
		string marbleMaterialName = marbleMuseSave.selectedMarbleMaterialName == string.Empty ? "marble_01" : marbleMuseSave.selectedMarbleMaterialName;
		Renderer r = marble.GetComponent<Renderer>();
		Material material = Resources.Load("Marbles/" + marbleMaterialName) as Material;
		marble.transform.GetChild(0).GetComponent<Renderer>().material = material;
		r.material = material;
	}
	
	void Update() {
		marble.transform.Rotate(new Vector3(120, 360, 60) * Time.deltaTime);
		// A lastUpdate of zero forces the first text at once. After that the dot count changes
		// every 0.3 s, running 1, 2, 3, 0, 1 and so on.
		if(lastUpdate == 0 || Time.time > lastUpdate + 0.3f) {
			string t = "Loading";
			for(int i = 0;i<numEllipses;i++) {
				t += ".";
			}
			this.text.GetComponent<Text>().text = t;
			numEllipses = numEllipses == 3 ? 0 : numEllipses + 1;
			lastUpdate = Time.time;
		}
	}
}
