/*
 * Polls keys every frame for debug shortcuts: F6 writes a screenshot, and while left Shift and
 * left Ctrl are held, letter keys rewrite progress in the shared save and store it at once.
 */
using UnityEngine;
using Save;
using System.Collections.Generic;
using System.IO;
 
public class KeyboardController : MonoBehaviour {
	private MarbleMuseSave marbleMuseSave;
	
	void Start() {
		marbleMuseSave = MarbleMuseSave.Instance;
	}
	
	void Update() {
		if(Input.GetKey(KeyCode.F6)) {
			int i = 0;
			// Searches upward from screenshot00000.png for the first unused name. GetKey is true
			// on every frame the key is held, so holding F6 writes one file per frame.
			while(true) {
				string fileName = Application.persistentDataPath + "/screenshot" + i.ToString("D5") + ".png";
				if(!File.Exists(fileName)) {
					Application.CaptureScreenshot(fileName);
					Debug.Log("Screenshot taken: " + fileName);
					break;
				}
				i++;
 			}
		}
		
		if(Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.LeftControl)) {
			if(Input.GetKey(KeyCode.J)) {
				marbleMuseSave.level = 8;
				marbleMuseSave.SaveProgress();
			}
			
			if(Input.GetKey(KeyCode.K)) {
				marbleMuseSave.level = 16;
				marbleMuseSave.SaveProgress();
			}
			
			if(Input.GetKey(KeyCode.L)) {
				// One past the level count (25 with 24 levels) meets every threshold in
				// Level.secretsModeUnlocked.
				marbleMuseSave.level = Level.GetLevels().Count + 1;
				marbleMuseSave.SaveProgress();
			}
			
			if(Input.GetKey(KeyCode.M)) {
				List<Level> levels = Level.GetLevels();
				foreach(Level level in levels) {
					marbleMuseSave.setSecretFound(level.sceneName, true);
				}
				marbleMuseSave.SaveProgress();
			}
			
			if(Input.GetKey(KeyCode.R)) {
				List<Level> levels = Level.GetLevels();
				foreach(Level level in levels) {
					marbleMuseSave.setRedStarsFound(level.sceneName, true);
				}
				marbleMuseSave.SaveProgress();
			}
			
			if(Input.GetKey(KeyCode.C)) {
				List<Level> levels = Level.GetLevels();
				foreach(Level level in levels) {
					// Any time above zero marks a level complete, and 1000 is above every bronze
					// time in the table, so it earns no medals.
					marbleMuseSave.setBestTime(level.sceneName, 1000f);
				}
				marbleMuseSave.SaveProgress();
			}
			
		}

	}
}
