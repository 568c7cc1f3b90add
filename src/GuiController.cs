/*
 * Draws the in-level menus with Unity's immediate-mode GUI and turns clicks into scene loads, game
 * starts and dialogue openings. While the player state is "playing" it only shows short mouse-help
 * pictures. In any other state it builds the text styles, draws a centred 640 by 400 panel and
 * picks one menu method from the player's game state and this class's won or pause sub-state.
 * Those sub-states live here and change only through button clicks. Start must run first, because
 * every draw uses the components, level record and clear texture it looks up.
 */
using UnityEngine;

public class GuiController : MonoBehaviour {

    /// <summary>
    /// Sub-states kept as plain strings. The won flow goes from the start screen, through one
    /// unlocks screen per pending unlock, to the complete screen. The pause flow switches between
    /// the default buttons and the settings list.
    /// </summary>
    private const string WON_START_STATE = "wonStart";
    private const string WON_UNLOCKS_STATE = "wonUnlocks";
    private const string WON_COMPLETE_STATE = "wonComplete";
    private const string PAUSE_DEFAULT_STATE = "pauseDefault";
    private const string PAUSE_SETTINGS_STATE = "pauseSettings";

    /// <summary>
    /// Panel layout in pixels. The content area sits 30 in from each panel edge (640 - 2 * 30 =
    /// 580, 400 - 2 * 30 = 340), and each column gets 340 - 50 - 40 = 250 of height, so the footer
    /// group starts at y 300 = 50 + 250.
    /// </summary>
    private const float menuWidth = 640;
    private const float menuHeight = 400;
    private const float contentWidth = 580;
    private const float contentHeight = 340;
    private const float columnWidth = contentWidth / 2;
    private const float headerHeight = 50;
    private const float footerHeight = 40;
    private const float columnHeight = contentHeight - headerHeight - footerHeight;
    private const float buttonHeight = 40;
    private const float buttonWidth = 200;
    private const float medalWidth = 120;
    private const float medalHeight = 120;

    public Texture levelInfo;
    public Texture platinumMedal;
    public Texture goldMedal;
    public Texture silverMedal;
    public Texture bronzeMedal;
    public Texture noMedal;
    public Texture platinumMedalSmall;
    public Texture goldMedalSmall;
    public Texture silverMedalSmall;
    public Texture bronzeMedalSmall;
    public Texture noMedalSmall;
    public Texture mouseMovement;
    public Texture mouseRightClick;
    public Texture mouseScroll;
    public Texture checkBox;
    public Texture checkBoxChecked;

    public GUISkin guiSkin;

    private PlayerController playerController;
    private Level level;
    /// <summary>
    /// Shared save singleton, read for progress, medals and best times on every draw.
    /// </summary>
    private Save.MarbleMuseSave marbleMuseSave;
    private SceneLoader sceneLoader;

    /// <summary>
    /// Mouse-help flags for the first three levels. They share one start time in showHelpTime, so a
    /// shown picture disappears 4 seconds after the Start click that last set that time.
    /// </summary>
    private bool showMouseMovement;
    private bool showMouseRightClick;
    private bool showMouseScroll;
    private float showHelpTime;

    private GUIStyle titleStyle;
    private GUIStyle labelStyle;
    private GUIStyle labelButtonStyle;
    private GUIStyle footerLabelStyle;
    private GUIStyle footerLabelButtonStyle;
    private GUIStyle headerLabelStyle;
    private GUIStyle selectedButton;

    /// <summary>
    /// Text of the unlock being shown, filled by WonFooter when it takes the first entry off the
    /// player's unlock list.
    /// </summary>
    private string wonUnlockMessage;
    private string wonState;

    private string pauseState;

    private AudioController audioController;
    private SteamController steamController;
    private DialogueWindows dialogueWindows;
    /// <summary>
    /// A 1x1 clear texture, made once in Start, serves as the normal and hover background, so the
    /// label-buttons draw as plain text with no button box.
    /// </summary>
    private Texture2D texture;

    // Use this for initialization
    void Start() {
        this.marbleMuseSave = Save.MarbleMuseSave.Instance;

        // Each new instance opens the won flow at its first screen and the pause flow at its
        // button list.
        this.wonState = WON_START_STATE;
        this.pauseState = PAUSE_DEFAULT_STATE;

        // Components are looked up by type name on this same GameObject, the scene loader through
        // the object tagged SceneChanger, and the level record by the name of the loaded scene.
        this.playerController = GetComponent("PlayerController") as PlayerController;
	this.steamController = GetComponent("SteamController") as SteamController;
        this.level = Level.GetLevel(Application.loadedLevelName);
        this.sceneLoader = GameObject.FindGameObjectWithTag("SceneChanger").GetComponent("SceneLoader") as SceneLoader;
        this.audioController = GetComponent("AudioController") as AudioController;

        // DialogueWindows gets the shared save, skin, the music's audio source on the main camera
        // and the Steam controller, and is drawn from OnGUI through UpdateGUI.
        this.dialogueWindows = new DialogueWindows(this.marbleMuseSave, this.guiSkin, Camera.main.GetComponent<AudioSource>(), this.steamController);
        this.dialogueWindows.dialogueClosed += this.closedDialogue;

        this.texture = new Texture2D(1, 1);
        this.texture.SetPixel(0, 0, Color.clear);
        this.texture.Apply();
    }

    void closedDialogue(object sender, System.EventArgs args) { }

    /// <summary>
    /// Unity calls this for each GUI event, so drawing and click handling happen in the same pass.
    /// </summary>
    void OnGUI() {
        if (playerController.gameState == "playing") {

            if (showMouseMovement) {
                // Each help picture is 200 by 200, centred across the screen and 100 px down. It
                // stays until 4 seconds after showHelpTime; set at 10.0, it is hidden on the first
                // call after 14.0.
                GUI.DrawTexture(new Rect(Screen.width / 2 - 100, 100, 200, 200), mouseMovement);

                if (showHelpTime + 4 < Time.time) {
                    showMouseMovement = false;
                }
            }

            if (showMouseRightClick) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 100, 100, 200, 200), mouseRightClick);

                if (showHelpTime + 4 < Time.time) {
                    showMouseRightClick = false;
                }
            }

            if (showMouseScroll) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 100, 100, 200, 200), mouseScroll);

                if (showHelpTime + 4 < Time.time) {
                    showMouseScroll = false;
                }
            }
        } else {
            // Styles are rebuilt on every call outside play. The two label-button styles use the
            // clear texture as background and only turn light blue on hover, so they read as
            // links.
            GUI.skin = guiSkin;

            titleStyle = new GUIStyle();
            titleStyle.fontSize = 32;
            titleStyle.normal.textColor = Color.white;
            titleStyle.padding.top = -8;

            labelStyle = new GUIStyle();
            labelStyle.fontSize = 16;
            labelStyle.normal.textColor = Color.white;
            labelStyle.wordWrap = true;

            labelButtonStyle = new GUIStyle();
            labelButtonStyle.fontSize = 16;
            labelButtonStyle.normal.textColor = Color.white;
            labelButtonStyle.normal.background = texture;
            labelButtonStyle.hover.textColor = new Color(0.6F, 0.6F, 1F);
            labelButtonStyle.hover.background = texture;

            footerLabelStyle = new GUIStyle();
            footerLabelStyle.fontSize = 18;
            footerLabelStyle.normal.textColor = Color.white;
            footerLabelStyle.alignment = TextAnchor.MiddleCenter;

            footerLabelButtonStyle = new GUIStyle();
            footerLabelButtonStyle.fontSize = 18;
            footerLabelButtonStyle.normal.textColor = Color.white;
            footerLabelButtonStyle.normal.background = texture;
            footerLabelButtonStyle.alignment = TextAnchor.MiddleCenter;

            footerLabelButtonStyle.hover.textColor = new Color(0.6F, 0.6F, 1F);
            footerLabelButtonStyle.hover.background = texture;

            headerLabelStyle = new GUIStyle();
            headerLabelStyle.fontSize = 24;
            headerLabelStyle.normal.textColor = Color.white;
            headerLabelStyle.alignment = TextAnchor.MiddleCenter;
            headerLabelStyle.wordWrap = true;
	
	    // While a dialogue is open the whole panel is drawn disabled. The counter is raised before
	    // the panel and lowered after it, and UpdateGUI runs only after that, so the dialogue's
	    // own controls are drawn with the state that held before the panel.
	    bool popupDialogue = dialogueWindows.mode != "none";

	    if (popupDialogue) {
	    	guiEnabled = false;
	    }

            // The panel is centred; for example, at 1080 px tall it spans 340 to 740.
            GUI.BeginGroup(new Rect(Screen.width / 2 - menuWidth / 2, Screen.height / 2 - menuHeight / 2, menuWidth, menuHeight));
            GUI.DrawTexture(new Rect(0, 0, menuWidth, menuHeight), levelInfo);
            // The inner group shifts everything by 30, so each menu method draws in 580 by 340
            // content coordinates.
            GUI.BeginGroup(new Rect(30, 30, contentWidth, contentHeight));
            if (playerController.gameState == "start") {
                StartMenu();
            } else if (playerController.gameState == "won") {
                if (wonState == WON_START_STATE) {
                    // The first won screen depends on the static game mode chosen in the start
                    // menu. Any other mode string leaves the panel showing only its background.
                    if (PlayerController.gameMode == "normal") {
                        WonMenu();
                    } else if (PlayerController.gameMode == "secrets") {
                        WonSecretsMenu();
                    } else if (PlayerController.gameMode == "challenge") {
                        WonMenuChallenge();
                    }
                } else if (wonState == WON_UNLOCKS_STATE) {
                    WonUnlockMenu();
                } else if (wonState == WON_COMPLETE_STATE) {
                    WonCompleteMenu();
                }
            } else if (playerController.gameState == "lost") {
                LostMenu();
            } else if (playerController.gameState == "paused") {
                if (pauseState == PAUSE_DEFAULT_STATE) {
                    PauseMenu();
                } else if (pauseState == PAUSE_SETTINGS_STATE) {
                    SettingsMenu();
                }
            }

            GUI.EndGroup();
            GUI.EndGroup();

	    if (popupDialogue) {
		guiEnabled = true;
	    }
        }

        // Called in every state, including play, and after the panel, so dialogue windows draw on
        // top of it.
        dialogueWindows.UpdateGUI();
    }

    /// <summary>
    /// Draws the pre-start screen: a header with title and level navigation, an optional left
    /// column of mode toggles, a column describing the chosen mode with progress check boxes, and a
    /// Start button in the footer. gmLevel is true once gold is earned or secrets mode is unlocked;
    /// without it no toggles appear and the description spans the full 580 width.
    /// </summary>
    void StartMenu() {
	bool gmLevel = level.goldAchieved(marbleMuseSave) || level.secretsModeUnlocked(marbleMuseSave);
        GUI.BeginGroup(new Rect(0, 0, contentWidth, headerHeight));
        GUI.Label(new Rect(0, 0, contentWidth, headerHeight), level.name, titleStyle);


        // Header buttons are right-aligned with 2 px gaps: Main spans 446 to 516, < spans 518 to
        // 548 and > spans 550 to 580.
        if (GUI.Button(new Rect(contentWidth - 70 - 30 - 30 - 4, 0, 70, 40), "Main")) {
            sceneLoader.Load("menu");
        }
        // Previous is disabled on level 1 or when the previous level has another type;
        // short-circuiting keeps previousLevel() from being called when num is 1 or less. Each
        // guiEnabled = false here is paired with a true below, so the counter returns to its
        // earlier value.
        bool disablePrev = level.num <= 1 || level.type != level.previousLevel().type;
        if (disablePrev) {
            guiEnabled = false;
        }
        if (GUI.Button(new Rect(contentWidth - 30 - 30 - 2, 0, 30, 40), "<")) {
            LoadPrevLevel();
        }
        if (disablePrev) {
            guiEnabled = true;
        }
        // Next is disabled until the saved level reaches this level's number, on the last level,
        // or when the next level has another type. The count test comes before nextLevel(), so
        // that call is skipped on the last level. On level 4 with a saved level of 3, 3 < 4 turns
        // the button off.
        bool disableNext = marbleMuseSave.level < (level.num) || 
                               level.num >= Level.GetLevels().Count || 
                               level.type != level.nextLevel().type;
        if (disableNext) {
            guiEnabled = false;
        }
        if (GUI.Button(new Rect(contentWidth - 30, 0, 30, 40), ">")) {
            LoadNextLevel();
        }
        if (disableNext) {
            guiEnabled = true;
        }

      GUI.EndGroup();

      GUI.BeginGroup(new Rect(0, headerHeight, columnWidth, columnHeight));
        GUI.BeginGroup(new Rect(columnWidth / 2 - buttonWidth / 2, 30, buttonWidth, 190));
            if (gmLevel) {
		// GUI.Toggle returns true while it is selected, so the chosen mode is written again every
		// frame. Clicking another toggle switches the mode. Rows are 50 apart.
		if (GUI.Toggle(new Rect(0, 0, buttonWidth, buttonHeight), PlayerController.gameMode == "normal", "Normal")) {
		   PlayerController.gameMode = "normal";
		}

		// Challenge appears only once gold is earned and Red Stars only once secrets mode is
		// unlocked; the && keeps the toggle from being drawn at all otherwise.
		if (level.goldAchieved(marbleMuseSave) &&
		    GUI.Toggle(new Rect(0, 50, buttonWidth, buttonHeight), PlayerController.gameMode == "challenge", "Challenge")) {
		   PlayerController.gameMode = "challenge";
		}

		if (level.secretsModeUnlocked(marbleMuseSave) &&
		    GUI.Toggle(new Rect(0, 100, buttonWidth, buttonHeight), PlayerController.gameMode == "secrets", "Red Stars")) {
		   PlayerController.gameMode = "secrets";
		}
	    }
        GUI.EndGroup();
      GUI.EndGroup();
	

        // The description column moves to the right half when toggles are shown: with gmLevel it
        // is x 290 and width 290, otherwise x 0 and width 580.
        GUI.BeginGroup(new Rect(gmLevel ? columnWidth : 0, headerHeight, gmLevel ? columnWidth : contentWidth, columnHeight));
        if (PlayerController.gameMode == "normal") {
	    
            GUI.Label(new Rect(0, 0, gmLevel ? columnWidth : contentWidth, 40), "Collect all the golden stars as fast as you can.", labelStyle);

            // Normal-mode check rows are 20 apart from y 60, each box 2 px below its label's top.
            // They read saved progress, not the current run.
            GUI.DrawTexture(new Rect(0, 42+20, 20, 20), level.levelComplete(marbleMuseSave) ? checkBoxChecked : checkBox);
            GUI.Label(new Rect(24, 40+20, columnWidth, 40), "Complete level", labelStyle);

            GUI.DrawTexture(new Rect(0, 62+20, 20, 20), level.bronzeAchieved(marbleMuseSave) ? checkBoxChecked : checkBox);
            GUI.Label(new Rect(24, 60+20, columnWidth, 40), "Bronze (" + level.bronzeTime + " seconds)", labelStyle);

            GUI.DrawTexture(new Rect(0, 82+20, 20, 20), level.silverAchieved(marbleMuseSave) ? checkBoxChecked : checkBox);
            GUI.Label(new Rect(24, 80+20, columnWidth, 40), "Silver (" + level.silverTime + " seconds)", labelStyle);

            GUI.DrawTexture(new Rect(0, 102+20, 20, 20), level.goldAchieved(marbleMuseSave) ? checkBoxChecked : checkBox);
            GUI.Label(new Rect(24, 100+20, columnWidth, 40), "Gold (" + level.goldTime + " seconds)", labelStyle);

            GUI.DrawTexture(new Rect(0, 122+20, 20, 20), level.secretMarbleFound(marbleMuseSave) ? checkBoxChecked : checkBox);
            GUI.Label(new Rect(24, 120+20, columnWidth, 40), "Collect secret marble", labelStyle);

            // After completion a small icon shows the best medal earned, tested from gold down,
            // next to the best saved time with two decimals.
            if (level.levelComplete(marbleMuseSave)) {
                Texture t = noMedalSmall;
                if (level.goldAchieved(marbleMuseSave)) {
                    t = goldMedalSmall;
                } else if (level.silverAchieved(marbleMuseSave)) {
                    t = silverMedalSmall;
                } else if (level.bronzeAchieved(marbleMuseSave)) {
                    t = bronzeMedalSmall;
                }

                float bestTime = marbleMuseSave.getBestTime(level.sceneName);
                GUI.DrawTexture(new Rect(0, 162+20, 20, 20), t);
                GUI.Label(new Rect(24, 160+20, columnWidth, 40), bestTime.ToString("F2") + " seconds", labelStyle);

                // The rank is clickable only once the Steam controller reports a rank above zero.
                // Clicking opens the leaderboard dialogue and requests the top ten.
                if (steamController.rank > 0 && GUI.Button(new Rect(0, 180+20, columnWidth, 40), "Leaderboard Rank: " + steamController.rank, labelButtonStyle)) {
                    dialogueWindows.mode = "leaderboard";
                    steamController.DownloadTopTen();
                }
            }
        } else if (PlayerController.gameMode == "secrets") {
            GUI.Label(new Rect(0, 0, columnWidth, 40), "Find the hidden red stars.", labelStyle);

            GUI.DrawTexture(new Rect(0, 102, 20, 20), marbleMuseSave.getRedStarsFound(level.sceneName) ? checkBoxChecked : checkBox);
            GUI.Label(new Rect(24, 100, columnWidth, 40), "Collect all red stars", labelStyle);
        } else if (PlayerController.gameMode == "challenge") {

	    // A saved best of -1 means no challenge run yet. It becomes infinity, so the platinum test
	    // (time <= platinumTime) fails and no time row is drawn.
	    float challengeTime = Mathf.Infinity;
	    if (marbleMuseSave.getBestChallengeTime(level.sceneName) != -1) {
		   challengeTime = marbleMuseSave.getBestChallengeTime(level.sceneName);
	    }

            GUI.Label(new Rect(0, 0, columnWidth, 40), "Normal mode with a faster marble and a harder time to beat.", labelStyle);

            GUI.DrawTexture(new Rect(0, 102, 20, 20), challengeTime != Mathf.Infinity ? checkBoxChecked : checkBox);
            GUI.Label(new Rect(24, 100, columnWidth, 40), "Complete level", labelStyle);

            GUI.DrawTexture(new Rect(0, 122, 20, 20), challengeTime <= level.platinumTime ? checkBoxChecked : checkBox);
            GUI.Label(new Rect(24, 120, columnWidth, 40), "Platinum (" + level.platinumTime + " seconds)", labelStyle);

	    if (challengeTime != Mathf.Infinity) {
	            Texture t = noMedalSmall;
	            if (challengeTime <= level.platinumTime) {
	                t = platinumMedalSmall;
	            }

		    GUI.DrawTexture(new Rect(0, 142+20, 20, 20), t);
		    GUI.Label(new Rect(24, 140+20, columnWidth, 40), challengeTime.ToString("F2") + " seconds", labelStyle);

                if (steamController.challengeRank > 0 && GUI.Button(new Rect(0, 160+20, columnWidth, 40), "Leaderboard Rank: " + steamController.challengeRank, labelButtonStyle)) {
                    dialogueWindows.mode = "leaderboard";
                    steamController.DownloadChallengeTopTen();
                }
	    }

	} 
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, 300, contentWidth, footerHeight));
            // Start is drawn only once a mode string is set. After StartGame, a help picture shows
            // only when the saved level is exactly one below the level number; level 2 with a
            // saved level of 1 shows the right-click picture.
            if (PlayerController.gameMode != string.Empty && GUI.Button(new Rect(columnWidth - buttonWidth / 2, 0, buttonWidth, buttonHeight), "Start")) {
                playerController.StartGame();

                if (level.num == 1 && marbleMuseSave.level == 0) {
                    showMouseMovement = true;
                    showHelpTime = Time.time;
                }

                if (level.num == 2 && marbleMuseSave.level == 1) {
                    showMouseRightClick = true;
                    showHelpTime = Time.time;
                }

                if (level.num == 3 && marbleMuseSave.level == 2) {
                    showMouseScroll = true;
                    showHelpTime = Time.time;
                }
            }

        GUI.EndGroup();
    }

    /// <summary>
    /// The medal is chosen from this run's end time, not from the save, tested gold first so the
    /// best matching medal wins. The new-record and secret lines read flags on the player
    /// controller.
    /// </summary>
    void WonMenu() {
        GUI.BeginGroup(new Rect(0, 0, contentWidth, headerHeight));
        GUI.Label(new Rect(0, 0, contentWidth, headerHeight), "Level Complete!", titleStyle);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, headerHeight, contentWidth, columnHeight));
        Texture medalTexture = noMedal;
        if (level.goldAchieved(playerController.endTime)) {
            medalTexture = goldMedal;
        } else if (level.silverAchieved(playerController.endTime)) {
            medalTexture = silverMedal;
        } else if (level.bronzeAchieved(playerController.endTime)) {
            medalTexture = bronzeMedal;
        }
        GUI.DrawTexture(new Rect(contentWidth / 2 - medalWidth / 2, 0, medalWidth, medalHeight), medalTexture);

        string text = "Completed in " + playerController.endTime.ToString("F2") + " seconds";
        if (playerController.newRecord) {
            text += " - New Record!";
        }
        GUI.Label(new Rect(0, 2 + medalHeight, contentWidth, 40), text, footerLabelStyle);

        // Same leaderboard link as on the start screen, centred under the time.
        if (steamController.rank > 0 && GUI.Button(new Rect(0, 42 + medalHeight, contentWidth, 40), "Leaderboard Rank: " + steamController.rank, footerLabelButtonStyle)) {
            dialogueWindows.mode = "leaderboard";
            steamController.DownloadTopTen();
        }

        if (playerController.secretFound) {
            GUI.Label(new Rect(0, 82 + medalHeight, contentWidth, 40), "Secret Marble Collected!", footerLabelStyle);
        }

        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, 300, contentWidth, footerHeight));

        WonFooter();

        GUI.EndGroup();
    }

    void WonSecretsMenu() {
        GUI.BeginGroup(new Rect(0, 0, contentWidth, headerHeight));
        GUI.Label(new Rect(0, 0, contentWidth, headerHeight), "Level Complete!", titleStyle);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, headerHeight, contentWidth, columnHeight));
        GUI.Label(new Rect(0, 42, contentWidth, 40), "All red stars collected!", headerLabelStyle);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, 300, contentWidth, footerHeight));
        WonFooter();
        GUI.EndGroup();
    }

    /// <summary>
    /// Challenge runs have only platinum or no medal, compared directly with level.platinumTime,
    /// and use the challenge rank and the challenge top ten.
    /// </summary>
    void WonMenuChallenge() {
        GUI.BeginGroup(new Rect(0, 0, contentWidth, headerHeight));
        GUI.Label(new Rect(0, 0, contentWidth, headerHeight), "Level Complete!", titleStyle);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, headerHeight, contentWidth, columnHeight));
        Texture medalTexture = noMedal;
        if (playerController.endTime <= level.platinumTime) {
            medalTexture = platinumMedal;
        }
        GUI.DrawTexture(new Rect(contentWidth / 2 - medalWidth / 2, 0, medalWidth, medalHeight), medalTexture);

        string text = "Completed in " + playerController.endTime.ToString("F2") + " seconds";
        if (playerController.newRecord) {
            text += " - New Record!";
        }
        GUI.Label(new Rect(0, 2 + medalHeight, contentWidth, 40), text, footerLabelStyle);

        if (steamController.challengeRank > 0 && GUI.Button(new Rect(0, 42 + medalHeight, contentWidth, 40), "Leaderboard Rank: " + steamController.challengeRank, footerLabelButtonStyle)) {
            dialogueWindows.mode = "leaderboard";
            steamController.DownloadChallengeTopTen();
        }

        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, 300, contentWidth, footerHeight));
        WonFooter();
        GUI.EndGroup();
    }

    /// <summary>
    /// Continue steps the won flow. With no pending unlocks it jumps to the complete screen;
    /// otherwise it plays the unlock sound, moves the first message into wonUnlockMessage and
    /// removes it from the player's list. The unlock screen calls this same footer, so with two
    /// unlocks the screens go medal, unlock 1, unlock 2, complete.
    /// </summary>
    void WonFooter() {
        if (GUI.Button(new Rect(contentWidth / 2 - buttonWidth / 2, 0, buttonWidth, buttonHeight), "Continue")) {
            if (playerController.unlocks.Count == 0) {
                wonState = WON_COMPLETE_STATE;
            } else {
                audioController.PlayUnlock();
                wonUnlockMessage = playerController.unlocks[0];
                playerController.unlocks.RemoveAt(0);
                wonState = WON_UNLOCKS_STATE;
            }
        }
    }

    void WonUnlockMenu() {
        GUI.BeginGroup(new Rect(0, 0, contentWidth, headerHeight));
        GUI.Label(new Rect(0, 0, contentWidth, headerHeight), "Unlocked!", titleStyle);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, headerHeight, contentWidth, columnHeight));
        GUI.Label(new Rect(0, 42 + 20, contentWidth, 40), wonUnlockMessage, headerLabelStyle);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, 300, contentWidth, footerHeight));
        WonFooter();
        GUI.EndGroup();

    }

    /// <summary>
    /// The Next button's target depends on where the level sits: after the last level it loads
    /// credits, before a level of another type it loads the menu, and otherwise it loads the next
    /// level. Play again reloads the current scene by name.
    /// </summary>
    void WonCompleteMenu() {
        GUI.BeginGroup(new Rect(0, 0, contentWidth, headerHeight));
        GUI.Label(new Rect(0, 0, contentWidth, headerHeight), "What next?", titleStyle);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(columnWidth / 2, headerHeight, columnWidth, columnHeight));
        GUI.BeginGroup(new Rect(columnWidth / 2 - buttonWidth / 2, 30, buttonWidth, 190));

        if (level.num >= Level.GetLevels().Count) {
            if (GUI.Button(new Rect(0, 0, buttonWidth, buttonHeight), "Next")) {
                sceneLoader.Load("credits");
            }
        } else if (level.type != level.nextLevel().type) {
            if (GUI.Button(new Rect(0, 0, buttonWidth, buttonHeight), "Next")) {
                sceneLoader.Load("menu");
            }
        } else if (GUI.Button(new Rect(0, 0, buttonWidth, buttonHeight), "Next Level")) {
            LoadNextLevel();
        }
        if (GUI.Button(new Rect(0, 50, buttonWidth, buttonHeight), "Play again")) {
            sceneLoader.Load(Application.loadedLevelName);
        }
        if (GUI.Button(new Rect(0, 100, buttonWidth, buttonHeight), "Back to Menu")) {
            sceneLoader.Load("menu");
        }

        GUI.EndGroup();
        GUI.EndGroup();
    }

    /// <summary>
    /// Loss screen with two buttons; its inner group starts 55 down and is 140 tall for the two
    /// rows.
    /// </summary>
    void LostMenu() {
        GUI.BeginGroup(new Rect(0, 0, contentWidth, headerHeight));
        GUI.Label(new Rect(0, 0, contentWidth, headerHeight), "Woops! Try again.", titleStyle);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(columnWidth / 2, headerHeight, columnWidth, columnHeight));
        GUI.BeginGroup(new Rect(columnWidth / 2 - buttonWidth / 2, 55, buttonWidth, 140));

        if (GUI.Button(new Rect(0, 0, buttonWidth, buttonHeight), "Play Again")) {
            sceneLoader.Load(Application.loadedLevelName);
        }
        if (GUI.Button(new Rect(0, 50, buttonWidth, buttonHeight), "Back to Menu")) {
            sceneLoader.Load("menu");
        }

        GUI.EndGroup();
        GUI.EndGroup();
    }

    void PauseMenu() {
        GUI.BeginGroup(new Rect(0, 0, contentWidth, headerHeight));
        GUI.Label(new Rect(0, 0, contentWidth, headerHeight), "Game Paused", titleStyle);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(columnWidth / 2, headerHeight, columnWidth, columnHeight));
        GUI.BeginGroup(new Rect(columnWidth / 2 - buttonWidth / 2, 30, buttonWidth, 190));

        if (GUI.Button(new Rect(0, 0, buttonWidth, buttonHeight), "Resume")) {
            playerController.ResumeGame();
        }
        if (GUI.Button(new Rect(0, 50, buttonWidth, buttonHeight), "Restart Level")) {
            // The Rigidbody on this GameObject is frozen, and Time.timeScale, which is global and
            // outlives a scene load, is set back to 1 before leaving. Back to Menu repeats the
            // same two steps.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            Time.timeScale = 1.0f;
            sceneLoader.Load(Application.loadedLevelName);
        }
        // Settings only swaps the button list. The options themselves open as dialogue windows by
        // setting their mode, which also disables this panel from the next call on.
        if (GUI.Button(new Rect(0, 100, buttonWidth, buttonHeight), "Settings")) {
            pauseState = PAUSE_SETTINGS_STATE;
        }
        if (GUI.Button(new Rect(0, 150, buttonWidth, buttonHeight), "Back to Menu")) {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            Time.timeScale = 1.0f;
            sceneLoader.Load("menu");
        }

        GUI.EndGroup();
        GUI.EndGroup();
    }

    void SettingsMenu() {
        GUI.BeginGroup(new Rect(0, 0, contentWidth, headerHeight));
        GUI.Label(new Rect(0, 0, contentWidth, headerHeight), "Settings", titleStyle);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(columnWidth / 2, headerHeight, columnWidth, columnHeight));
        GUI.BeginGroup(new Rect(columnWidth / 2 - buttonWidth / 2, 30, buttonWidth, 190));

        if (GUI.Button(new Rect(0, 0, buttonWidth, buttonHeight), "Graphics")) {
            dialogueWindows.mode = "graphics";
        }
        if (GUI.Button(new Rect(0, 50, buttonWidth, buttonHeight), "Audio")) {
            dialogueWindows.mode = "audio";
        }
        if (GUI.Button(new Rect(0, 100, buttonWidth, buttonHeight), "Controls")) {
            dialogueWindows.mode = "controls";
        }
        if (GUI.Button(new Rect(0, 150, buttonWidth, buttonHeight), "Back")) {
            pauseState = PAUSE_DEFAULT_STATE;
        }

        GUI.EndGroup();
        GUI.EndGroup();
    }

    /// <summary>
    /// Levels are numbered from 1, so index num - 1 is this level and num - 2 the previous one;
    /// level 3 loads index 1, which is level 2. StartMenu disables the button on level 1, where the
    /// index would be -1.
    /// </summary>
    void LoadPrevLevel() {
        sceneLoader.Load(Level.GetLevels()[level.num-2].sceneName);
    }

    /// <summary>
    /// Index num is the level after this one. Both callers first check num against the level count.
    /// </summary>
    void LoadNextLevel() {
        sceneLoader.Load(Level.GetLevels()[level.num].sceneName);
    }

    /// <summary>
    /// Depth of nested disable requests. Setting guiEnabled to false adds one and true takes one
    /// away, and GUI.enabled is true only at zero, so an open dialogue and a disabled arrow stay
    /// disabled until both are released. Calls must be balanced, and the getter reads GUI.enabled
    /// rather than the count.
    /// </summary>
    private int guiDisabled;

    private bool guiEnabled {

	get {
		return GUI.enabled;
	}
	set {
		if (value) {
			guiDisabled--;
		} else {
			guiDisabled++;
		}
		GUI.enabled = guiDisabled == 0;
	}
    }
}
