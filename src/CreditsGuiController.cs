/*
 * Draws the credits screen with immediate-mode GUI every frame: a 640 by 500 panel centred on
 * screen, a title, two text columns, the overall completion percent and a button back to the menu.
 * Start builds the label styles once, finds the scene loader and starts this screen's music at the
 * saved music volume after one second. OnGUI relies on those styles and on the loader that Start
 * sets.
 */
using UnityEngine;
using Save;

public class CreditsGuiController : MonoBehaviour {
	
	/// <summary>
	/// Sizes are in GUI pixels. menuWidth and menuHeight size the outer centred group, and the
	/// content group sits 30 pixels inside it.
	/// </summary>
	private const float menuWidth = 640f;
	private const float menuHeight = 500f;
	private const float contentWidth = 620f;
	private const float contentHeight = 480f;
	private const float columnWidth = 290f;
	private const float headerHeight = 50f;
	private const float footerHeight = 140f;
	private const float columnHeight = 200f;
	
	private MarbleMuseSave marbleMuseSave;
	private SceneLoader sceneLoader;
	
	private GUIStyle titleStyle;
	private GUIStyle labelStyle;
	private GUIStyle labelHeadingStyle;
	private GUIStyle centeredLabel;
	private GUIStyle greenlightLabel;
	
	private void Start() {
		marbleMuseSave = MarbleMuseSave.Instance;
		// The loader is found through the SceneChanger tag. Fetching the component by name and
		// casting with as yields null if the type doesn't match.
		sceneLoader = GameObject.FindGameObjectWithTag("SceneChanger").GetComponent("SceneLoader") as SceneLoader;
		GetComponent<AudioSource>().volume = marbleMuseSave.musicVolume;
		GetComponent<AudioSource>().PlayDelayed(1f);
		
		titleStyle = new GUIStyle();
		titleStyle.fontSize = 30;
		titleStyle.normal.textColor = Color.white;
		titleStyle.alignment = TextAnchor.MiddleCenter;

		labelHeadingStyle = new GUIStyle();
		labelHeadingStyle.fontSize = 18;
		labelHeadingStyle.normal.textColor = Color.white;
		
		labelStyle = new GUIStyle();
		labelStyle.fontSize = 16;
		labelStyle.normal.textColor = new Color (0.6f, 0.6f, 0.6f);
		
		centeredLabel = new GUIStyle();
		centeredLabel.fontSize = 18;
		centeredLabel.normal.textColor = Color.white;
		centeredLabel.alignment = TextAnchor.MiddleCenter;
		
		greenlightLabel = new GUIStyle();
		greenlightLabel.fontSize = 18;
		greenlightLabel.normal.textColor = Color.green;		
		greenlightLabel.alignment = TextAnchor.MiddleCenter;
	}
	
	private void OnGUI() {
		// The outer group centres the panel. On a 1920 by 1080 screen it starts at (1920/2 - 320,
		// 1080/2 - 250) = (640, 290).
		GUI.BeginGroup( new Rect(Screen.width / 2 - menuWidth / 2, Screen.height / 2 - menuHeight / 2, menuWidth, menuHeight));
		// Each BeginGroup makes child rectangles relative to the group and needs a matching
		// EndGroup. The last two EndGroup calls close this group and the outer one.
		GUI.BeginGroup(new Rect(30f, 30f, contentWidth, contentHeight));
		
		GUI.BeginGroup(new Rect(0f, 0f, contentWidth, headerHeight));
		GUI.Label (new Rect(0f, 0f, contentWidth, headerHeight), "Marble Muse Credits", titleStyle);
		GUI.EndGroup();
		
		// The left column starts at y 60, below the 50-pixel header, and its rows step down by 20
		// pixels.
		GUI.BeginGroup(new Rect(0f, 60f, columnWidth, 270f));
		
		GUI.Label(new Rect(0f, 0f, columnWidth, 20f), "Developed by Jordan Avery", labelHeadingStyle);
		
		GUI.Label(new Rect(0f, 40f, columnWidth, 20f), "Testing and Ideas:", labelHeadingStyle);
		GUI.Label(new Rect(0f, 60f, columnWidth, 20f), "Casey Avery", labelStyle);
		GUI.Label(new Rect(0f, 80f, columnWidth, 20f), "Sam Porter", labelStyle);
		GUI.Label(new Rect(0f, 100f, columnWidth, 20f), "Dana Ellis", labelStyle);
		GUI.Label(new Rect(0f, 120f, columnWidth, 20f), "Lee Carter", labelStyle);

		GUI.Label(new Rect(0f, 140f, columnWidth, 20f), "Robin Hale", labelStyle);
		GUI.Label(new Rect(0f, 160f, columnWidth, 20f), "Morgan Price", labelStyle);
		
		GUI.EndGroup();
		
		// The right column starts 330 pixels in, 40 past the 290-pixel-wide left column.
		GUI.BeginGroup(new Rect(330f, 60f, columnWidth, 270f));
		
		GUI.Label(new Rect(0f, 0f, columnWidth, 20f), "Resources:", labelHeadingStyle);
		GUI.Label(new Rect(0f, 20f, columnWidth, 20f), "turbosquid.com", labelStyle);
		GUI.Label(new Rect(0f, 40f, columnWidth, 20f), "copyright-free-images.com", labelStyle);
		GUI.Label(new Rect(0f, 60f, columnWidth, 20f), "freesound.org", labelStyle);
		GUI.Label(new Rect(0f, 80f, columnWidth, 20f), "fontsquirrel.com", labelStyle);
		// The empty label leaves a blank row between the two lists.
		GUI.Label(new Rect(0f, 100f, columnWidth, 20f), string.Empty, labelStyle);
		
		GUI.Label(new Rect(0f, 120f, columnWidth, 20f), "Software:", labelHeadingStyle);
		GUI.Label(new Rect(0f, 140f, columnWidth, 20f), "Unity3D", labelStyle);
		GUI.Label(new Rect(0f, 160f, columnWidth, 20f), "Blender", labelStyle);
		GUI.Label(new Rect(0f, 180f, columnWidth, 20f), "Gimp", labelStyle);
		GUI.Label(new Rect(0f, 200f, columnWidth, 20f), "Linux MultiMedia Studio", labelStyle);
		GUI.Label(new Rect(0f, 220f, columnWidth, 20f), "Audacity", labelStyle);
		
		GUI.EndGroup();
		
		GUI.BeginGroup(new Rect(0f, 340f, contentWidth, footerHeight));
		// "F0" rounds the total to a whole number, so 87.6 shows as "88% Complete".
		GUI.Label(new Rect(0f, 0f, contentWidth, 20f), Level.TotalPercent(marbleMuseSave).ToString("F0") + "% Complete", centeredLabel);
		GUI.Label (new Rect(0f, 40f, contentWidth, 20f), "Congratulations and thanks for playing!", greenlightLabel);
		// GUI.Button returns true only for the click event, so each click requests one scene load.
		if (GUI.Button(new Rect(210f, 70f, 200f, 40f), "Back to Menu")) {
			sceneLoader.Load("menu");
		}
		GUI.EndGroup();
		
		GUI.EndGroup();
		GUI.EndGroup();
	}
}
