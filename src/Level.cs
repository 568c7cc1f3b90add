/*
 * Defines a fixed table of 24 levels, built once and cached, and answers questions about single
 * levels and groups by reading the save: best times, challenge times, secret flags and red-star
 * flags. A best time above zero means a level is finished, and medals compare that time with the
 * level's thresholds. Groups are found by list position and neighbours by the 1-based num, so list
 * order and num must agree.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Save;
 
public class Level {
	public const string CONCEPT = "concept";
	public const string PROTOTYPE = "prototype";
	public const string PRODUCT = "product";
	
	public const int MAX_POSSIBLE_SCORE = 8;

	public string type;
	public string sceneName;
	public int num;
	public string name;
	public string marbleMaterialName;
	public Material marbleMaterial;
	public int platinumTime;
	public int goldTime;
	public int silverTime;
	public int bronzeTime;

	public Level(
		string type,
		string sceneName,
		int num,
		string name,
		string marbleMaterialName,
		int platinumTime,
		int goldTime,
		int silverTime,
		int bronzeTime)
	{
		this.type = type;
		this.sceneName = sceneName;
		this.num = num;
		this.name = name;
		this.marbleMaterialName = marbleMaterialName;
		this.platinumTime = platinumTime;
		this.goldTime = goldTime;
		this.silverTime = silverTime;
		this.bronzeTime = bronzeTime;
		// Resources.Load returns null when no asset matches and the cast keeps it null, so an
		// unknown material name leaves marbleMaterial null.
		this.marbleMaterial = Resources.Load("Marbles/" + marbleMaterialName) as Material;
	}
	
	private static List<Level> levels;
	
	public static List<Level> GetLevels() {
		// The table is filled on the first call and reused after that. The concept, prototype and
		// product groups must stay at positions 0-7, 8-15 and 16-23, with num one above each
		// position.
		if(levels == null) {
			// The four numbers after the material are the platinum, gold, silver and bronze times.
			// Every row keeps them rising in that order, so a gold time also passes silver and
			// bronze.
			List<Level> levels = new List<Level>();		
			
			/*
			 * Proof of Concept
			 */
			levels.Add(new Level(CONCEPT,		"cardboard_01",			1,		"Cardboard",		"marble_02",			7,      15,      25,      40));
			levels.Add(new Level(CONCEPT,		"cardboard_02",			2,		"More Cardboard",	"marble_03",			9,			18,			27,			50));
			levels.Add(new Level(CONCEPT,		"cardboard_03",			3,		"In The Tube",		"marble_04",			18,			35,			50,			80));
			levels.Add(new Level(CONCEPT,		"cardboard_04",			4,		"Log Rolling",		"marble_05",			18,			30,			45,			75));
			levels.Add(new Level(CONCEPT,		"cardboard_05",			5,		"Wall Ride",		"marble_06",			18,			35,			50,			80));
			levels.Add(new Level(CONCEPT,		"cardboard_08",			6,		"Tubes & Ladders",	"marble_09",			27,			44,			55,			100));
			levels.Add(new Level(CONCEPT,		"cardboard_07",			7,		"Leap of Faith",	"marble_08",			30,			50,			70,			120));
			levels.Add(new Level(CONCEPT,		"cardboard_06",			8,		"Cork Screw",		"marble_07",			30,			50,			70,			120));

			/*
			 * Prototype
			 */
			levels.Add(new Level(PROTOTYPE,		"wooden_02",			9,		"Wooden Maze",		"marble_11",			37,			80,			110,		170));
			levels.Add(new Level(PROTOTYPE,		"wooden_01",			10,		"Mini Maze",		"marble_21",			32,			47,			60,			110));
			levels.Add(new Level(PROTOTYPE,		"wooden_03",			11,		"Sliders",			"marble_20",			35,			50,			70,			120));
			levels.Add(new Level(PROTOTYPE,		"wooden_04",			12,		"Tower",			"marble_12",			42,			60,			80,			130));
			levels.Add(new Level(PROTOTYPE,		"wooden_05",			13,		"Rails",			"marble_17",			37,			63,			85,			140));
			levels.Add(new Level(PROTOTYPE,		"wooden_06",			14,		"Castle",			"marble_14",			90,			130,		180,		250));
			levels.Add(new Level(PROTOTYPE,		"wooden_07",			15,		"The Cube",			"marble_22",			42,			60,			80,			130));
			levels.Add(new Level(PROTOTYPE,		"wooden_08",			16,		"Around the Wheel",	"marble_10",			50,			67,			90,			140));
			
			/*
			 * Product
			 */
			levels.Add(new Level(PRODUCT,		"electronic_01",		17,		"Electronics",		"marble_24",			49,			85,			115,		175));
			levels.Add(new Level(PRODUCT,		"electronic_02",		18,		"Waterfall",		"marble_19",			10,			16,			25,			40));
			levels.Add(new Level(PRODUCT,		"electronic_03",		19,		"Electronic Maze",	"marble_16",			45,			60,			80,			130));
			levels.Add(new Level(PRODUCT,		"electronic_04",		20,		"Disc Changer",		"marble_13",			49,			85,			115,		175));
			levels.Add(new Level(PRODUCT,		"electronic_05",		21,		"Cannons",			"marble_18",			27,			33,			50,			80));
			levels.Add(new Level(PRODUCT,		"electronic_06",		22,		"More Log Rolling",	"marble_15",			37,			55,			75,			130));
			levels.Add(new Level(PRODUCT,		"electronic_07",		23,		"Tails",			"marble_23",			33,			43,			55,			75));
			levels.Add(new Level(PRODUCT,		"electronic_08",		24,		"Pinball Machine",	"marble_25",			120,		132,		160,		240));
			
			Level.levels = levels;
		}
		return levels;
	}
	
	/// <summary>
	/// Searches the list in order by scene name and returns null when no level matches.
	/// </summary>
	public static Level GetLevel(string sceneName) {
		List<Level> levels = GetLevels();
		foreach(Level level in levels) {
			if(level.sceneName == sceneName)
				return level;
		}
		return null;
	}
	
	public static Boolean ProofOfConceptComplete(MarbleMuseSave marbleMuseSave) {
		List<Level> levels = GetLevels();
		// The first eight entries are the concept group.
		for(int i = 0; i < 8; i++) {
			Level level = levels[i];
			if(!level.levelComplete(marbleMuseSave))
				return false;
		}
		return true;
	}
	
	public static Boolean PrototypeComplete(MarbleMuseSave marbleMuseSave) {
		List<Level> levels = GetLevels();
		// Positions 8 to 15 are the prototype group.
		for(int i = 8; i < 16; i++) {
			Level level = levels[i];
			if(!level.levelComplete(marbleMuseSave))
				return false;
		}
		return true;
	}
	
	public static Boolean ProductComplete(MarbleMuseSave marbleMuseSave) {
		List<Level> levels = GetLevels();
		// Positions 16 to 23 are the product group.
		for(int i = 16; i < 24; i++) {
			Level level = levels[i];
			if(!level.levelComplete(marbleMuseSave))
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// This uses the normal best time, so gold on every level also requires every level to be
	/// finished.
	/// </summary>
	public static Boolean AllGold(MarbleMuseSave marbleMuseSave) {
		List<Level> levels = GetLevels();
		foreach(Level level in levels) {
			if(!level.goldAchieved(marbleMuseSave))
				return false;
		}
		return true;
	}
	
	public static Boolean AllPlatinum(MarbleMuseSave marbleMuseSave) {
		List<Level> levels = GetLevels();
		foreach(Level level in levels) {
			if(!level.platinumAchieved(marbleMuseSave))
				return false;
		}
		return true;
	}
	
	public static Boolean AllMarbles(MarbleMuseSave marbleMuseSave) {
		List<Level> levels = GetLevels();
		foreach(Level level in levels) {
			if(!level.secretMarbleFound(marbleMuseSave))
				return false;
		}
		return true;
	}

	public static Boolean AllRedStars(MarbleMuseSave marbleMuseSave) {
		List<Level> levels = GetLevels();
		foreach(Level level in levels) {
			if(!level.redStarsFound(marbleMuseSave))
				return false;
		}
		return true;
	}
	
	public static float TotalPercent(MarbleMuseSave marbleMuseSave) {
		// With 24 levels the total is 24 × 8 = 192, so 48 points gives 25 percent.
		float total = levels.Count * MAX_POSSIBLE_SCORE;
		float achieved = 0;
		
		foreach(Level level in levels) {
			achieved += level.calculateScore(marbleMuseSave);
		}
		return (achieved/total) * 100f;
	}
	
	/// <summary>
	/// Adds one point each for completion, bronze, silver, gold, challenge completion, platinum,
	/// secret marble and red stars, which makes the eight of MAX_POSSIBLE_SCORE. On cardboard_01, a
	/// best time of 30 and nothing else scores 2: the level is complete and under the bronze 40,
	/// but above the silver 25.
	/// </summary>
	public int calculateScore(MarbleMuseSave marbleMuseSave) {
		int score = 0;
		if(levelComplete(marbleMuseSave)) {
			score ++;
			if(bronzeAchieved(marbleMuseSave))
				score ++;
			if(silverAchieved(marbleMuseSave))
				score ++;
			if(goldAchieved(marbleMuseSave))
				score ++;
		}
		// Platinum is judged on the challenge time, not on the normal best time.
		if(levelChallengeComplete(marbleMuseSave)) {
			score ++;
			if(platinumAchieved(marbleMuseSave))
				score ++;
		}
		if(secretMarbleFound(marbleMuseSave)) {
			score ++;
		}
		if(redStarsFound(marbleMuseSave)) {
			score ++;
		}
		
		return score;
	}
	
	public Boolean levelComplete(MarbleMuseSave marbleMuseSave) {
		// A stored best time of zero means no finish is recorded.
		return marbleMuseSave.getBestTime(sceneName) > 0;
	}
	
	public Boolean levelChallengeComplete(MarbleMuseSave marbleMuseSave) {
		return marbleMuseSave.getBestChallengeTime(sceneName) > 0;
	}
	
	public Boolean isNewScore(MarbleMuseSave marbleMuseSave, float newTime) {
		// Any time counts as a new record when none exists yet. Otherwise it must be strictly
		// lower, so a tie is not new.
		return !levelComplete(marbleMuseSave) || newTime < marbleMuseSave.getBestTime(sceneName);
	}
	
	public Boolean isNewChallengeScore(MarbleMuseSave marbleMuseSave, float newTime) {
		return !levelChallengeComplete(marbleMuseSave) || newTime < marbleMuseSave.getBestChallengeTime(sceneName);
	}
	
	public Boolean bronzeAchieved(MarbleMuseSave marbleMuseSave) {
		return levelComplete(marbleMuseSave) && marbleMuseSave.getBestTime(sceneName) <= bronzeTime;
	}
	
	/// <summary>
	/// This overload checks a fresh time on its own, without needing a recorded finish.
	/// </summary>
	public Boolean bronzeAchieved(float newTime) {
		return newTime <= bronzeTime;
	}
	
	public Boolean silverAchieved(MarbleMuseSave marbleMuseSave) {
		return levelComplete(marbleMuseSave) && marbleMuseSave.getBestTime(sceneName) <= silverTime;
	}
	
	public Boolean silverAchieved(float newTime) {
		return newTime <= silverTime;
	}
	
	public Boolean goldAchieved(MarbleMuseSave marbleMuseSave) {
		return levelComplete(marbleMuseSave) && marbleMuseSave.getBestTime(sceneName) <= goldTime;
	}
	
	public Boolean goldAchieved(float newTime) {
		return newTime <= goldTime;
	}
	
	public Boolean platinumAchieved(MarbleMuseSave marbleMuseSave) {
		return levelChallengeComplete(marbleMuseSave) && marbleMuseSave.getBestChallengeTime(sceneName) <= platinumTime;	
	}
	
	public Boolean secretMarbleFound(MarbleMuseSave marbleMuseSave) {
		return marbleMuseSave.getSecretFound(sceneName);
	}

	public Boolean redStarsFound(MarbleMuseSave marbleMuseSave) {
		return marbleMuseSave.getRedStarsFound(sceneName);
	}
	
	public Boolean secretsModeUnlocked(MarbleMuseSave marbleMuseSave) {
		// Each group unlocks when saved progress reaches the group's last level number: num 10 is
		// in 9-16, so it needs progress of at least 16.
		if(num <= 8)
			return marbleMuseSave.level >= 8;
		else if(num <= 16)
			return marbleMuseSave.level >= 16;
		else
			return marbleMuseSave.level >= 24;
	}

	/// <summary>
	/// Same rule as above, but the progress value is passed in instead of read from the save.
	/// </summary>
	public Boolean secretsModeUnlocked(int level) {
		if(num <= 8)
			return level >= 8;
		else if(num <= 16)
			return level >= 16;
		else
			return level >= 24;
	}
	
	public Level nextLevel() {
		List<Level> levels = GetLevels();
		// num is 1-based, so levels[num] is the next entry. For num 24, 24 is not below the count
		// of 24, so the method returns null.
		if(num < levels.Count)
			return levels[num];
		return null;
	}
	
	public Level previousLevel() {
		List<Level> levels = GetLevels();
		// levels[num-2] is the previous entry. For num 1, num-2 is -1, which fails the check and
		// returns null.
		if(num - 2 > -1)
			return levels[num-2];
		return null;
	}
}
