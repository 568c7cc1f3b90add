using UnityEngine;

/// <summary>
/// Holds a single shared menu mode string, reached through a lazily created instance.
/// </summary>
public class MenuObject {

	public const string MODE_INTRO = "Intro";
    public const string MODE_MOVING = "Moving";
    public const string MODE_MAIN = "MainMenu";
    public const string MODE_SETTINGS = "SettingsMenu";
    public const string MODE_LEVEL = "LevelMenu";
    public const string MODE_LEVEL2 = "LevelMenu2";
    public const string MODE_LEVEL3 = "LevelMenu3";
    public const string MODE_DIALOGUE = "Dialogue";

	/// <summary>
	/// Expected to hold one of the MODE_ constants, but nothing here checks assigned values.
	/// </summary>
	public string mode = MODE_INTRO;
	private static MenuObject instance;

	public MenuObject() { }

	/// <summary>
	/// Builds the instance on first call and returns that same object afterwards.
	/// </summary>
	public static MenuObject GetInstance() {
        if (instance == null) {
            instance = new MenuObject();
        }
        return instance;
    }
}
