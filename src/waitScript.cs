/*
 * Waits half a second of game time, then loads the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class waitScript : MonoBehaviour {
	void Start () {
		StartCoroutine ("loading");
	}
	IEnumerator loading () {
		yield return new WaitForSeconds (.5f);
		SceneManager.LoadScene ("menu");
	}
}
