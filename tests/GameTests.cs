using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class: the engine's state is static, so these run one at a time.
public class GameTests {
	public GameTests () {
		// A fresh empty file per test, so "played" and "musique" read as 0 until a test sets them.
		PlayerPrefs.path = Path.GetTempFileName ();
	}

	static void Run (float seconds) {
		// Frames of 0.25 s, which floats hold exactly: Run (0.5f) is two frames, Run (0.25f) one.
		for (float t = 0; t < seconds; t += 0.25f) Player.Frame (0.25f);
	}

	static void Click (string button) {
		Assert.True (Player.Click (button), button + " is not visible");
	}

	static string Text (string name) => GameObject.Find (name).GetComponent<Text> ().text;

	static AudioSource Sound () => GameObject.Find ("sound").GetComponent<AudioSource> ();

	/// <summary>From a new launch to the menu.</summary>
	static void LaunchToMenu () {
		Program.Launch ();
		// The splash is still up after one frame and gives way to the menu on the second.
		Run (0.5f);
	}

	/// <summary>From the menu, play and answer all 21 questions.</summary>
	static void PlayToPhrase () {
		Click ("play");
		// A scene change takes effect at the end of a frame, so each click that leaves a scene
		// needs one.
		Run (0.25f);
		// The first question plus 20 more; the 21st answer leads to the phrase scene. The tutorial
		// must be off, or answers are blocked.
		for (int i = 0; i < 21; i++) {
			Click ("oui");
			Run (0.25f);
		}
		Assert.Equal ("phrase", Player.scene);
	}

	[Fact]
	public void SplashOpensTheMenuAndKeepsTheMusic () {
		Program.Launch ();
		Run (0.25f);
		Assert.Equal ("wait", Player.scene);
		Run (0.25f);
		Assert.Equal ("menu", Player.scene);
		Assert.True (Sound ().isPlaying);
		Assert.False (Sound ().mute);
	}

	[Fact]
	public void MenuTogglesOptionsPlaysAndLeaves () {
		LaunchToMenu ();
		Click ("options");
		Assert.Null (GameObject.Find ("menuCanvas"));
		Assert.NotNull (GameObject.Find ("optionCanvas"));
		Click ("options");
		Assert.NotNull (GameObject.Find ("menuCanvas"));
		Assert.Null (GameObject.Find ("optionCanvas"));
		Click ("leave");
		Assert.True (Player.quit);
		Click ("play");
		Run (0.25f);
		Assert.Equal ("game", Player.scene);
	}

	[Fact]
	public void MusicSwitchIsSavedForTheNextLaunch () {
		LaunchToMenu ();
		Click ("options");
		Click ("musique");
		Assert.True (Sound ().mute);
		Assert.Equal (1, PlayerPrefs.GetInt ("musique"));
		Assert.Equal ("MUSIQUE : NON", Text ("txtMusique"));

		Program.Launch ();
		// Checked before any frame: the saved mute is already applied by the load itself.
		Assert.True (Sound ().mute);
		Run (0.5f);
		Click ("options");
		Assert.Equal ("MUSIQUE : NON", Text ("txtMusique"));
		Click ("musique");
		Assert.False (Sound ().mute);
		Assert.Equal (0, PlayerPrefs.GetInt ("musique"));
		Assert.Equal ("MUSIQUE : OUI", Text ("txtMusique"));
	}

	[Fact]
	public void GameShowsTwentyDistinctQuestionsThenThePhrase () {
		PlayerPrefs.SetInt ("played", 1);
		LaunchToMenu ();
		Click ("play");
		Run (0.25f);
		Assert.Equal ("Es-tu sérieux ?", Text ("txtQuestion"));
		var seen = new HashSet<string> ();
		for (int i = 0; i < 20; i++) {
			Click ("oui");
			var question = Text ("txtQuestion");
			// A second answer before a frame passes must leave the question unchanged.
			Click ("non");
			Assert.Equal (question, Text ("txtQuestion"));
			seen.Add (question);
			Run (0.25f);
		}
		Assert.Equal (20, seen.Count);
		Assert.DoesNotContain ("Es-tu sérieux ?", seen);
		Assert.Equal ("game", Player.scene);
		Click ("non");
		Run (0.25f);
		Assert.Equal ("phrase", Player.scene);
	}

	[Fact]
	public void TutorialBlocksAnswersOnTheFirstLaunchOnly () {
		LaunchToMenu ();
		Click ("play");
		Run (0.25f);
		Run (15f);
		Assert.NotNull (GameObject.Find ("tutoCanvas"));
		Click ("oui");
		Assert.Equal ("Es-tu sérieux ?", Text ("txtQuestion"));
		Run (1f);
		Assert.Null (GameObject.Find ("tutoCanvas"));
		Click ("oui");
		Assert.NotEqual ("Es-tu sérieux ?", Text ("txtQuestion"));

		// Same prefs file, so this launch sees that the game was already played.
		LaunchToMenu ();
		Click ("play");
		Run (0.25f);
		Assert.Null (GameObject.Find ("tutoCanvas"));
		Click ("oui");
		Assert.NotEqual ("Es-tu sérieux ?", Text ("txtQuestion"));
	}

	[Fact]
	public void JokeScreenShowsEachSentenceOnceThenTheMenu () {
		PlayerPrefs.SetInt ("played", 1);
		LaunchToMenu ();
		PlayToPhrase ();
		var seen = new HashSet<string> { Text ("txtPhrase") };
		// Six clicks show the other six of seven sentences; the seventh click returns to the menu.
		for (int i = 0; i < 6; i++) {
			Click ("contentnon");
			seen.Add (Text ("txtPhrase"));
		}
		Assert.Equal (7, seen.Count);
		Click ("contentnon");
		Run (0.25f);
		Assert.Equal ("menu", Player.scene);

		PlayToPhrase ();
		Click ("content");
		Run (0.25f);
		Assert.Equal ("menu", Player.scene);
	}
}
