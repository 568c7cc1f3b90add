/*
 * Draws modal dialogs with Unity's immediate-mode GUI: a quit prompt, a clear-progress prompt and
 * its notice, audio, graphics and controls settings, and a leaderboard. The owner picks a dialog
 * by setting the public mode string, then calls UpdateGUI on each GUI pass; MODE_NONE or any
 * unmatched value draws nothing. Settings dialogs edit working copies read from the save object at
 * construction. Save writes those copies back, and Cancel restores them. Every closing button sets
 * mode to MODE_NONE and raises dialogueClosed, which is invoked without a null check, so a handler
 * must be attached before any dialog is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using Save;

public class DialogueWindows
{
	/// <summary>
	/// Raised right after ClearProgress succeeds in the clear prompt, before the dialog switches to
	/// the cleared notice; like dialogueClosed, it is invoked with no null check.
	/// </summary>
	public event System.EventHandler progressCleared;
	public event System.EventHandler dialogueClosed;
	
	/// <summary>
	/// These strings are matched by the switch in UpdateGUI, so a new dialog needs both a constant
	/// and a case there.
	/// </summary>
	public const string MODE_NONE = "none";
	public const string MODE_QUIT = "quit";
	public const string MODE_CLEAR = "clear";
	public const string MODE_CLEARED = "cleared";
	public const string MODE_AUDIO = "audio";
	public const string MODE_GRAPHICS = "graphics";
	public const string MODE_CONTROLS = "controls";
	public const string MODE_LEADERBOARD = "leaderboard";
    /// <summary>
    /// Chooses which score array the leaderboard reads from the Steam controller.
    /// </summary>
    public const string LEADERBOARDMODE_GLOBAL = "global";
	public const string LEADERBOARDMODE_FRIENDS = "friends";
	
	public string mode = DialogueWindows.MODE_NONE;
	public string leaderboardMode = DialogueWindows.LEADERBOARDMODE_GLOBAL;

	private GUISkin guiSkin;
	
	/// <summary>
	/// Holds a 1x1 half-transparent white texture, stretched over the whole screen to dim the scene
	/// behind a dialog.
	/// </summary>
	private GUIStyle backgroundStyle;
	private GUIStyle labelStyle;
	private GUIStyle subLabelStyle;
	private GUIStyle subSubLabelStyle;
	/// <summary>
	/// Each leaderboard row is its own horizontal group, so these fixed widths (80, 200, 160) are
	/// what keep rank, name and time aligned from row to row.
	/// </summary>
	private GUIStyle leaderBoardColumn1Style;
	private GUIStyle leaderBoardColumn2Style;
	private GUIStyle leaderBoardColumn3Style;
	private GUIStyle listStyle;
	
	private MarbleMuseSave marbleMuseSave;
	
	private AudioSource musicAudioSource;
	
	private SteamController steamController;
		
	// Audio
	private float musicVolume;

	/// <summary>
	/// Working copy of the effects volume; unlike music, it is not previewed while the slider moves
	/// and only reaches the save object on Save.
	/// </summary>
	private float effectsVolume;

	// Controls
	private float tiltSpeed;

	/// <summary>
	/// Display text only; the controls dialog lists the keys in one column and the values in
	/// another.
	/// </summary>
	private Dictionary<string, string> inputMapping = new Dictionary<string, string>()
	{
		{ "Board Roll", "Move mouse left or right" },
		{ "Board Pitch", "Move mouse up or down" },
		{ "Launch", "Left Mouse Button, space" },
		{ "Rotate", "Right mouse button, r" },
		{ "Zoom", "Mouse scroll wheel" },
		{ "Menu Accept", "Return/Enter" },
		{ "Pause", "Escape" },
	};
	
	// Graphics
	private int currentQualityLevel;
	/// <summary>
	/// Quality index applied live as the grid changes; currentQualityLevel is the index Cancel
	/// reverts to, and both start at the level active at construction.
	/// </summary>
	private int newQualityLevel;
	/// <summary>
	/// The selected grid index is passed straight to SetQualityLevel, so position n in this array
	/// labels quality level n.
	/// </summary>
	public string[] qualityLevels = new string[]{ "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
	
	/// <summary>
	/// Builds all styles and snapshots the saved settings once, so later edits to the save object
	/// are only seen here through Cancel or Reset, which re-read it.
	/// </summary>
	public DialogueWindows(MarbleMuseSave marbleMuseSave, GUISkin guiSkin, AudioSource musicAudioSource, SteamController steamController)
	{
		this.marbleMuseSave = marbleMuseSave;
		this.guiSkin = guiSkin;
		this.musicAudioSource = musicAudioSource;
		this.steamController = steamController;
		
		labelStyle = new GUIStyle();
		labelStyle.fontSize = 20;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		labelStyle.normal.textColor = Color.white;
		
		subLabelStyle = new GUIStyle();
		subLabelStyle.fontSize = 16;
		subLabelStyle.alignment = TextAnchor.MiddleLeft;
		subLabelStyle.normal.textColor = Color.white;
		
		subSubLabelStyle = new GUIStyle();
		subSubLabelStyle.fontSize = 12;
		subSubLabelStyle.alignment = TextAnchor.MiddleLeft;
		subSubLabelStyle.normal.textColor = Color.white;
		
		leaderBoardColumn1Style = new GUIStyle();
		leaderBoardColumn1Style.fontSize = 16;
		leaderBoardColumn1Style.alignment = TextAnchor.MiddleLeft;
		leaderBoardColumn1Style.normal.textColor = Color.white;
		leaderBoardColumn1Style.fixedWidth = 80;

		leaderBoardColumn2Style = new GUIStyle();
		leaderBoardColumn2Style.fontSize = 16;
		leaderBoardColumn2Style.alignment = TextAnchor.MiddleLeft;
		leaderBoardColumn2Style.normal.textColor = Color.white;
		leaderBoardColumn2Style.fixedWidth = 200;

		leaderBoardColumn3Style = new GUIStyle();
		leaderBoardColumn3Style.fontSize = 16;
		leaderBoardColumn3Style.alignment = TextAnchor.MiddleLeft;
		leaderBoardColumn3Style.normal.textColor = Color.white;
		leaderBoardColumn3Style.fixedWidth = 160;
		
		backgroundStyle = new GUIStyle();
		// Apply uploads the single pixel set on the next line; without it the background would not
		// show the half-transparent colour.
		backgroundStyle.normal.background = new Texture2D( 1, 1 );
		backgroundStyle.normal.background.SetPixel( 0, 0, new Color( 1.0f, 1.0f, 1.0f, 0.5f ) );
		backgroundStyle.normal.background.Apply();

		// Audio
		musicVolume = marbleMuseSave.musicVolume;
		effectsVolume = marbleMuseSave.effectsVolume;

		// Controls
		tiltSpeed = marbleMuseSave.tiltSpeed;

		// Graphics
		currentQualityLevel = QualitySettings.GetQualityLevel();
		newQualityLevel = QualitySettings.GetQualityLevel();
	}
	
	/// <summary>
	/// GUI and GUILayout calls are only valid during OnGUI, so this must be called from there.
	/// Buttons return true on the pass where they are clicked, so a mode change shows on the next
	/// pass.
	/// </summary>
	public void UpdateGUI()
	{
		GUI.skin = guiSkin;
		
		int boxWidth;
		int boxHeight;

		switch (mode)
		{
		case DialogueWindows.MODE_QUIT:
			boxWidth = 270;
			boxHeight = 150;
			
			// The full-screen dimming box is drawn first so the dialog box and its controls paint
			// over it.
			GUI.Box(new Rect(0,0, Screen.width, Screen.height), string.Empty, backgroundStyle);
			
			// Centres the box with integer division; for example, 270 wide on a 1920-wide screen
			// gives x = 960 - 135 = 825.
			GUI.Box(new Rect((Screen.width/2) - (boxWidth/2), (Screen.height/2) - (boxHeight/2), boxWidth, boxHeight), string.Empty);
			
			// The layout area is inset 10 pixels on each side of the box: for a width of 270 it is
			// 250 wide at x = 960 - 125 = 835 on that same screen.
			GUILayout.BeginArea(new Rect((Screen.width/2) - ((boxWidth - 20)/2), (Screen.height/2) - ((boxHeight - 20)/2), boxWidth - 20, boxHeight - 20));
			
			GUILayout.BeginVertical();
			
			GUILayout.Label("Do you want to quit?", labelStyle);

			if (GUILayout.Button("Yes"))
			{
				// Application.Quit has no effect inside the editor.
				Application.Quit();
			}
			
			if (GUILayout.Button("No"))
			{
				mode = DialogueWindows.MODE_NONE;
				dialogueClosed(this, null);
			}
			
			GUILayout.EndVertical();
			
			GUILayout.EndArea();
			
			break;
		case DialogueWindows.MODE_CLEAR:
			boxWidth = 270;
			boxHeight = 150;
			
			GUI.Box(new Rect(0,0, Screen.width, Screen.height), string.Empty, backgroundStyle);
			
			GUI.Box(new Rect((Screen.width/2) - (boxWidth/2), (Screen.height/2) - (boxHeight/2), boxWidth, boxHeight), string.Empty);
			
			GUILayout.BeginArea(new Rect((Screen.width/2) - ((boxWidth - 20)/2), (Screen.height/2) - ((boxHeight - 20)/2), boxWidth - 20, boxHeight - 20));
			
			GUILayout.BeginVertical();
			
			GUILayout.Label("Clear all progress?", labelStyle);

			if (GUILayout.Button("Yes"))
			{
				marbleMuseSave.ClearProgress();
				
				progressCleared(this, null);
				
				// The dialog stays open as the cleared notice instead of closing, so
				// dialogueClosed is only raised once OK is pressed there.
				mode = DialogueWindows.MODE_CLEARED;
			}
			
			if (GUILayout.Button("No"))
			{
				mode = DialogueWindows.MODE_NONE;
				dialogueClosed(this, null);
			}
			
			GUILayout.EndVertical();
			
			GUILayout.EndArea();
			
			break;
		case DialogueWindows.MODE_CLEARED:
			boxWidth = 270;
			boxHeight = 100;
			
			GUI.Box(new Rect(0,0, Screen.width, Screen.height), string.Empty, backgroundStyle);
			
			GUI.Box(new Rect((Screen.width/2) - (boxWidth/2), (Screen.height/2) - (boxHeight/2), boxWidth, boxHeight), string.Empty);
			
			GUILayout.BeginArea(new Rect((Screen.width/2) - ((boxWidth - 20)/2), (Screen.height/2) - ((boxHeight - 20)/2), boxWidth - 20, boxHeight - 20));
			
			GUILayout.BeginVertical();
			
			GUILayout.Label("Progress Cleared!", labelStyle);
			
			if (GUILayout.Button("OK"))
			{
				mode = DialogueWindows.MODE_NONE;
				dialogueClosed(this, null);
			}
			
			GUILayout.EndVertical();
			
			GUILayout.EndArea();
			
			break;
		case DialogueWindows.MODE_AUDIO:
			boxWidth = 270;
			boxHeight = 220;
			
			GUI.Box(new Rect(0,0, Screen.width, Screen.height), string.Empty, backgroundStyle);
			
			GUI.Box(new Rect((Screen.width/2) - (boxWidth/2), (Screen.height/2) - (boxHeight/2), boxWidth, boxHeight), string.Empty);
			
			GUILayout.BeginArea(new Rect((Screen.width/2) - ((boxWidth - 20)/2), (Screen.height/2) - ((boxHeight - 20)/2), boxWidth - 20, boxHeight - 20));
			
			GUILayout.BeginVertical();
			
			GUILayout.Label("Audio", labelStyle);
			// The 0–1 volume is shown as a percentage with one decimal; for example, 0.755 reads
			// "75.5%".
			GUILayout.Label("Music Volume (" + (musicVolume * 100).ToString("F1") + "%)", subLabelStyle);
			// The slider returns the new value on every pass, and it is pushed to the music source
			// at once so the change can be heard.
			musicVolume = GUILayout.HorizontalSlider(musicVolume, 0.0f, 1.0f);
			// Set volume immediately.
			musicAudioSource.volume = musicVolume;

			GUILayout.Space(12);
			
			GUILayout.Label("Effects Volume (" + (effectsVolume * 100).ToString("F1") + "%)", subLabelStyle);
			effectsVolume = GUILayout.HorizontalSlider(effectsVolume, 0.0f, 1.0f);

			GUILayout.Space(12);
				
			GUILayout.BeginHorizontal();
			
			if (GUILayout.Button("Save"))
			{
				marbleMuseSave.musicVolume = musicVolume;
				marbleMuseSave.effectsVolume = effectsVolume;

				// Persists the preferences after the working values are copied in; Cancel never
				// calls this.
				marbleMuseSave.SavePreferences();
				
				mode = DialogueWindows.MODE_NONE;
				dialogueClosed(this, null);
			}
			
			if (GUILayout.Button("Cancel"))
			{
				// Cancel re-reads the stored values and restores the music source, undoing any
				// preview heard while dragging.
				musicVolume = marbleMuseSave.musicVolume;
				// Set volume immediately.
				musicAudioSource.volume = musicVolume;

				effectsVolume = marbleMuseSave.effectsVolume;
				
				mode = DialogueWindows.MODE_NONE;
				dialogueClosed(this, null);
			}

			if (GUILayout.Button("Reset"))
			{
				// Reset reads the defaults from the save object and puts its values back, so Save or
				// Cancel decides what is kept.
				float savedVolume = marbleMuseSave.musicVolume;
				marbleMuseSave.resetMusicVolume();
				musicVolume = marbleMuseSave.musicVolume;
				marbleMuseSave.musicVolume = savedVolume;
				// Set volume immediately.
				musicAudioSource.volume = musicVolume;

				savedVolume = marbleMuseSave.effectsVolume;
				// Same swap as for music: the default is read and the stored effects volume is put
				// back, while the dialog stays open.
				marbleMuseSave.resetEffectsVolume();
				effectsVolume = marbleMuseSave.effectsVolume; 
				marbleMuseSave.effectsVolume = savedVolume;
			}

			GUILayout.EndHorizontal();
			
			GUILayout.EndVertical();
			
			GUILayout.EndArea();
			
			break;

		case DialogueWindows.MODE_GRAPHICS:
			boxWidth = 270;
			boxHeight = 360;
			
			GUI.Box(new Rect(0,0, Screen.width, Screen.height), string.Empty, backgroundStyle);
			
			GUI.Box(new Rect((Screen.width/2) - (boxWidth/2), (Screen.height/2) - (boxHeight/2), boxWidth, boxHeight), string.Empty);
			
			GUILayout.BeginArea(new Rect((Screen.width/2) - ((boxWidth - 20)/2), (Screen.height/2) - ((boxHeight - 20)/2), boxWidth - 20, boxHeight - 20));
			
			GUILayout.BeginVertical();
			
			GUILayout.Label("Graphics", labelStyle);

			// A selection grid with one column lists the levels vertically and returns the index
			// of the chosen one.
			newQualityLevel = GUILayout.SelectionGrid(newQualityLevel, qualityLevels, 1);
			// The level is only set when it differs from the active one, so an unchanged selection
			// does not reapply quality every frame.
			if (newQualityLevel != QualitySettings.GetQualityLevel())
			{
				QualitySettings.SetQualityLevel(newQualityLevel);
			}
			
			GUILayout.Space(12);
				
			GUILayout.BeginHorizontal();
			
			if (GUILayout.Button("Save"))
			{					
				// Save keeps the level already applied and makes it the new revert point; nothing
				// is written to the save object here.
				currentQualityLevel = newQualityLevel;
				
				mode = DialogueWindows.MODE_NONE;
				dialogueClosed(this, null);
			}
			
			if (GUILayout.Button("Cancel"))
			{
				// Cancel reverts both the selection and the active quality level only if the
				// selection moved.
				if (newQualityLevel != currentQualityLevel)
				{
					newQualityLevel = currentQualityLevel;
					QualitySettings.SetQualityLevel(currentQualityLevel);
				}
				
				mode = DialogueWindows.MODE_NONE;
				dialogueClosed(this, null);
			}
			
			GUILayout.EndHorizontal();
			
			GUILayout.EndVertical();
			
			GUILayout.EndArea();
			
			break;

		case DialogueWindows.MODE_CONTROLS:
			boxWidth = 400;
			boxHeight = 350;
			
			GUI.Box(new Rect(0,0, Screen.width, Screen.height), string.Empty, backgroundStyle);
			
			GUI.Box(new Rect((Screen.width/2) - (boxWidth/2), (Screen.height/2) - (boxHeight/2), boxWidth, boxHeight), string.Empty);
			
			GUILayout.BeginArea(new Rect((Screen.width/2) - ((boxWidth - 20)/2), (Screen.height/2) - ((boxHeight - 20)/2), boxWidth - 20, boxHeight - 20));
			
			GUILayout.BeginVertical();
			
			GUILayout.Label("Controls", labelStyle);
			
			// The tilt slider runs from -4 to 4, and the label scales it by 100; for example, 1.5
			// reads "150.0%", and negative values are allowed.
			GUILayout.Label("Tilt Speed (" + (tiltSpeed * 100).ToString("F1") + "%)", subLabelStyle);
			tiltSpeed = GUILayout.HorizontalSlider(tiltSpeed, -4.0f, 4.0f);

			GUILayout.Space(12);
			GUILayout.Label("Default Controls:", subLabelStyle);
			
			GUILayout.BeginHorizontal();
			
			GUILayout.BeginVertical();
			foreach (KeyValuePair<string, string> entry in inputMapping)
			{
				GUILayout.Label(entry.Key + ":", subSubLabelStyle);
			}
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical();
			// Both loops walk the same unchanged dictionary, so the nth label here lines up with
			// the nth key in the left column.
			foreach (KeyValuePair<string, string> entry in inputMapping)
			{
				GUILayout.Label(entry.Value, subSubLabelStyle);
			}
			GUILayout.EndVertical();
			
			GUILayout.EndHorizontal();
			
			GUILayout.Space(12);
				
			GUILayout.BeginHorizontal();
			
			if (GUILayout.Button("Save"))
			{
				marbleMuseSave.tiltSpeed = tiltSpeed;

				marbleMuseSave.SavePreferences();
				
				mode = DialogueWindows.MODE_NONE;
				dialogueClosed(this, null);
			}
			
			if (GUILayout.Button("Cancel"))
			{
				tiltSpeed = marbleMuseSave.tiltSpeed;
				
				mode = DialogueWindows.MODE_NONE;
				dialogueClosed(this, null);
			}

			if (GUILayout.Button("Reset"))
			{
				// Reset fetches the default through the save object, then restores the stored tilt
				// speed so only Save makes it permanent.
				float savedTiltSpeed = marbleMuseSave.tiltSpeed;
				marbleMuseSave.resetTiltSpeed();
				tiltSpeed = marbleMuseSave.tiltSpeed;
				marbleMuseSave.tiltSpeed = savedTiltSpeed;
			}

			GUILayout.EndHorizontal();
			
			GUILayout.EndVertical();
			
			GUILayout.EndArea();
			
			break;

		case DialogueWindows.MODE_LEADERBOARD:
			boxWidth = 460;
			boxHeight = 460;
			
			GUI.Box(new Rect(0,0, Screen.width, Screen.height), string.Empty, backgroundStyle);
			
			GUI.Box(new Rect((Screen.width/2) - (boxWidth/2), (Screen.height/2) - (boxHeight/2), boxWidth, boxHeight), string.Empty);
			
			GUILayout.BeginArea(new Rect((Screen.width/2) - ((boxWidth - 20)/2), (Screen.height/2) - ((boxHeight - 20)/2), boxWidth - 20, boxHeight - 20));
			
			GUILayout.BeginVertical();
			
			GUILayout.Label("Top 10 Leaderboard", labelStyle);

			GUILayout.BeginHorizontal();
			// The two toggles act as radio buttons. Clicking the active one makes it return false,
			// so neither branch runs and the mode stays as it was.
			if (GUILayout.Toggle(leaderboardMode == DialogueWindows.LEADERBOARDMODE_GLOBAL, "Global"))
			{
				leaderboardMode = DialogueWindows.LEADERBOARDMODE_GLOBAL;
			}
			if (GUILayout.Toggle(leaderboardMode == DialogueWindows.LEADERBOARDMODE_FRIENDS, "Friends"))
			{
				leaderboardMode = DialogueWindows.LEADERBOARDMODE_FRIENDS;
			}
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label("Rank", leaderBoardColumn1Style);
			GUILayout.Label("Username", leaderBoardColumn2Style);
			GUILayout.Label("Time", leaderBoardColumn3Style);
			GUILayout.EndHorizontal();

			// A Unity object tests false when it is null or destroyed; without a controller only
			// the header and the Done button are drawn.
			if (steamController)
			{

				Score[] scores = (leaderboardMode == DialogueWindows.LEADERBOARDMODE_GLOBAL ? steamController.scores : steamController.friendsScores);

				// Ten rows are always drawn, indexing scores 0 to 9, so the chosen array must hold
				// at least ten entries; a null entry shows only its rank.
				for (int i = 0; i < 10; i++)
				{
					GUILayout.BeginHorizontal();
					
					GUILayout.Label((i + 1).ToString(), leaderBoardColumn1Style);
					if (scores[i] != null)
					{
						GUILayout.Label(scores[i].username, leaderBoardColumn2Style);
						// A time of zero or less leaves the time column blank. "n3" gives three
						// decimals with group separators, so 12.3456 shows as "12.346 s".
						if (scores[i].time > 0)
						{
							GUILayout.Label(scores[i].time.ToString("n3") + " s", leaderBoardColumn3Style);
						}
					}

					GUILayout.EndHorizontal();
					
				}
			}


			GUILayout.Space(12);
				
			GUILayout.BeginHorizontal();
			
			if (GUILayout.Button("Done"))
			{
				mode = DialogueWindows.MODE_NONE;
				dialogueClosed(this, null);
			}
			
			GUILayout.EndHorizontal();
			
			GUILayout.EndVertical();
			
			GUILayout.EndArea();
			
			break;

		}
	}
	
}
