using UnityEngine;
using System.Collections.Generic;

namespace Save {
	/// <summary>
	/// The game's save, kept in PlayerPrefs. Preferences (volumes, tilt speed) and progress (level is
	/// the highest level number finished in normal mode; best times, secret marbles and red stars per
	/// scene name; the selected marble, empty for the starting one) are written separately.
	/// </summary>
	public class MarbleMuseSave {
		private const float DEFAULT_MUSIC_VOLUME = 0.5f;
		private const float DEFAULT_EFFECTS_VOLUME = 0.8f;
		private const float DEFAULT_TILT_SPEED = 1f;

		private static MarbleMuseSave instance;

		public float musicVolume;
		public float effectsVolume;
		public float tiltSpeed;
		public int level;
		public string selectedMarbleMaterialName = string.Empty;

		private Dictionary<string, float> bestTimes = new Dictionary<string, float>();
		private Dictionary<string, float> bestChallengeTimes = new Dictionary<string, float>();
		private Dictionary<string, bool> secretsFound = new Dictionary<string, bool>();
		private Dictionary<string, bool> redStarsFound = new Dictionary<string, bool>();

		/// <summary>
		/// The first call loads the save, and later calls return the same copy.
		/// </summary>
		public static MarbleMuseSave Instance {
			get {
				if (instance == null) {
					instance = new MarbleMuseSave();
					instance.Load();
				}
				return instance;
			}
		}

		private void Load() {
			musicVolume = PlayerPrefs.GetFloat("musicVolume", DEFAULT_MUSIC_VOLUME);
			effectsVolume = PlayerPrefs.GetFloat("effectsVolume", DEFAULT_EFFECTS_VOLUME);
			tiltSpeed = PlayerPrefs.GetFloat("tiltSpeed", DEFAULT_TILT_SPEED);
			level = PlayerPrefs.GetInt("level", 0);
			selectedMarbleMaterialName = PlayerPrefs.GetString("selectedMarbleMaterialName", string.Empty);
			foreach (Level l in Level.GetLevels()) {
				bestTimes[l.sceneName] = PlayerPrefs.GetFloat(l.sceneName + "BestTime", 0f);
				bestChallengeTimes[l.sceneName] = PlayerPrefs.GetFloat(l.sceneName + "BestChallengeTime", -1f);
				secretsFound[l.sceneName] = PlayerPrefs.GetInt(l.sceneName + "SecretFound", 0) == 1;
				redStarsFound[l.sceneName] = PlayerPrefs.GetInt(l.sceneName + "RedStarsFound", 0) == 1;
			}
		}

		public void SavePreferences() {
			PlayerPrefs.SetFloat("musicVolume", musicVolume);
			PlayerPrefs.SetFloat("effectsVolume", effectsVolume);
			PlayerPrefs.SetFloat("tiltSpeed", tiltSpeed);
			PlayerPrefs.Save();
		}

		public void SaveProgress() {
			PlayerPrefs.SetInt("level", level);
			PlayerPrefs.SetString("selectedMarbleMaterialName", selectedMarbleMaterialName);
			foreach (Level l in Level.GetLevels()) {
				PlayerPrefs.SetFloat(l.sceneName + "BestTime", getBestTime(l.sceneName));
				PlayerPrefs.SetFloat(l.sceneName + "BestChallengeTime", getBestChallengeTime(l.sceneName));
				PlayerPrefs.SetInt(l.sceneName + "SecretFound", getSecretFound(l.sceneName) ? 1 : 0);
				PlayerPrefs.SetInt(l.sceneName + "RedStarsFound", getRedStarsFound(l.sceneName) ? 1 : 0);
			}
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Empties the progress and writes it; the preferences stay.
		/// </summary>
		public void ClearProgress() {
			level = 0;
			selectedMarbleMaterialName = string.Empty;
			bestTimes.Clear();
			bestChallengeTimes.Clear();
			secretsFound.Clear();
			redStarsFound.Clear();
			SaveProgress();
		}

		// The resets put a default back without writing it; the caller's Save or Cancel decides.
		public void resetMusicVolume() {
			musicVolume = DEFAULT_MUSIC_VOLUME;
		}

		public void resetEffectsVolume() {
			effectsVolume = DEFAULT_EFFECTS_VOLUME;
		}

		public void resetTiltSpeed() {
			tiltSpeed = DEFAULT_TILT_SPEED;
		}

		/// <summary>
		/// 0 means the level was never finished.
		/// </summary>
		public float getBestTime(string sceneName) {
			float time;
			return bestTimes.TryGetValue(sceneName, out time) ? time : 0f;
		}

		public void setBestTime(string sceneName, float time) {
			bestTimes[sceneName] = time;
		}

		/// <summary>
		/// -1 means no challenge time.
		/// </summary>
		public float getBestChallengeTime(string sceneName) {
			float time;
			return bestChallengeTimes.TryGetValue(sceneName, out time) ? time : -1f;
		}

		public void setBestChallengeTime(string sceneName, float time) {
			bestChallengeTimes[sceneName] = time;
		}

		public bool getSecretFound(string sceneName) {
			bool found;
			return secretsFound.TryGetValue(sceneName, out found) && found;
		}

		public void setSecretFound(string sceneName, bool found) {
			secretsFound[sceneName] = found;
		}

		public bool getRedStarsFound(string sceneName) {
			bool found;
			return redStarsFound.TryGetValue(sceneName, out found) && found;
		}

		public void setRedStarsFound(string sceneName, bool found) {
			redStarsFound[sceneName] = found;
		}
	}
}
