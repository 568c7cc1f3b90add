using UnityEngine;
using System.Collections.Generic;

using Helpers;
using Save;

/// <summary>
/// The level's game loop, on the marble. gameState goes from "start" to "playing", to and from
/// "paused", and ends in "won" or "lost". The mouse turns the camera rig's roll and pitch pivots
/// and gravity with them, so the board seems to tilt under the marble.
/// </summary>
public class PlayerController : MonoBehaviour {
	/// <summary>
	/// Static, so the chosen mode carries over to Play again and the next level. Start falls back
	/// to "normal" when this level has not unlocked it.
	/// </summary>
	public static string gameMode = "normal";

	private const float MAX_TILT = 20f;
	private const float KILL_DEPTH = 30f;
	private const float MIN_ZOOM = 0.5f;
	private const float MAX_ZOOM = 2f;
	private const float CHALLENGE_GRAVITY_MULTIPLIER = 1.5f;

	public GameObject view;
	public GameObject zRotation;
	public GameObject xRotation;

	public string gameState;
	public float endTime;
	public bool newRecord;
	public bool secretFound;
	/// <summary>
	/// One message for each thing this win made newly available; the won screen shows them in turn.
	/// </summary>
	public List<string> unlocks = new List<string>();

	private Level level;
	private MarbleMuseSave marbleMuseSave;
	private AudioController audioController;
	private SteamController steamController;
	private Kongregate kongregate;
	private float startTime;
	private float startHeight;
	private float zoomLevel = 1f;
	private float roll;
	private float pitch;
	private float gravity;
	private string starTag;
	private int starsLeft;

	void Start() {
		level = Level.GetLevel(Application.loadedLevelName);
		marbleMuseSave = MarbleMuseSave.Instance;
		audioController = GetComponent<AudioController>();
		steamController = GetComponent<SteamController>();
		// Kept from the intro by DontDestroyOnLoad; absent when a level is loaded straight away.
		GameObject kongregateObject = GameObject.Find("Kongregate");
		if (kongregateObject != null) {
			kongregate = kongregateObject.GetComponent<Kongregate>();
		}

		// An empty selection is the starting marble, marble_01.
		Material material = Resources.Load("Marbles/marble_01") as Material;
		foreach (Level l in Level.GetLevels()) {
			if (l.marbleMaterialName == marbleMuseSave.selectedMarbleMaterialName) {
				material = l.marbleMaterial;
			}
		}
		GetComponent<Renderer>().material = material;

		if ((gameMode == "challenge" && !level.goldAchieved(marbleMuseSave)) || (gameMode == "secrets" && !level.secretsModeUnlocked(marbleMuseSave))) {
			gameMode = "normal";
		}

		gameState = "start";
		startHeight = transform.position.y;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		CursorHelper.UnlockCursor();
	}

	/// <summary>
	/// Golden stars are out in normal and challenge mode, red stars only in secrets mode.
	/// Challenge mode gives a faster marble through stronger gravity.
	/// </summary>
	public void StartGame() {
		starTag = gameMode == "secrets" ? "RedStar" : "Star";
		foreach (GameObject star in GameObject.FindGameObjectsWithTag("Star")) {
			SetShown(star, starTag == "Star");
		}
		foreach (GameObject star in GameObject.FindGameObjectsWithTag("RedStar")) {
			SetShown(star, starTag == "RedStar");
		}
		starsLeft = GameObject.FindGameObjectsWithTag(starTag).Length;
		gravity = gameMode == "challenge" ? 9.81f * CHALLENGE_GRAVITY_MULTIPLIER : 9.81f;
		Tilt();

		gameState = "playing";
		startTime = Time.time;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		audioController.Reset();
		audioController.PlayLevelStart(level.type);
		CursorHelper.LockCursor();
	}

	public void ResumeGame() {
		gameState = "playing";
		Time.timeScale = 1f;
		audioController.Resume();
		CursorHelper.LockCursor();
	}

	public float GetZoomLevel() {
		return zoomLevel;
	}

	void Update() {
		view.transform.position = transform.position;

		if (gameState == "start" && Input.GetButtonDown("Menu Accept")) {
			StartGame();
		} else if (gameState == "playing") {
			if (Input.GetButtonDown("Pause")) {
				PauseGame();
				return;
			}
			Tilt();
			if (Input.GetButtonDown("Rotate")) {
				view.transform.Rotate(new Vector3(0f, 90f, 0f));
			}
			// Scrolling up zooms in; 1 is the camera's starting distance.
			zoomLevel = Mathf.Clamp(zoomLevel - Input.GetAxis("Mouse ScrollWheel"), MIN_ZOOM, MAX_ZOOM);
			if (transform.position.y < startHeight - KILL_DEPTH) {
				Lose();
			}
		} else if (gameState == "paused" && Input.GetButtonDown("Pause")) {
			ResumeGame();
		}
	}

	/// <summary>
	/// Moving the mouse right rolls the board right and moving it up pitches it forward, scaled by
	/// the saved tilt speed and bounded by MAX_TILT degrees. Gravity points down the rig's tilted up axis.
	/// </summary>
	private void Tilt() {
		roll = Mathf.Clamp(roll + Input.GetAxis("Mouse X") * marbleMuseSave.tiltSpeed, -MAX_TILT, MAX_TILT);
		pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * marbleMuseSave.tiltSpeed, -MAX_TILT, MAX_TILT);
		zRotation.transform.localEulerAngles = new Vector3(0f, 0f, roll);
		xRotation.transform.localEulerAngles = new Vector3(pitch, 0f, 0f);
		Physics.gravity = xRotation.transform.up * -gravity;
	}

	private void PauseGame() {
		gameState = "paused";
		Time.timeScale = 0f;
		audioController.Pause();
		CursorHelper.UnlockCursor();
	}

	void OnTriggerEnter(Collider other) {
		if (gameState != "playing") {
			return;
		}
		if (other.tag == starTag) {
			SetShown(other.gameObject, false);
			starsLeft--;
			if (starsLeft == 0) {
				audioController.PlayPickupLastStar();
				Win();
			} else {
				audioController.PlayPickupStar();
			}
		} else if (other.tag == "SecretMarble") {
			SetShown(other.gameObject, false);
			secretFound = true;
			audioController.PlaySecretFound();
		}
	}

	private void SetShown(GameObject item, bool shown) {
		item.GetComponent<Renderer>().enabled = shown;
		item.GetComponent<Collider>().enabled = shown;
	}

	private void Lose() {
		gameState = "lost";
		audioController.PlayLevelLost();
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		CursorHelper.UnlockCursor();
	}

	/// <summary>
	/// Records the run in the save, submits a new record to Kongregate and Steam, and lists what
	/// the win unlocked. Only normal mode raises the level progress.
	/// </summary>
	private void Win() {
		endTime = Time.time - startTime;
		gameState = "won";
		audioController.PlayLevelWon();
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		CursorHelper.UnlockCursor();

		int oldLevel = marbleMuseSave.level;
		bool goldBefore = level.goldAchieved(marbleMuseSave);
		bool secretBefore = level.secretMarbleFound(marbleMuseSave);
		if (gameMode == "normal") {
			newRecord = level.isNewScore(marbleMuseSave, endTime);
			if (newRecord) {
				marbleMuseSave.setBestTime(level.sceneName, endTime);
				if (kongregate != null) {
					kongregate.SubmitBestTime(level.sceneName, endTime);
				}
				steamController.UploadTime(endTime);
			}
			if (marbleMuseSave.level < level.num) {
				marbleMuseSave.level = level.num;
			}
			if (secretFound) {
				marbleMuseSave.setSecretFound(level.sceneName, true);
			}
		} else if (gameMode == "challenge") {
			newRecord = level.isNewChallengeScore(marbleMuseSave, endTime);
			if (newRecord) {
				marbleMuseSave.setBestChallengeTime(level.sceneName, endTime);
				if (kongregate != null) {
					kongregate.SubmitBestChallengeTime(level.sceneName, endTime);
				}
				steamController.UploadChallengeTime(endTime);
			}
		} else if (gameMode == "secrets") {
			marbleMuseSave.setRedStarsFound(level.sceneName, true);
		}
		marbleMuseSave.SaveProgress();

		int levelCount = Level.GetLevels().Count;
		if (!goldBefore && level.goldAchieved(marbleMuseSave)) {
			unlocks.Add("Challenge mode for " + level.name);
		}
		if (!level.secretsModeUnlocked(oldLevel) && level.secretsModeUnlocked(marbleMuseSave.level)) {
			unlocks.Add("Red Stars mode for these levels");
		}
		if (!secretBefore && level.secretMarbleFound(marbleMuseSave)) {
			unlocks.Add("A new marble to pick in the level menu");
		}
		if (oldLevel < 8 && marbleMuseSave.level >= 8) {
			unlocks.Add("The prototype levels");
		}
		if (oldLevel < 16 && marbleMuseSave.level >= 16) {
			unlocks.Add("The product levels");
		}
		if (oldLevel < levelCount && marbleMuseSave.level >= levelCount) {
			unlocks.Add("The credits");
		}
	}
}
