using System.Collections.Generic;
using Save;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules the jobs rest on.</summary>
public class RulesTests {
	[Fact]
	public void CollidingDetectorCountsEveryContactAndSignalsOnlyTheFirst() {
		GameObject marble = new GameObject("Player");
		marble.AddComponent<Collider>();
		CollidingDetector detector = marble.AddComponent<CollidingDetector>();
		GameObject floor = new GameObject("Floor");
		floor.AddComponent<Collider>();
		int changes = 0;
		detector.changed += (sender, args) => changes++;

		Physics.Contact(marble, floor, false, true);
		Physics.Contact(marble, floor, false, true);
		Physics.Contact(marble, floor, false, false);
		Assert.True(detector.IsColliding());
		Assert.Equal(1, changes);
		Physics.Contact(marble, floor, false, false);
		Assert.False(detector.IsColliding());
	}

	[Fact]
	public void GetChildrenGivesOnlyDirectChildrenInOrder() {
		GameObject parent = new GameObject("Parent"), first = new GameObject("First"), second = new GameObject("Second");
		first.transform.parent = parent.transform;
		second.transform.parent = parent.transform;
		new GameObject("Grandchild").transform.parent = first.transform;
		Assert.Equal(new[] { first, second }, GameObjectUtil.GetChildren(parent));
		Assert.Empty(GameObjectUtil.GetChildren(null));
	}

	[Fact]
	public void LevelTableRunsInNumberOrderInThreeGroupsOfEight() {
		List<Level> levels = Level.GetLevels();
		Assert.Equal(24, levels.Count);
		for (int i = 0; i < levels.Count; i++) {
			Assert.Equal(i + 1, levels[i].num);
			Assert.Equal(i < 8 ? Level.CONCEPT : i < 16 ? Level.PROTOTYPE : Level.PRODUCT, levels[i].type);
		}
		Assert.Same(levels[5], Level.GetLevel("cardboard_08"));
		Assert.Null(Level.GetLevel("menu"));
		Assert.Same(levels[1], levels[0].nextLevel());
		Assert.Null(levels[23].nextLevel());
		Assert.Null(levels[0].previousLevel());
		Assert.Same(levels[22], levels[23].previousLevel());
	}

	[Fact]
	public void MedalsRecordsAndScoresFollowTheSavedTimes() {
		MarbleMuseSave save = Game.Save(Game.NewDataFolder());
		Level level = Level.GetLevel("cardboard_01");
		Assert.True(level.isNewScore(save, 500f));
		Assert.True(level.isNewChallengeScore(save, 500f));
		Assert.Equal(0, level.calculateScore(save));

		save.setBestTime(level.sceneName, 25f);
		Assert.True(level.silverAchieved(save));
		Assert.False(level.goldAchieved(save));
		Assert.False(level.isNewScore(save, 25f));
		Assert.True(level.isNewScore(save, 24.9f));
		Assert.True(level.goldAchieved(15f));
		Assert.False(level.bronzeAchieved(40.1f));
		Assert.Equal(3, level.calculateScore(save));

		save.setBestChallengeTime(level.sceneName, 7f);
		Assert.True(level.platinumAchieved(save));
		Assert.False(level.isNewChallengeScore(save, 7f));
		save.setSecretFound(level.sceneName, true);
		save.setRedStarsFound(level.sceneName, true);
		Assert.Equal(7, level.calculateScore(save));
		Assert.Equal(7f * 100f / 192f, Level.TotalPercent(save), 3);
	}

	[Fact]
	public void GroupsCompleteAndUnlockRedStarsOnlyAsAWhole() {
		MarbleMuseSave save = Game.Save(Game.NewDataFolder());
		List<Level> levels = Level.GetLevels();
		for (int i = 0; i < 7; i++)
			save.setBestTime(levels[i].sceneName, 1000f);
		Assert.False(Level.ProofOfConceptComplete(save));
		save.setBestTime(levels[7].sceneName, 1000f);
		Assert.True(Level.ProofOfConceptComplete(save));
		Assert.False(Level.PrototypeComplete(save));
		Assert.False(Level.ProductComplete(save));

		save.level = 7;
		Assert.False(levels[0].secretsModeUnlocked(save));
		save.level = 8;
		Assert.True(levels[7].secretsModeUnlocked(save));
		Assert.False(levels[8].secretsModeUnlocked(save));
		Assert.False(levels[8].secretsModeUnlocked(15));
		Assert.True(levels[15].secretsModeUnlocked(16));
		Assert.False(levels[16].secretsModeUnlocked(23));
		Assert.True(levels[23].secretsModeUnlocked(24));
	}
}
