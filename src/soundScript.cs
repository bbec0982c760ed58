/*
 * Plays the looping background music object and keeps it alive across scene loads, with its mute
 * state restored from the saved "musique" setting.
 */
using UnityEngine;

public class soundScript : MonoBehaviour {

	public AudioClip backgroundSound;
	AudioSource audioS;

	private void Awake () {
		if (PlayerPrefs.GetInt ("musique") == 0) {
			gameObject.GetComponent<AudioSource>().mute = false;
		} else if (PlayerPrefs.GetInt ("musique") == 1) {
			gameObject.GetComponent<AudioSource>().mute = true;
		}
	}

	// Use this for initialization
	void Start () {
		// Keeps the music from restarting or stopping when scenes change.
		DontDestroyOnLoad (gameObject);
		audioS = GetComponent<AudioSource>();
		audioS.clip = backgroundSound;
		audioS.Play();
	}
}
