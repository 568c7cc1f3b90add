// Stand-in for the Steam client's leaderboards: the local user (USER), the friends list (one name
// a line in steam_friends.txt), and boards of integer scores kept ascending, one entry per user
// keeping the better (lower) score, stored in steam_leaderboards.txt in the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class SteamLeaderboards {
	public static string userName = Environment.GetEnvironmentVariable("USER") ?? Environment.UserName;

	static string DataFile(string name) { return Path.Combine(Application.persistentDataPath, name); }

	static List<string[]> Entries() {
		string file = DataFile("steam_leaderboards.txt");
		return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToList() : new List<string[]>();
	}

	static IEnumerable<string[]> Board(string board) {
		return Entries().Where(e => e[0] == board).OrderBy(e => int.Parse(e[2]));
	}

	static List<string> Friends() {
		string file = DataFile("steam_friends.txt");
		return File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
	}

	/// <summary>The board keeps the user's better score.</summary>
	public static void UploadScore(string board, int score) {
		List<string[]> entries = Entries();
		string[] mine = entries.FirstOrDefault(e => e[0] == board && e[1] == userName);
		if (mine != null && int.Parse(mine[2]) <= score)
			return;
		entries.Remove(mine);
		entries.Add(new[] { board, userName, score.ToString() });
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllLines(DataFile("steam_leaderboards.txt"), entries.Select(e => string.Join("\t", e)));
	}

	/// <summary>1 for the best score; 0 when the user has no entry.</summary>
	public static int GetRank(string board) {
		return Board(board).ToList().FindIndex(e => e[1] == userName) + 1;
	}

	/// <summary>The best entries as name and score, among the user and the friends only if friendsOnly.</summary>
	public static List<KeyValuePair<string, int>> DownloadTop(string board, int count, bool friendsOnly) {
		List<string> friends = Friends();
		return Board(board).Where(e => !friendsOnly || e[1] == userName || friends.Contains(e[1]))
			.Take(count).Select(e => new KeyValuePair<string, int>(e[1], int.Parse(e[2]))).ToList();
	}
}
