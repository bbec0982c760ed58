// The start: plays the host's part on the Unity stand-in in stubs/. It builds the four scenes in code,
// runs frames in real time, prints the screen when it changes and clicks the buttons named on standard input.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders of the four scenes by name. Player.Load runs Awake then Start only on the scripts a
/// builder creates, so every script of a scene must be added here.
/// </summary>
public static class Program {
	public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action> {
		["wait"] = () => {
			Add<waitScript> ("waitScript");
			var sound = new GameObject ("sound");
			sound.AddComponent<AudioSource> ();
			sound.AddComponent<soundScript> ().backgroundSound = new AudioClip ();
		},
		["menu"] = () => {
			var menu = Add<menuScript> ("menuScript");
			menu.menuCanvas = Add<Canvas> ("menuCanvas");
			AddButton ("play", menu.Play, menu.menuCanvas);
			AddButton ("leave", menu.Leave, menu.menuCanvas);
			menu.optionCanvas = Add<Canvas> ("optionCanvas");
			menu.txtMusique = Add<Text> ("txtMusique", menu.optionCanvas);
			AddButton ("musique", menu.Musiques, menu.optionCanvas);
			// No parent, so "options" stays visible whichever canvas is hidden, and clicking it
			// again switches back.
			AddButton ("options", menu.Options);
		},
		["game"] = () => {
			var game = Add<gameScript> ("gameScript");
			game.txtQuestion = Add<Text> ("txtQuestion");
			AddButton ("oui", game.reponceOui);
			AddButton ("non", game.reponceNon);
			var tuto = game.tutoCanvas = Add<Canvas> ("tutoCanvas");
			game.imgBackgroundTuto = Add<Image> ("imgBackgroundTuto", tuto);
			game.imgQuestionTuto = Add<Image> ("imgQuestionTuto", tuto);
			game.txtQuestionTuto = Add<Text> ("txtQuestionTuto", tuto);
			game.txtThanksTuto = Add<Text> ("txtThanksTuto", tuto);
			// No click action: clicking these is accepted but does nothing.
			game.btnOuiTuto = AddButton ("btnOuiTuto", null, tuto);
			game.btnNonTuto = AddButton ("btnNonTuto", null, tuto);
		},
		["phrase"] = () => {
			var phrase = Add<phraseScript> ("phraseScript");
			phrase.txtPhrase = Add<Text> ("txtPhrase");
			AddButton ("content", phrase.Content);
			AddButton ("contentnon", phrase.Contentnon);
		},
	};

	static T Add<T> (string name, Component parent = null) where T : Component, new () =>
		new GameObject (name, parent?.gameObject).AddComponent<T> ();

	static Button AddButton (string name, System.Action onClick, Component parent = null) {
		var button = Add<Button> (name, parent);
		button.onClick = onClick;
		return button;
	}

	public static void Launch () { Player.Launch (scenes, "wait"); }

	/// <summary>
	/// Follows creation order in Player.objects and takes only the first component of that type on
	/// each object.
	/// </summary>
	static IEnumerable<T> Visible<T> () => Player.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<T> ()).Where (c => c != null);

	static string Buttons () => "buttons: " + string.Join (" ", Visible<Button> ().Select (b => b.gameObject.name));

	public static string Screen () {
		var music = GameObject.Find ("sound").GetComponent<AudioSource> ();
		// A Text with an empty string is shown by its object name, so it still appears.
		return string.Join ("\n", new[] { "== " + Player.scene + " ==" }
			.Concat (Visible<Text> ().Select (t => t.text == "" ? t.gameObject.name : t.text))
			.Concat (Visible<Image> ().Select (i => "[" + i.gameObject.name + "]"))
			.Append (Buttons ())
			.Append ("music: " + (music.isPlaying && !music.mute ? "playing" : "muted")));
	}

	static void Main () {
		var typed = new ConcurrentQueue<string> ();
		bool ended = false;
		// ReadLine blocks, so input is read on its own thread while frames keep running.
		new Thread (() => {
			for (string line; (line = System.Console.ReadLine ()) != null;) typed.Enqueue (line);
			// Set only after the last line is queued, so the main loop cannot stop with typed
			// clicks still unread.
			Volatile.Write (ref ended, true);
		}) { IsBackground = true }.Start ();

		Launch ();
		var clock = Stopwatch.StartNew ();
		double last = 0;
		string shown = null;
		while (!Player.quit) {
			while (typed.TryDequeue (out var line))
				if (!Player.Click (line.Trim ())) System.Console.WriteLine (Buttons ());
			// Delta comes from the stopwatch, so game time follows real time even when a frame
			// runs late.
			Thread.Sleep (20);
			double now = clock.Elapsed.TotalSeconds;
			Player.Frame ((float) (now - last));
			last = now;
			var screen = Screen ();
			if (screen != shown) System.Console.WriteLine (shown = screen);
			// Stops only once input has ended and every queued click has run through a frame.
			if (Volatile.Read (ref ended) && typed.IsEmpty) break;
		}
	}
}
