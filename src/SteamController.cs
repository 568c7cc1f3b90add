using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's Steam leaderboards, one of best times and one of challenge times, named after the
/// scene. Scores are whole milliseconds; a lower time ranks higher. A rank of 0 means no entry.
/// </summary>
public class SteamController : MonoBehaviour {
	/// <summary>
	/// Ten slots each, as the leaderboard dialog reads; null where the board has fewer entries.
	/// </summary>
	public Score[] scores = new Score[10];
	public Score[] friendsScores = new Score[10];
	public int rank;
	public int challengeRank;

	private string board;
	private string challengeBoard;

	void Start() {
		board = Application.loadedLevelName;
		challengeBoard = Application.loadedLevelName + "Challenge";
		rank = SteamLeaderboards.GetRank(board);
		challengeRank = SteamLeaderboards.GetRank(challengeBoard);
	}

	/// <summary>
	/// The board keeps the better of this and the user's earlier time.
	/// </summary>
	public void UploadTime(float time) {
		SteamLeaderboards.UploadScore(board, (int)(time * 1000));
		rank = SteamLeaderboards.GetRank(board);
	}

	public void UploadChallengeTime(float time) {
		SteamLeaderboards.UploadScore(challengeBoard, (int)(time * 1000));
		challengeRank = SteamLeaderboards.GetRank(challengeBoard);
	}

	public void DownloadTopTen() {
		Download(board);
	}

	public void DownloadChallengeTopTen() {
		Download(challengeBoard);
	}

	private void Download(string boardName) {
		Fill(scores, SteamLeaderboards.DownloadTop(boardName, 10, false));
		Fill(friendsScores, SteamLeaderboards.DownloadTop(boardName, 10, true));
	}

	private void Fill(Score[] slots, List<KeyValuePair<string, int>> entries) {
		for (int i = 0; i < slots.Length; i++) {
			slots[i] = null;
			if (i < entries.Count) {
				slots[i] = new Score();
				slots[i].username = entries[i].Key;
				slots[i].time = entries[i].Value / 1000f;
			}
		}
	}
}

public class Score {
	public string username;
	/// <summary>
	/// Seconds.
	/// </summary>
	public float time;
}
