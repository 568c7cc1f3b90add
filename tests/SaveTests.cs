/*
 * Checks that a save reopened from one data folder keeps progress and preferences, and that
 * ClearProgress wipes only progress.
 */
using Save;
using Xunit;

public class SaveTests {
	[Fact]
	public void ProgressAndPreferencesOutlastARestartAndClearingKeepsThePreferences() {
		string data = Game.NewDataFolder();
		// A new folder gives defaults, where an unset challenge time reads -1 but an unset best
		// time reads 0.
		MarbleMuseSave save = Game.Save(data);
		Assert.Equal(1f, save.tiltSpeed);
		Assert.Equal(0, save.level);
		Assert.Equal(0f, save.getBestTime("cardboard_01"));
		Assert.Equal(-1f, save.getBestChallengeTime("cardboard_01"));
		Assert.Equal(string.Empty, save.selectedMarbleMaterialName);

		save.level = 3;
		save.setBestTime("cardboard_01", 12.5f);
		save.setSecretFound("cardboard_02", true);
		save.selectedMarbleMaterialName = "marble_03";
		save.SaveProgress();
		save.musicVolume = 0.25f;
		save.SavePreferences();

		// Reopening from the same folder shows only what was persisted.
		save = Game.Save(data);
		Assert.Equal(3, save.level);
		Assert.Equal(12.5f, save.getBestTime("cardboard_01"));
		Assert.True(save.getSecretFound("cardboard_02"));
		Assert.Equal("marble_03", save.selectedMarbleMaterialName);
		Assert.Equal(0.25f, save.musicVolume);

		save.ClearProgress();
		save.resetMusicVolume();
		// After reload the marble choice is cleared as progress, while the 0.25 volume remains
		// despite resetMusicVolume.
		save = Game.Save(data);
		Assert.Equal(0, save.level);
		Assert.Equal(0f, save.getBestTime("cardboard_01"));
		Assert.False(save.getSecretFound("cardboard_02"));
		Assert.Equal(string.Empty, save.selectedMarbleMaterialName);
		Assert.Equal(0.25f, save.musicVolume);
	}
}
