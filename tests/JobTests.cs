using System.IO;
using System.Text.RegularExpressions;
using Save;
using Xunit;

/// <summary>One test a job of the game, each run from the start as a user would type it.</summary>
public class JobTests {
	readonly string data = Game.NewDataFolder();

	static int Count(string text, string part) {
		return text.Split(part).Length - 1;
	}

	/// <summary>"shown" or "hidden", as the last show of that object printed.</summary>
	static string Renderer(string run, string name) {
		MatchCollection shows = Regex.Matches(run, "(?m)^" + Regex.Escape(name) + @" \(tag [^\n]*\n  renderer (\w+)");
		return shows[shows.Count - 1].Groups[1].Value;
	}

	[Fact]
	public void IntroGoesToTheMenuAfterFourSecondsOrOnAKey() {
		string waited = Game.Play(data, "wait 3.9\nscreen\nwait 0.2\nscreen\nwait 1.6\nscreen\n");
		Assert.Contains("Scene: intro\nScene loaded: loading\nScene: loading", waited.Replace("\r", ""));
		Assert.Contains("Scene loaded: menu", waited);
		Assert.Contains("Scene loaded: loading", Game.Play(data, "key A\n"));
	}

	[Fact]
	public void LoadingScreenShowsTheSelectedMarbleAndCyclesItsText() {
		MarbleMuseSave save = Game.Save(data);
		save.selectedMarbleMaterialName = "marble_03";
		save.SaveProgress();
		string run = Game.Play(data, "key A\nscreen\nwait 0.3\nscreen\nwait 0.3\nscreen\nwait 0.3\nscreen\nwait 0.3\nscreen\nshow Marble\n");
		Assert.Contains("text Loading.\n", run);
		Assert.Contains("text Loading..\n", run);
		Assert.Contains("text Loading...\n", run);
		Assert.Contains("text Loading\n", run);
		Assert.Contains("material marble_03", run);
	}

	[Fact]
	public void MainMenuHighlightsItemsAndAnswersClicksAfterTheQuitDialog() {
		string run = Game.Play(data, Game.MainMenu + "show Main Camera\npoint Settings\nshow Settings\npoint Quit\nshow Settings\n"
			+ "key Escape\nscreen\nclick No\npoint Choose Level\nmouse left\nwait 2.5\nshow Main Camera\nkey Escape\npoint Back To Main Menu\nwait 2.5\npoint Quit\nmouse left\n");
		Assert.Contains("Main Camera (tag MainCamera): position (0.00, 2.00, 0.00), rotation (0.00, 180.00, 0.00)", run);
		Assert.Contains("text \"Settings\", color RGBA(0.00, 0.00, 1.00, 1.00)", run);
		Assert.Contains("text \"Settings\", color RGBA(0.00, 0.00, 0.00, 1.00)", run);
		Assert.Contains("label Do you want to quit?", run);
		Assert.Contains("position (-40.00, 20.00, 0.00), rotation (68.20, 270.00, 0.00)", run);
		Assert.EndsWith("Quit\n", run);
	}

	[Fact]
	public void SettingsApplyAtOnceAndSaveOrCancel() {
		string settings = Game.MainMenu + "point Settings\nmouse left\nwait 2.5\n";
		string run = Game.Play(data, settings + "point Graphics\nmouse left\nclick Simple\nclick Cancel\n"
			+ "point Audio\nmouse left\nslide 1 0.2\nshow Main Camera\nclick Cancel\nshow Main Camera\n"
			+ "point Audio\nmouse left\nslide 1 0.3\nclick Save\npoint Controls\nmouse left\nslide 1 2\nclick Reset\nscreen\nclick Cancel\n"
			+ "point Clear Progress\nmouse left\nclick No\npoint Back\nmouse left\nwait 2.5\nshow Main Camera\n");
		Assert.Contains("Quality level set: Simple\nQuality level set: Fantastic\n", run);
		Assert.Contains("audio menuMusic, volume 0.20", run);
		Assert.Contains("audio menuMusic, volume 0.50", run);
		Assert.Contains("Tilt Speed (100.0%)", run);
		Assert.Contains("position (0.00, 2.00, 0.00)", run);
		Assert.Equal(0.3f, Game.Save(data).musicVolume);

		MarbleMuseSave save = Game.Save(data);
		save.level = 5;
		save.setBestTime("cardboard_01", 10f);
		save.SaveProgress();
		run = Game.Play(data, settings + "point Clear Progress\nmouse left\nclick Yes\nscreen\nclick OK\nshow Medal 1\n");
		Assert.Contains("label Progress Cleared!", run);
		Assert.Equal("hidden", Renderer(run, "Medal 1"));
		Assert.Equal(0, Game.Save(data).level);
	}

	[Fact]
	public void LevelSelectGreysLevelsPastTheNextAndShowsMedals() {
		MarbleMuseSave save = Game.Save(data);
		save.level = 3;
		save.setBestTime("cardboard_01", 10f);
		save.setRedStarsFound("cardboard_01", true);
		save.setBestTime("cardboard_02", 45f);
		save.SaveProgress();
		string run = Game.Play(data, Game.LevelSelect + "show Log Rolling\nshow Wall Ride\nshow Medal 1\nshow Medal 2\nshow Red Star 1\nshow Next 1\n"
			+ "point Wall Ride\nmouse left\nwait 2\npoint Log Rolling\nmouse left\nwait 2\n");
		Assert.Contains("text \"Log Rolling\", color RGBA(0.00, 0.00, 0.00, 1.00)", run);
		Assert.Contains("collider off\n  text \"Wall Ride\", color RGBA(0.30, 0.30, 0.30, 1.00)", run);
		Assert.Contains("renderer shown, material goldMaterial", run);
		Assert.Contains("renderer shown, material bronzeMaterial", run);
		Assert.Equal("shown", Renderer(run, "Red Star 1"));
		Assert.Equal("hidden", Renderer(run, "Next 1"));
		Assert.Equal(1, Count(run, "Scene loaded: cardboard_"));
		Assert.Contains("Scene loaded: cardboard_04", run);
	}

	[Fact]
	public void FoundSecretMarbleCanBePickedAndIsWornInTheLevel() {
		MarbleMuseSave save = Game.Save(data);
		save.level = 2;
		save.setSecretFound("cardboard_02", true);
		save.SaveProgress();
		string run = Game.Play(data, Game.LevelSelect + "show Secret Marble 1\npoint Secret Marble 2\nmouse left\nshow Secret Marble 2\n"
			+ "point Cardboard\nmouse left\nwait 0.1\nshow Marble\nwait 2\nshow Player\n");
		Assert.Equal("hidden", Renderer(run, "Secret Marble 1"));
		Assert.Contains("position (-45.85, 11.57, 1.40), rotation (68.20, 270.00, 0.00), scale (1.00, 1.00, 1.00)\n  renderer shown, material marble_03", run);
		Assert.Equal(3, Count(run, "material marble_03"));
		Assert.Equal("marble_03", Game.Save(data).selectedMarbleMaterialName);

		run = Game.Play(data, Game.LevelSelect + "point Starting Marble\nmouse left\n");
		Assert.Equal(string.Empty, Game.Save(data).selectedMarbleMaterialName);
	}

	[Fact]
	public void StartScreenOffersTheModesAndGreysWhatCannotBeReached() {
		MarbleMuseSave save = Game.Save(data);
		save.level = 1;
		save.setBestTime("cardboard_01", 10f);
		save.SaveProgress();
		string run = Game.Play(data, Game.FirstLevel + "screen\nclick <\nclick Challenge\nscreen\nclick >\nwait 2\nscreen\nclick Start\nscreen\n");
		Assert.Contains("label Cardboard\n  button Main\n  button < (greyed)\n  button >\n  toggle Normal = on\n  toggle Challenge = off\n", run);
		Assert.DoesNotContain("Red Stars", run);
		Assert.Contains("texture goldMedalSmall\n  label 10.00 seconds\n", run);
		Assert.Contains("Nothing took the click on <", run);
		Assert.Contains("toggle Challenge = on\n  label Normal mode with a faster marble and a harder time to beat.", run);
		Assert.Contains("label More Cardboard\n  button Main\n  button <\n  button > (greyed)\n", run);
		Assert.Contains("Cursor locked\nScene: cardboard_02\n  texture mouseRightClick\n", run);
	}

	[Fact]
	public void NormalPlayTiltsCollectsStarsWinsAndSaves() {
		string run = Game.Play(data, Game.FirstLevel + "click Start\nmove 5 -3\nshow xRotation\nshow Player\nkey R\nshow View\nscroll 0.5\nwait 2\nshow Main Camera\n"
			+ "enter Star 1\nenter Secret Marble\nenter Star 2\nenter Star 3\nscreen\nclick Continue\nclick Continue\nclick Continue\nscreen\nclick Next Level\nwait 2\n");
		Assert.Contains("xRotation (tag Untagged): position (0.00, 1.00, 0.00), rotation (3.00, 0.00, 5.00)", run);
		Assert.Contains("constraints None, gravity (0.85, -9.76, -0.51)", run);
		Assert.Contains("View (tag Untagged): position (0.00, 1.00, 0.00), rotation (0.00, 90.00, 0.00)", run);
		Assert.Contains("Clip played: pickupSound at volume 0.80\nClip played: secretSound at volume 0.80\nClip played: pickupSound at volume 0.80\nClip played: lastPickupSound at volume 0.80\nClip played: winSound", run);
		Assert.Matches(@"texture goldMedal\n  label Completed in 2\.\d\d seconds - New Record!\n  button Leaderboard Rank: 1\n  label Secret Marble Collected!", run);
		Assert.Contains("label What next?\n  button Next Level\n  button Play again\n  button Back to Menu", run);
		Assert.Contains("Scene loaded: cardboard_02", run);

		MarbleMuseSave save = Game.Save(data);
		Assert.Equal(1, save.level);
		Assert.InRange(save.getBestTime("cardboard_01"), 2f, 3f);
		Assert.True(save.getSecretFound("cardboard_01"));
	}

	[Fact]
	public void ChallengeIsFasterAndKeepsItsOwnBestTime() {
		MarbleMuseSave save = Game.Save(data);
		save.level = 1;
		save.setBestTime("cardboard_01", 10f);
		save.setBestChallengeTime("cardboard_01", 7f);
		save.SaveProgress();
		string run = Game.Play(data, Game.FirstLevel + "click Challenge\nscreen\nclick Start\nshow Player\n" + Game.AllStars + "screen\nclick Continue\nclick Play again\nwait 2\nscreen\n");
		Assert.Contains("label Platinum (7 seconds)\n  texture platinumMedalSmall\n  label 7.00 seconds", run);
		Assert.Matches(@"constraints None, gravity \(-?0\.00, -14\.7\d, -?0\.00\)", run);
		Assert.Contains("texture platinumMedal\n  label Completed in 0.05 seconds - New Record!", run);
		Assert.Contains("texture checkBoxChecked\n  label Platinum (7 seconds)\n  texture platinumMedalSmall\n  label 0.05 seconds", run);
		Assert.Equal(10f, Game.Save(data).getBestTime("cardboard_01"));
		Assert.InRange(Game.Save(data).getBestChallengeTime("cardboard_01"), 0.04f, 0.06f);
	}

	[Fact]
	public void RedStarsModeShowsOnlyRedStars() {
		MarbleMuseSave save = Game.Save(data);
		save.level = 8;
		save.SaveProgress();
		string run = Game.Play(data, Game.FirstLevel + "click Red Stars\nclick Start\nenter Star 1\nshow Star 1\nenter Red Star 1\nenter Red Star 2\nscreen\nclick Continue\nclick Back to Menu\nwait 2\nshow Red Star 1\n");
		Assert.Contains("Star 1 takes no contact", run);
		Assert.Contains("label All red stars collected!", run);
		Assert.True(Game.Save(data).getRedStarsFound("cardboard_01"));
		Assert.Equal("shown", Renderer(run, "Red Star 1"));
	}

	[Fact]
	public void FallingOffLosesAndOffersPlayAgainOrTheMenu() {
		string run = Game.Play(data, Game.FirstLevel + "key Return\nplace Player 0 -40 0\nscreen\nclick Play Again\nwait 2\nscreen\nclick Start\nplace Player 0 -40 0\nclick Back to Menu\nwait 2\n");
		Assert.Contains("Clip played: loseSound at volume 0.80\nAudio on Main Camera plays levelLostMusic", run);
		Assert.Contains("label Woops! Try again.\n  button Play Again\n  button Back to Menu", run);
		Assert.Equal(2, Count(run, "Scene loaded: cardboard_01"));
		Assert.EndsWith("Scene loaded: menu\nAudio on Main Camera plays menuMusic at volume 0.50\n", run);
	}

	[Fact]
	public void PauseStopsTheClockAndItsAudioDialogTurnsTheMusic() {
		string run = Game.Play(data, Game.FirstLevel + "click Start\nkey Escape\nscreen\nwait 5\nclick Settings\nclick Audio\nslide 1 0.1\nshow Main Camera\nclick Cancel\nclick Back\nclick Resume\n" + Game.AllStars + "screen\n");
		Assert.Contains("Audio on Main Camera paused\nCursor free\nScene: cardboard_01\n  texture levelInfo\n  label Game Paused\n  button Resume\n  button Restart Level\n  button Settings\n  button Back to Menu", run);
		Assert.Contains("audio conceptLevelMusic", run);
		Assert.Contains(", volume 0.10, pitch 1.00\n", run);
		Assert.Matches(@"label Completed in 0\.\d\d seconds", run);
	}

	[Fact]
	public void LeaderboardListsTheBoardsGlobalAndAmongFriends() {
		File.WriteAllLines(Path.Combine(data, "steam_leaderboards.txt"), new[] { "cardboard_01\tcarol\t1000", "cardboard_01\talice\t9000", "cardboard_01\tdave\t7000" });
		File.WriteAllLines(Path.Combine(data, "steam_friends.txt"), new[] { "alice" });
		string run = Game.Play(data, Game.FirstLevel + "click Start\nwait 5\n" + Game.AllStars + "click Leaderboard Rank: 2\nscreen\nclick Friends\nscreen\nclick Done\nscreen\n");
		string user = Regex.Escape(SteamLeaderboards.userName);
		Assert.Matches(@"label 1\n  label carol\n  label 1\.000 s\n  label 2\n  label " + user + @"\n  label 5\.\d{3} s\n  label 3\n  label dave\n  label 7\.000 s\n  label 4\n  label alice\n  label 9\.000 s\n  label 5\n", run);
		Assert.Matches(@"label 1\n  label " + user + @"\n  label 5\.\d{3} s\n  label 2\n  label alice\n  label 9\.000 s\n  label 3\n", run);
		Assert.EndsWith("button Continue\n", run);
	}

	[Fact]
	public void CreditsShowTheShareComplete() {
		MarbleMuseSave save = Game.Save(data);
		foreach (Level level in Level.GetLevels()) {
			save.setSecretFound(level.sceneName, true);
			save.setRedStarsFound(level.sceneName, true);
		}
		save.level = 24;
		save.SaveProgress();
		string run = Game.Play(data, Game.MainMenu + "point Credits\nmouse left\nwait 2\nscreen\nclick Back to Menu\nwait 2\n");
		Assert.Contains("Audio on Credits plays creditsMusic at volume 0.50", run);
		Assert.Contains("label 25% Complete", run);
		Assert.EndsWith("Scene loaded: menu\nAudio on Main Camera plays menuMusic at volume 0.50\n", run);
	}

	[Fact]
	public void PropsActOnTheMarble() {
		string run = Game.Play(data, Game.FirstLevel + "click Start\nshow Wall\nmove 5 0\nshow Middle Dial\nhit Bumper\nshow Bumper Launcher\nshow Bumper Housing\nwait 0.3\nshow Bumper Launcher\n"
			+ "hit Floor\nshow Player\nenter DragCube\nshow Player\nexit DragCube\nshow Player\nenter Cannon\nshow Cannon Placeholder\nkey Space\nshow Player\nwait 1.1\nunhit Floor\nhit Floor\nshow Cannon Placeholder\n"
			+ "enter Launcher\nmouse left\nshow Plunger\nwait 0.3\nshow Plunger\nenter Paddle Trigger\nshow Paddle\nwait 0.6\nshow Paddle\n"
			+ "hit Invisible Walkway\nshow Invisible Walkway\nunhit Invisible Walkway\nshow Invisible Walkway\nshow Wall\n");
		Assert.Contains("Middle Dial (tag Untagged): position (0.00, 0.00, 0.00), rotation (0.00, 0.00, -5.00)", run);
		Assert.Contains("Clip played: bouncyHitSound at volume 0.80\nClip played: bumperPop at volume 0.80\nBumper Launcher (tag Untagged): position (6.00, 0.50, 6.50)", run);
		Assert.Contains("emission RGBA(0.30, 0.30, 0.30, 0.30)", run);
		Assert.Contains("Clip played: bumperPopReturn at volume 0.80\nBumper Launcher (tag Untagged): position (6.00, 0.50, 6.00)", run);
		Assert.Contains("Clip played: woodenHitSound at volume 0.80\nAudio on Player plays woodenRollSound", run);
		Assert.Matches(@"rigidbody velocity \(-20\.82, 1\.73, -20\.82\), drag 5, constraints None, gravity [^\n]*\n  audio woodenRollSound, volume 0\.80, pitch 1\.00", run);
		Assert.Equal(3, Count(run, "drag 0, constraints None"));
		Assert.Contains("trajectory of 30 points\nClip played: cannonFire at volume 0.80", run);
		Assert.Contains("rigidbody velocity (0.00, 14.14, 14.14)", run);
		Assert.Contains("trajectory of 0 points", run);
		Assert.Contains("Clip played: launchSound at volume 0.80\nPlunger (tag Untagged): position (6.00, 0.50, -6.20)", run);
		Assert.Contains("Clip played: launchReturnSound at volume 0.80\nPlunger (tag Untagged): position (6.00, 0.50, -7.00)", run);
		Assert.Contains("hinge motor target velocity 3000\nClip played: paddleReturnSound at volume 0.80", run);
		Assert.Contains("hinge motor target velocity -3000", run);
		Assert.Contains("renderer shown, material Invisible Walkway", run);
		Assert.Contains("renderer hidden, material Invisible Walkway", run);
		Assert.Contains("material Wall, shader Transparent/Diffuse, color RGBA(1.00, 1.00, 1.00, 0.40)", run);
		Assert.Contains("material Wall, shader Standard, color RGBA(1.00, 1.00, 1.00, 1.00)", run);
		Assert.Contains("scale (1.33, 1.00, 1.00)", Game.Play(data, "resize 800 600\nshow Logo\n"));
	}

	[Fact]
	public void KeyboardTakesNumberedScreenshotsAndDebugProgress() {
		string run = Game.Play(data, Game.MainMenu + "key F6\nkey F6\nhold LeftControl\nhold LeftShift\nkey K\n");
		Assert.True(File.Exists(Path.Combine(data, "screenshot00000.png")));
		Assert.Contains("Screenshot written: " + Path.Combine(data, "screenshot00001.png"), run);
		Assert.Equal(16, Game.Save(data).level);
	}

	[Fact]
	public void KongregateGetsNewBestTimesOnlyInTheWebPage() {
		string web = Game.Play(data, Game.FirstLevel + "click Start\n" + Game.AllStars, "--web", "http://chat.kongregate.com/games/the-game");
		Assert.Contains("Page: Kongregate API loaded for", web);
		Assert.Matches(@"External call: kongregate.stats.submit cardboard_01BestTime \d+\n", web);
		string desktop = Game.Play(Game.NewDataFolder(), Game.FirstLevel + "click Start\n" + Game.AllStars);
		Assert.Contains("Warning: Trying to submit statistic, but Kongregate is not connected.", desktop);
		Assert.DoesNotContain("External call", desktop);
	}

	[Fact]
	public void SiteLockSendsAForeignPageAwayAndEndsTheRun() {
		string foreign = Game.Play(data, "key A\nwait 2\n", "--web", "http://games.example.org/play");
		Assert.Contains("URL opened: http://www.ketosgames.com/marblemuse.php", foreign);
		Assert.DoesNotContain("Scene loaded: loading", foreign);
		Assert.Contains("Scene loaded: menu", Game.Play(data, "key A\nwait 2\n", "--web", "http://www.ketosgames.com/marblemuse.php"));
	}

	[Fact]
	public void ControlsSavedInOneRunAreThereInTheNext() {
		string controls = Game.MainMenu + "point Settings\nmouse left\nwait 2.5\npoint Controls\nmouse left\n";
		Game.Play(data, controls + "slide 1 2\nclick Save\nquit\n");
		Assert.Contains("label Tilt Speed (200.0%)", Game.Play(data, controls + "screen\n"));
	}
}
