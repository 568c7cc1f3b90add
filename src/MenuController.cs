/*
 * Runs a 3D menu scene in which this object carries the view along named iTween paths between an
 * intro, the main menu, the settings menu and three level-select pages. The current screen is a
 * string in the shared menuObject.mode. Start reads the save, lays out level labels, secret
 * marbles and medals, then snaps to the page the mode names. Each frame Update highlights the
 * hovered collider and acts on clicks by that collider's name. A click may start a move whose
 * oncomplete callback sets the next mode, open a dialogue, load a scene or pick a marble.
 */
using UnityEngine;
using System.Collections.Generic;

using Helpers;
using Save;

public class MenuController: MonoBehaviour {

	/// <summary>
	/// Page arrows and their notes, one set per level page. SetupMenuLabels hides them all, and the
	/// Enter methods show only the current page's set.
	/// </summary>
	public GameObject next1;
	public GameObject prev2, next2;
	public GameObject prev3;
	public GameObject nextNote1;
	public GameObject prevNote2, nextNote2;
	public GameObject prevNote3;
	public GameObject backToMenu1;
	public GameObject backToMenu2;
	public GameObject backToMenu3;
	/// <summary>
	/// These four lists are indexed in step with the order of levels: entry i belongs to the i-th
	/// level returned by Level.GetLevels.
	/// </summary>
	public List<GameObject> levelText;
	public List<GameObject> levelMedals;
	public List<GameObject> levelStars;
	public List<GameObject> secretMarbles;
	public GameObject quitText;
	public GameObject creditsText;
	public GameObject startingMarble;
	public GUISkin guiSkin;
	/// <summary>
	/// Every camera move and turn in this menu uses this one ease curve.
	/// </summary>
	private const iTween.EaseType easeType = iTween.EaseType.easeInOutCubic;
	public Material bronzeMaterial, silverMaterial, goldMaterial, platinumMaterial, completedMaterial;

	private List<Level> levels;

	private GUIStyle medalStyle;
	private MarbleMuseSave marbleMuseSave;
	private SceneLoader sceneLoader;
	private MenuObject menuObject;
	/// <summary>
	/// The collider that is highlighted now and takes clicks; null when nothing is highlighted.
	/// </summary>
	private Collider lastRollOver;
	/// <summary>
	/// Home positions taken in Start. SetupMarbles moves marbles back to them each time, so the 0.1
	/// offset for the selected marble never builds up.
	/// </summary>
	private List<Vector3> marbleLocations;
	private Vector3 startingMarbleLocation;
	private DialogueWindows dialogueWindows;
	/// <summary>
	/// Set only when the quit dialogue opens, so closedDialogue can tell which menu to go back to.
	/// </summary>
	private bool quitDialogueOpen;

	private void Start() {
		marbleMuseSave = MarbleMuseSave.Instance;
		
		CursorHelper.UnlockCursor();

		// Resets the time scale to 1 so the menu runs at normal speed whatever value an earlier
		// scene left.
		Time.timeScale = 1;
		menuObject = MenuObject.GetInstance();
		// Finds the loader by tag; if no object carries the SceneChanger tag,
		// FindGameObjectWithTag returns null and this line throws.
		sceneLoader = GameObject.FindGameObjectWithTag("SceneChanger").GetComponent("SceneLoader") as SceneLoader;
		GetComponent<AudioSource>().volume = marbleMuseSave.musicVolume;

		levels = Level.GetLevels();
		
		// Music starts one second after the scene starts.
		GetComponent<AudioSource>().PlayDelayed(1);
		
		medalStyle = new GUIStyle();
		medalStyle.alignment = TextAnchor.LowerRight;

		// Positions must be recorded before SetupMenu moves any marble, or the offset position
		// would be taken as home.
		marbleLocations = new List<Vector3>();
		foreach (GameObject g in secretMarbles) {
			marbleLocations.Add(g.transform.position);
		}
		startingMarbleLocation = startingMarble.transform.position;

		// Must come before the Enter calls below: SetupMenuLabels hides every arrow, and the Enter
		// methods then show the current page's arrows.
		SetupMenu();

		// A mode naming a page snaps straight there with no animation. Any other mode, such as
		// Intro, leaves the camera where the scene placed it.
		if (menuObject.mode == "LevelMenu") { EnterLevelMenu(); }
		if (menuObject.mode == "LevelMenu2") { EnterLevelMenu2(); }
		if (menuObject.mode == "LevelMenu3") { EnterLevelMenu3(); }
		if (menuObject.mode == "MainMenu") { EnterMainMenu(); }

		dialogueWindows = new DialogueWindows(marbleMuseSave, guiSkin, GetComponent<AudioSource>(), null);
		dialogueWindows.progressCleared += progressCleared;
		dialogueWindows.dialogueClosed += closedDialogue;
	}
	
	/// <summary>
	/// Clearing progress changes the save, so labels, marbles and medals are rebuilt from it.
	/// </summary>
	private void progressCleared(object sender, System.EventArgs args) {
		SetupMenu();
	}

	/// <summary>
	/// The quit dialogue is opened from the main menu and the others from the settings menu, so
	/// closing one returns to the menu it came from.
	/// </summary>
	private void closedDialogue (object sender, System.EventArgs args) {
		menuObject.mode = quitDialogueOpen ? "MainMenu" : "SettingsMenu";
		quitDialogueOpen = false;
	}

	/// <summary>
	/// Each step first hides what it manages and then turns on what the save allows, so this can be
	/// run again at any time.
	/// </summary>
	private void SetupMenu() {
		SetupVisibility();
		SetupMenuLabels();
		SetupMarbles();
		SetupScores();
	}

	/// <summary>
	/// Hides Product-tagged objects until the save level reaches 16 and Prototype-tagged ones until
	/// 8. This method only turns renderers off and never back on.
	/// </summary>
	private void SetupVisibility() {
		if (marbleMuseSave.level < 16) {
			GameObject[] products = GameObject.FindGameObjectsWithTag("Product");
			foreach (GameObject g in products) {
				g.GetComponent<Renderer>().enabled = false;
			}
		}

		if (marbleMuseSave.level < 8) {
			GameObject[] prototypes = GameObject.FindGameObjectsWithTag("Prototype");
			foreach (GameObject g in prototypes) {
				g.GetComponent<Renderer>().enabled = false;
			}
		}
	}

	private void SetupMenuLabels() {
		foreach (GameObject g in levelText) {
			g.GetComponent<Renderer>().enabled = false;
		}

		// i follows the level's position in levels. Levels past the end of levelText are skipped
		// but still advance i.
		int i = 0;
		foreach (Level l in levels) {
			if (i < levelText.Count) {
				// Levels above 8 appear only once the save level is at least 8, and levels above
				// 16 once it is at least 16. For example, at save level 5 only levels 1 to 8 are
				// shown.
				if (l.num <= 8 || marbleMuseSave.level >= 8) {
					if (l.num <= 16 || marbleMuseSave.level >= 16) {
						// The level after the last one finished stays playable. At save level 5,
						// level 6 is clickable, while levels 7 and 8 are greyed and their
						// colliders turned off.
						if (l.num > marbleMuseSave.level + 1) {
							levelText[i].GetComponent<Collider>().enabled = false;
							(levelText[i].GetComponent("TextMesh") as TextMesh).color = new Color(0.3f, 0.3f, 0.3f);
						}
						levelText[i].GetComponent<Renderer>().enabled = true;
						// Renames the label's game object to the level name. The default branch in
						// Update matches clicks against this name.
						levelText[i].GetComponent<Collider>().name = l.name;
						(levelText[i].GetComponent("TextMesh") as TextMesh).text = l.name;		
					}
				}
			}
			i++;
		}

		// Quit is hidden in the web player, and Update also blocks the quit dialogue there.
		if (Application.isWebPlayer) {
			quitText.GetComponent<Renderer>().enabled = false;
		}

		// Credits stay hidden and unclickable until the save level reaches the number of levels.
		if (marbleMuseSave.level < levels.Count) {
			creditsText.GetComponent<Renderer>().enabled = false;
			creditsText.GetComponent<Collider>().enabled = false;
		}

		next1.GetComponent<Renderer>().enabled = false;
		prev2.GetComponent<Renderer>().enabled = false;
		next2.GetComponent<Renderer>().enabled = false;
		prev3.GetComponent<Renderer>().enabled = false;
		nextNote1.GetComponent<Renderer>().enabled = false;
		prevNote2.GetComponent<Renderer>().enabled = false;
		nextNote2.GetComponent<Renderer>().enabled = false;
		prevNote3.GetComponent<Renderer>().enabled = false;
		backToMenu1.GetComponent<Renderer>().enabled = false;
		backToMenu2.GetComponent<Renderer>().enabled = false;
		backToMenu3.GetComponent<Renderer>().enabled = false;
		// A next arrow takes clicks only once the page it leads to is unlocked.
		next1.GetComponent<Collider>().enabled = marbleMuseSave.level >= 8;
		next2.GetComponent<Collider>().enabled = marbleMuseSave.level >= 16;
	}

	/// <summary>
	/// Shows one marble for each level whose secret has been found, painted with that level's
	/// marble material. The currently selected marble, or the starting marble when none is
	/// selected, is shifted 0.1 along -z.
	/// </summary>
	private void SetupMarbles() {
		foreach (GameObject g in secretMarbles) {
			foreach (Renderer r in g.GetComponentsInChildren<Renderer>()) {
				r.enabled = false;
			}
		}
		
		int s = 0;
		foreach (Level l in levels) {
			if (s < secretMarbles.Count) {
				if (marbleMuseSave.getSecretFound(l.sceneName)) {
					Renderer rend = secretMarbles[s].GetComponent<Renderer>();
					Material mat = l.marbleMaterial;
					// The marble and its first child get the same material. The instance materials
					// are then renamed to marbleMaterialName, because Update identifies a clicked
					// marble by comparing its material's name with the level's marbleMaterialName.
					secretMarbles[s].transform.GetChild(0).GetComponent<Renderer>().material = mat;
					rend.material = mat;
					string name = l.marbleMaterialName;
					Material mat2 = secretMarbles[s].GetComponent<Renderer>().material;
					secretMarbles[s].transform.GetChild(0).GetComponent<Renderer>().material.name = name;
					mat2.name = name;
					foreach (Renderer r in secretMarbles[s].GetComponentsInChildren<Renderer>()) {
						r.enabled = true;
					}
					
					// Return to the home position before any selection offset, so a marble that
					// was selected earlier loses its offset.
					secretMarbles[s].transform.position = marbleLocations[s];
					if (marbleMuseSave.selectedMarbleMaterialName == l.marbleMaterialName) {
						Vector3 pos = secretMarbles[s].transform.position;
						pos.z -= 0.1f;
						secretMarbles[s].transform.position = pos;
					}
				}
			}
			s++;
		}
		
		// An empty selected name means the default marble, which the starting marble stands for.
		startingMarble.transform.position = startingMarbleLocation;
		if (marbleMuseSave.selectedMarbleMaterialName == string.Empty) {
			Vector3 pos = startingMarble.transform.position;
			pos.z -= 0.1f;
			startingMarble.transform.position = pos;
		}
	}

	/// <summary>
	/// The checks run from platinum down to plain completion, so the highest tier met wins. A level
	/// with none of them gets no medal.
	/// </summary>
	private void SetupScores() {
		foreach (GameObject g in levelMedals) {
			g.GetComponent<Renderer>().enabled = false;
		}
		foreach (GameObject g in levelStars) {
			g.GetComponent<Renderer>().enabled = false;
		}
		int i = 0;
		foreach (Level l in levels) {
			Material achievementMaterial = null;
			if (l.platinumAchieved(marbleMuseSave)) {
				achievementMaterial = platinumMaterial;
			} else if (l.goldAchieved(marbleMuseSave)) {
				achievementMaterial = goldMaterial;
			} else if (l.silverAchieved(marbleMuseSave)) {
				achievementMaterial = silverMaterial;
			} else if (l.bronzeAchieved(marbleMuseSave)) {
				achievementMaterial = bronzeMaterial;
			} else if (l.levelComplete(marbleMuseSave)) {
				achievementMaterial = completedMaterial;
			}
			if (achievementMaterial != null) {
				levelMedals[i].GetComponent<Renderer>().enabled = true;
				levelMedals[i].GetComponent<Renderer>().material = achievementMaterial;
			}
			
			if (l.redStarsFound(marbleMuseSave)) {
				levelStars[i].GetComponent<Renderer>().enabled = true;
			}
			i++;
		}
	}

	private void Update() {
		if (menuObject.mode != "Moving") {
			RaycastHit hit;
			// Only a change of hovered collider triggers RollOut and RollOver, so the highlight is
			// not reapplied every frame.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
				if (lastRollOver != hit.collider) {
					RollOut();
					RollOver(hit.collider);
				}
			} else {
				RollOut();
			}
		} else {
			// While the camera is moving, any highlight is cleared and nothing can be hovered or
			// clicked.
			RollOut();
		}
		
		// In the intro, any key starts the two-second move to the main menu; EnterMainMenu then
		// sets the mode.
		if (menuObject.mode == "Intro" && Input.anyKeyDown) {
			menuObject.mode = "Moving";
			iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("ToMainMenu"), 
			              						  "time", 2f, 
			              						  "easeType", easeType,
			              						  "oncomplete", "EnterMainMenu"));
			iTween.LookTo(gameObject, iTween.Hash("lookTarget", transform.position + new Vector3(0, 0, -1),
												  "time", 2f,
												  "easeType", easeType));
		}
		
		if (menuObject.mode == "MainMenu") {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				// The quit dialogue is not offered in the web player.
				if (!Application.isWebPlayer) {
					menuObject.mode = "Dialogue";
					dialogueWindows.mode = "quit";
					// Tells closedDialogue to return to the main menu instead of the settings
					// menu.
					quitDialogueOpen = true;
				}
			}
			if (Input.GetMouseButtonDown(0) && lastRollOver != null) {
				switch (lastRollOver.name) {
				case "Choose Level":
					// Medals are refreshed before the level page comes into view.
					SetupScores();
					menuObject.mode = "Moving";
					iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("ToLevelMenu"), 
					              						  "time", 2f, 
					              						  "easeType", easeType,
					              						  "oncomplete", "EnterLevelMenu"));
					iTween.LookTo(gameObject, iTween.Hash("lookTarget", transform.position + new Vector3(-40, -100, 0),
														  "time", 2f,
														  "easeType", easeType));
					break;
				case "Settings":
					menuObject.mode = "Moving";
					iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("ToSettingsMenu"),
					                                      "time", 2f,
					                                      "easeType", easeType,
					                                      "oncomplete", "EnterSettingsMenu"));
					break;
				case "Credits":
					sceneLoader.Load("credits");
					break;
				case "Quit":
					Application.Quit();
					break;
				}
			}
		}
		
		if (menuObject.mode == "SettingsMenu") {
			if (Input.GetMouseButtonDown(0) && lastRollOver != null) {
				switch (lastRollOver.name) {
				case "Graphics":
					// In Dialogue mode none of the click branches here match. Only objects tagged
					// Dialogue can be highlighted until the dialogue closes and closedDialogue
					// resets the mode.
					menuObject.mode = "Dialogue";
					dialogueWindows.mode = "graphics";
					break;
				case "Audio":
					menuObject.mode = "Dialogue";
					dialogueWindows.mode = "audio";
					break;
				case "Controls":
					menuObject.mode = "Dialogue";
					dialogueWindows.mode = "controls";
					break;
				case "Clear Progress":
					menuObject.mode = "Dialogue";
					dialogueWindows.mode = "clear";
					break;
				case "Back":
					menuObject.mode = "Moving";
					iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("SettingsToMainMenu"),
					                                      "time", 2f,
					                                      "easeType", easeType,
					                                      "oncomplete", "EnterMainMenu"));
					break;
				}
			}
		}
		
		if (menuObject.mode == "LevelMenu" || menuObject.mode == "LevelMenu2" || menuObject.mode == "LevelMenu3") {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				// Escape starts the same move back to the main menu as the back button.
				BackToMainMenu();
			}
			if (Input.GetMouseButtonDown(0) && lastRollOver != null) {
				switch (lastRollOver.name) {
				case "Back To Main Menu":
					// Hides the arrows of the page being left before moving away.
					if (menuObject.mode == "LevelMenu") {
						ExitLevelMenu();
					} else if (menuObject.mode == "LevelMenu2") {
						ExitLevelMenu2();
					} else if (menuObject.mode == "LevelMenu3") {
						ExitLevelMenu3();
					}
					BackToMainMenu();
					break;
				case "Next 1":
					menuObject.mode = "Moving";
					iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("LevelOneToLevelTwo"),
					                                      "time", 1f,
					                                      "easeType", easeType,
					                                      "oncomplete", "EnterLevelMenu2"));
					break;
				case "Previous 2":
					menuObject.mode = "Moving";
					iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("LevelTwoToLevelOne"),
					                                      "time", 1f,
					                                      "easeType", easeType,
					                                      "oncomplete", "EnterLevelMenu"));
					break;
				case "Next 2":
					menuObject.mode = "Moving";
					iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("LevelTwoToLevelThree"),
					                                      "time", 1f,
					                                      "easeType", easeType,
					                                      "oncomplete", "EnterLevelMenu3"));
					break;
				case "Previous 3":
					menuObject.mode = "Moving";
					iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("LevelThreeToLevelTwo"),
					                                      "time", 1f,
					                                      "easeType", easeType,
					                                      "oncomplete", "EnterLevelMenu2"));
					break;
				// Any other name is either a level label, which loads that level's scene, or a
				// marble. A marble is matched through its renamed material, and clicking it stores
				// the selection, saves, and lays the marbles out again.
				default:
					foreach (Level l in levels) {
						if (lastRollOver.name == l.name) {
							sceneLoader.Load(l.sceneName);
						}
						if (lastRollOver.GetComponent<Renderer>().material.name == l.marbleMaterialName) {
							marbleMuseSave.selectedMarbleMaterialName = l.marbleMaterialName;
							marbleMuseSave.SaveProgress();
							SetupMarbles();
						}
					}
					// Clicking the starting marble clears the selection back to the default.
					if (lastRollOver.gameObject == startingMarble) {
						marbleMuseSave.selectedMarbleMaterialName = string.Empty;
						marbleMuseSave.SaveProgress();
						SetupMarbles();
					}
					break;
				}
			}			
		}
	}

	private void BackToMainMenu() {
		menuObject.mode = "Moving";
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("LevelToMainMenu"), 
		              						  "time", 2f, 
		              						  "easeType", easeType,
		              						  "oncomplete", "EnterMainMenu"));
		iTween.LookTo(gameObject, iTween.Hash("lookTarget", transform.position + new Vector3(0, 0, -1),
											  "time", 2f,
											  "easeType", easeType));
	}

	private Color lastEmissionColor = Color.black;
	/// <summary>
	/// Only colliders whose tag equals the current mode can be hovered, so objects belonging to
	/// other screens are ignored even when visible. Text turns blue; other objects with an emission
	/// colour glow grey.
	/// </summary>
	private void RollOver(Collider collider) {
		if (collider.gameObject.tag == menuObject.mode) {
			lastRollOver = collider;
			if (lastRollOver.GetComponent("TextMesh") != null) {
				(lastRollOver.GetComponent("TextMesh") as TextMesh).color = Color.blue;
			} else if (lastRollOver.GetComponent<Renderer>().material.HasProperty("_EmissionColor")) {
				// Only the object's own emission colour is saved. RollOut restores both the object
				// and its first child to this value.
				lastEmissionColor = lastRollOver.GetComponent<Renderer>().material.GetColor("_EmissionColor");
				lastRollOver.GetComponent<Renderer>().material.EnableKeyword("_EMISSION");
				lastRollOver.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0.61f, 0.61f, 0.61f));
				lastRollOver.transform.GetChild(0).GetComponent<Renderer>().material.EnableKeyword("_EMISSION");
				lastRollOver.transform.GetChild(0).GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0.61f, 0.61f, 0.61f));
			}
		}
	}

	/// <summary>
	/// Reverses RollOver and clears the highlight, so the next click sees nothing selected.
	/// </summary>
	private void RollOut() {
		if (lastRollOver != null) {
			if (lastRollOver.GetComponent("TextMesh") != null) {
				(lastRollOver.GetComponent("TextMesh") as TextMesh).color = Color.black;
			} else if (lastRollOver.GetComponent<Renderer>().material.HasProperty("_EmissionColor")) {
				lastRollOver.GetComponent<Renderer>().material.SetColor("_EmissionColor", lastEmissionColor);
				lastRollOver.transform.GetChild(0).GetComponent<Renderer>().material.SetColor("_EmissionColor", lastEmissionColor);
			}
			lastRollOver = null;
		}
	}

	/// <summary>
	/// Draws the dialogue windows on each GUI pass. DialogueWindows decides what to show from its
	/// own mode.
	/// </summary>
	private void OnGUI() {
		dialogueWindows.UpdateGUI();
	}
	
	/// <summary>
	/// Places the camera at the last point of the ToMainMenu path, whichever path was used to
	/// arrive.
	/// </summary>
	private void EnterMainMenu() {
		menuObject.mode = "MainMenu";
		Vector3[] path = iTweenPath.GetPath("ToMainMenu");
		transform.position = path[path.Length - 1];
		transform.eulerAngles = new Vector3(0, 180, 0);
	}
	
	/// <summary>
	/// Sets no position; the move along ToSettingsMenu has already arrived.
	/// </summary>
	private void EnterSettingsMenu() {
		menuObject.mode = "SettingsMenu";
	}
	
	/// <summary>
	/// Hides page 2's arrows in case the camera arrives from page 2.
	/// </summary>
	private void EnterLevelMenu() {
		ExitLevelMenu2();
		menuObject.mode = "LevelMenu";
		Vector3[] path = iTweenPath.GetPath("ToLevelMenu");
		transform.position = path[path.Length - 1];
		transform.eulerAngles = new Vector3(68.2f, 270, 0);
		// The next arrow is shown only when the save level is at least 8, the same rule that
		// enables its collider in SetupMenuLabels.
		if (marbleMuseSave.level >= 8) {
			next1.GetComponent<Renderer>().enabled = true;
			nextNote1.GetComponent<Renderer>().enabled = true;
		}
		backToMenu1.GetComponent<Renderer>().enabled = true;
	}

	private void ExitLevelMenu() {
		next1.GetComponent<Renderer>().enabled = false;
		nextNote1.GetComponent<Renderer>().enabled = false;
		backToMenu1.GetComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// Page 2 can be reached from page 1 or page 3, so both sets of arrows are hidden first.
	/// </summary>
	private void EnterLevelMenu2() {
		ExitLevelMenu();
		ExitLevelMenu3();
		menuObject.mode = "LevelMenu2";
		Vector3[] path = iTweenPath.GetPath("LevelOneToLevelTwo");
		transform.position = path[path.Length - 1];
		transform.eulerAngles = new Vector3(68.2f, 270, 0);
		prev2.GetComponent<Renderer>().enabled = true;
		prevNote2.GetComponent<Renderer>().enabled = true;
		
		// The next arrow to page 3 is shown only when the save level is at least 16.
		if (marbleMuseSave.level >= 16) {
			next2.GetComponent<Renderer>().enabled = true;
			nextNote2.GetComponent<Renderer>().enabled = true;
		}
		backToMenu2.GetComponent<Renderer>().enabled = true;
	}
	
	private void ExitLevelMenu2() {
		prev2.GetComponent<Renderer>().enabled = false;
		prevNote2.GetComponent<Renderer>().enabled = false;
		next2.GetComponent<Renderer>().enabled = false;
		nextNote2.GetComponent<Renderer>().enabled = false;
		backToMenu2.GetComponent<Renderer>().enabled = false;
	}
	
	/// <summary>
	/// Page 3 can be reached only from page 2, so only that page's arrows need hiding.
	/// </summary>
	private void EnterLevelMenu3() {
		ExitLevelMenu2();
		menuObject.mode = "LevelMenu3";
		Vector3[] path = iTweenPath.GetPath("LevelTwoToLevelThree");
		transform.position = path[path.Length - 1];
		transform.eulerAngles = new Vector3(68.2f, 270, 0);
		prev3.GetComponent<Renderer>().enabled = true;
		prevNote3.GetComponent<Renderer>().enabled = true;
		backToMenu3.GetComponent<Renderer>().enabled = true;
	}
	
	private void ExitLevelMenu3() {
		prev3.GetComponent<Renderer>().enabled = false;
		prevNote3.GetComponent<Renderer>().enabled = false;
		backToMenu3.GetComponent<Renderer>().enabled = false;
	}
}
