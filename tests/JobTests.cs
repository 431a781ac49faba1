// One test for each thing the two scenes do, each through the example's Player as the program joins
// the scripts, with the branches it rests on beside it.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// PlayerPrefs, the screen and standard output are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	readonly StringWriter output = new StringWriter();
	readonly Player player = new Player();

	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts with cleared prefs, no quit
	/// pending, the default 1024 by 768 screen and standard output captured in its own writer.
	/// </summary>
	public JobTests() {
		PlayerPrefs.DeleteAll();
		Application.quitting = false;
		Screen.width = 1024;
		Screen.height = 768;
		Console.SetOut(output);
	}

	/// <summary>Runs the commands and returns the lines they printed.</summary>
	string[] Run(params string[] commands) {
		return Printed(() => Array.ForEach(commands, player.Command));
	}

	string[] Open(string scene) {
		return Printed(() => player.Load(scene));
	}

	/// <summary>
	/// The buffer is cleared first, so only the action's lines come back. WriteLine ends each line
	/// with Environment.NewLine, so each printed line is one entry, and the trailing newline adds
	/// no empty one.
	/// </summary>
	string[] Printed(Action action) {
		output.GetStringBuilder().Clear();
		action();
		return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>Reaches the level select as a user does, by Play on the main menu; returns its screen.</summary>
	string[] Levels() {
		Open("MainMenu");
		// A press at 700 200 falls in the play button's rect (661, 175, 363, 77), since 661 ≤ 700
		// < 1024 and 175 ≤ 200 < 252. SkipWhile drops the menu's own lines up to the new scene.
		return Run("click 700 200").SkipWhile(line => line != "scene Levels").ToArray();
	}

	/// <summary>What happened, without what was drawn.</summary>
	static string[] Events(string[] lines) {
		// Keeps presses, sounds, spinners, waits, loads, scenes, pages, ads and quit, in the order
		// they were printed.
		return lines.Where(line => !line.StartsWith("draw ") && !line.StartsWith("button ") && !line.StartsWith("label ")).ToArray();
	}

	static string[] Starting(string[] lines, string prefix) {
		return lines.Where(line => line.StartsWith(prefix)).ToArray();
	}

	[Fact]
	public void MainMenuOpensWithTheAdAndTheSoundButton() {
		Assert.Equal(new[] { "scene MainMenu", "interstitial requested", "interstitial shown", "draw bg (0, 0, 1024, 768)",
			"button play (661, 175, 363, 77)", "button more (661, 389, 363, 77)", "button rate (40, 85, 78, 78)",
			"button soundon (661, 282, 363, 77)" }, Open("MainMenu"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));

		PlayerPrefs.SetInt("sound", 2);
		// The sound button is the last line the menu draws, as in the order above.
		Assert.Equal("button soundoff (661, 282, 363, 77)", Open("MainMenu").Last());
		Assert.Equal(2, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void PlayClicksSpinsAndLoadsLevels() {
		Open("MainMenu");
		string[] lines = Run("click 700 200");
		Assert.Equal(new[] { "pressed play", "sound btnsound", "spinner Large", "wait 2.5", "load Levels", "scene Levels" }, Events(lines));
		Assert.Contains("label levelstyle \"SELECT LEVEL\" (312, 45, 400, 150)", lines);

		Open("MainMenu");
		// set runs its own frame before the click, so the stored sound of 2 is in place when play
		// is pressed.
		Assert.Equal(new[] { "pressed play", "spinner Large", "load Levels", "scene Levels" }, Events(Run("set sound 2", "click 700 200")));
	}

	[Fact]
	public void MoreOpensTheSocialPage() {
		Open("MainMenu");
		Assert.Equal(new[] { "pressed more", "sound btnsound", "open https://www.facebook.com/examplegamestudio", "spinner stopped" }, Events(Run("click 700 400")));
	}

	[Fact]
	public void RateOpensTheStorePage() {
		Open("MainMenu");
		Assert.Equal(new[] { "pressed rate", "sound btnsound", "open https://play.google.com/store/apps/details?id=com.examplegamestudio.SniperDeerHunting", "spinner stopped" },
			Events(Run("click 50 100")));
	}

	[Fact]
	public void SoundButtonToggles() {
		Open("MainMenu");
		// 700 300 lies in the sound button (661, 282, 363, 77), since 282 ≤ 300 < 359.
		Assert.Equal(new[] { "pressed soundon" }, Events(Run("click 700 300")));
		Assert.Equal(2, PlayerPrefs.GetInt("sound"));
		// The set command is here only to run one more frame and read the redrawn sound button.
		Assert.Equal("button soundoff (661, 282, 363, 77)", Run("set Level1 0").Last());

		Assert.Equal(new[] { "pressed soundoff", "sound btnsound" }, Events(Run("click 700 300")));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void BackKeyOpensTheQuitDialog() {
		Open("MainMenu");
		Assert.Contains("draw dialogue (153, 174, 717, 358)", Run("back"));
		string[] lines = Run("click 450 443");
		Assert.Empty(Starting(lines, "button play"));
		Assert.Equal(new[] { "pressed moreApps", "sound btnsound", "spinner Large", "open https://play.google.com/store/search?q=examplegamestudio", "spinner stopped", "wait 2.5" }, Events(lines));

		lines = Run("click 700 443");
		Assert.Equal(new[] { "pressed nostyle", "sound btnsound", "spinner Large", "wait 2.5", "load MainMenu", "scene MainMenu", "interstitial requested", "interstitial shown" }, Events(lines));
		// The dialogue appears once: in the click's frame, and not in the freshly loaded menu.
		Assert.Single(Starting(lines, "draw dialogue"));

		Run("back");
		Assert.Equal(new[] { "pressed yesstyle", "quit" }, Events(Run("click 200 443")));
		// Quit sets Application.quitting, and the frame then turns running false.
		Assert.False(player.running);
	}

	[Fact]
	public void PlayedLevelsUnlocksLevelsBelowIt() {
		string[] lines = Levels();
		Assert.Equal(new[] { "button level1 (131, 175, 140, 140)" }, Starting(lines, "button level"));
		Assert.Equal(11, Starting(lines, "button locked").Length);
		Assert.Equal(new[] { "pressed locked" }, Events(Run("click 150 400")));

		PlayerPrefs.SetInt("PlayedLevels", 5);
		lines = Levels();
		// Split(" (")[0] cuts off the rect, leaving only the button names. With 5 stored, four
		// open plus eight locked makes twelve.
		Assert.Equal(new[] { "button level1", "button level2", "button level3", "button level4" }, Starting(lines, "button level").Select(line => line.Split(" (")[0]));
		Assert.Equal(new[] { "button locked (131, 341, 140, 140)" }, Starting(lines, "button locked").Take(1));
		Assert.Equal(8, Starting(lines, "button locked").Length);
	}

	[Fact]
	public void StarStripsFollowTheStoredStars() {
		PlayerPrefs.SetInt("PlayedLevels", 5);
		PlayerPrefs.SetInt("Level1", 3);
		PlayerPrefs.SetInt("Level2", 2);
		PlayerPrefs.SetInt("Level3", 1);
		PlayerPrefs.SetInt("Level5", 3);
		// Stars 3, 2 and 1 are stored for levels one to three, and level four stores none, so it
		// gets star0. Level5's 3 draws no strip, since only four levels are open.
		Assert.Equal(new[] { "draw star3 (140, 270, 122, 37)", "draw star2 (346, 270, 122, 37)", "draw star1 (552, 270, 122, 37)", "draw star0 (758, 270, 122, 37)" },
			Starting(Levels(), "draw star"));
	}

	[Fact]
	public void OpenLevelButtonLoadsItsScene() {
		PlayerPrefs.SetInt("PlayedLevels", 13);
		Levels();
		Assert.Equal(new[] { "pressed level12", "sound btnsound", "spinner Large", "wait 2", "load Level12", "scene Level12" }, Events(Run("click 800 600")));
		// Level12 has no script here, so loading it stops the player.
		Assert.False(player.running);

		Levels();
		// Run calls Command directly, so the test goes on after running turned false.
		Assert.Equal(new[] { "pressed level1", "spinner Large", "load Level1", "scene Level1" }, Events(Run("set sound 2", "click 150 200")));
	}

	[Fact]
	public void BackButtonReturnsToTheMenu() {
		Levels();
		Assert.Equal(new[] { "pressed backbtn", "sound btnsound", "spinner Large", "wait 2", "load MainMenu", "scene MainMenu", "interstitial requested", "interstitial shown" },
			Events(Run("click 150 120")));
	}

	[Fact]
	public void CanvasIsScaledToTheScreen() {
		PlayerPrefs.SetInt("PlayedLevels", 13);
		string small = string.Join("\n", Open("MainMenu").Concat(Open("Levels")));
		Screen.width = 2048;
		Screen.height = 1536;
		string large = string.Join("\n", Open("MainMenu").Concat(Open("Levels")));
		// Doubles each integer that follows "(", "," or a space and comes before "," or ")", so
		// each rect doubles. For example, (661, 175, 363, 77) becomes (1322, 350, 726, 154).
		Assert.Equal(Regex.Replace(small, @"(?<=[(, ])\d+(?=[,)])", number => (2 * int.Parse(number.Value)).ToString()), large);

		// The press lands at twice a point inside the back button on the small screen, 135 110.
		// The next press, 1400 400, lies inside the doubled play rect.
		Assert.Equal(new[] { "pressed backbtn" }, Events(Run("click 270 220")).Take(1));
		Assert.Equal(new[] { "pressed play" }, Events(Run("click 1400 400")).Take(1));
	}
}
