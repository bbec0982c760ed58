/*
 * Drives the main menu: it swaps between the menu and options canvases, starts the game scene,
 * quits, and toggles background music. The music choice is saved in PlayerPrefs under "musique"
 * and shared with soundScript.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuScript : MonoBehaviour {

	public Canvas menuCanvas;
	public Canvas optionCanvas;
	bool OptionsMenu = false;
	public Text txtMusique;

	bool Musique = true;

	/// <summary>
	/// Key value 0, or a missing key, means music on; 1 means off. Any other value leaves Musique
	/// true and the label unchanged.
	/// </summary>
	private void Awake () {
		if (PlayerPrefs.GetInt ("musique") == 0) {
			Musique = true;
			txtMusique.text = "MUSIQUE : OUI";
		} else if (PlayerPrefs.GetInt ("musique") == 1) {
			Musique = false;
			txtMusique.text = "MUSIQUE : NON";
		}
	}

	// Use this for initialization
	void Start () {
		menuCanvas.gameObject.SetActive (true);
		optionCanvas.gameObject.SetActive (false);
	}


	/// <summary>
	/// Mutes or unmutes the AudioSource on the object named "sound" and saves the new state, so it
	/// persists across scene loads and sessions. Find throws if no such object exists.
	/// </summary>
	public void Musiques () {
		if (Musique == true) {
			GameObject.Find ("sound").GetComponent<AudioSource>().mute = true;
			Musique = false;
			PlayerPrefs.SetInt ("musique", 1);
			txtMusique.text = "MUSIQUE : NON";
		} else if (Musique == false) {
			GameObject.Find ("sound").GetComponent<AudioSource>().mute = false;
			Musique = true;
			PlayerPrefs.SetInt ("musique", 0);
			txtMusique.text = "MUSIQUE : OUI";
		}
	}

	public void Play () {
		SceneManager.LoadScene ("game");
	}

	/// <summary>
	/// The OptionsMenu flag tracks which canvas is showing, so one button both opens and closes the
	/// options.
	/// </summary>
	public void Options () {
		if (OptionsMenu == false) {
			menuCanvas.gameObject.SetActive (false);
			optionCanvas.gameObject.SetActive (true);
			OptionsMenu = true;
		} else if (OptionsMenu == true) {
			menuCanvas.gameObject.SetActive (true);
			optionCanvas.gameObject.SetActive (false);
			OptionsMenu = false;
		}
	}

	public void Leave () {
		Application.Quit ();
	}

}
