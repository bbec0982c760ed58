/*
 * Runs the yes/no question round: Start fills a pool of questions, draws 20 of them at random, and
 * shows a fixed opening question. Each answer button calls reponceOui or reponceNon, which count
 * the answer, lock input for 0.2 s and show the next drawn question. When the drawn list is empty,
 * the next answer loads the "phrase" scene. A one-time timed tutorial runs on first launch and
 * shares the canPlay flag with the answer handlers, so answers are ignored while it plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gameScript : MonoBehaviour {
	public Text txtQuestion;
	int nbQuestion = 0;
	int nbOui = 0;
	int nbNon = 0;

	[Header ("Tutoriel")]
	public Canvas tutoCanvas;
	public Image imgBackgroundTuto;
	public Image imgQuestionTuto;
	public Text txtQuestionTuto;
	public Text txtThanksTuto;
	public Button btnOuiTuto;
	public Button btnNonTuto;

	List<string> lst_question = new List<string>();
	List<string> lst_question_allow = new List<string>();

	/// <summary>
	/// Gate shared by the answer handlers, timeCanPlay and tutoriel; while false, button presses do
	/// nothing.
	/// </summary>
	bool canPlay = true;



	// Use this for initialization
	void Start () {
		tutoCanvas.gameObject.SetActive (false);
		// GetInt returns 0 for a missing key, so the tutorial runs on the first launch only. The
		// key is set before the coroutine starts, so quitting mid-tutorial skips it next time.
		if (PlayerPrefs.GetInt ("played") == 0) {
			PlayerPrefs.SetInt ("played", 1);
			StartCoroutine ("tutoriel");
		}
		// The opening question is not taken from the pool, so with 20 drawn questions a round
		// takes 21 answers.
		txtQuestion.text = "Es-tu sérieux ?";
		lst_question.Add ("Es-tu raciste ?");
		lst_question.Add ("Es-tu beau ?");
		lst_question.Add ("Es-tu intelligent ?");
		lst_question.Add ("Es-tu gentil ?");
		lst_question.Add ("As-tu des lunettes ?");
		lst_question.Add ("Tu aimes mon créateur ?");
		lst_question.Add ("Quelles Drangon Ball as-tu ?");
		lst_question.Add ("As-tu des chausettes ?");
		lst_question.Add ("Es-tu beauf ?");
		lst_question.Add ("Es-tu con ?");
		lst_question.Add ("Es-tu un héro ?");
		lst_question.Add ("Ces questions t'énerve ?");
		lst_question.Add ("Es-tu bon nageur ?");
		lst_question.Add ("Es-tu alcoolique ?");
		lst_question.Add ("Es-tu humain ?");
		lst_question.Add ("Vies-tu à Konoha ?");
		lst_question.Add ("Es-tu grand ?");
		lst_question.Add ("Es-tu loyale ?");
		lst_question.Add ("Es-tu nazi ?");
		lst_question.Add ("Tu t'aimes ? ?");
		lst_question.Add ("Es-tu bleu ?");
		lst_question.Add ("As-tu un frère ?");
		lst_question.Add ("Es-tu jeune ?");
		lst_question.Add ("Aime tu le nord ?");
		lst_question.Add ("Es-tu mangeable ?");
		lst_question.Add ("Es-tu étudiant ?");
		lst_question.Add ("Aimes tu le chocolat ?");
		lst_question.Add ("As-tu un sabre laser ?");
		lst_question.Add ("Es-tu riche ?");
		lst_question.Add ("Quel age as-tu ?");
		lst_question.Add ("Es-tu en train de dormir ?");
		lst_question.Add ("Connais-tu Marcs Lavoine ?");
		// Must run after the pool is filled, because pickQuestion draws from lst_question.
		pickQuestion ();
	}



	public void reponceOui (){
		if (canPlay == true) {
			nbOui = nbOui + 1;
			// Starting the 0.2 s lock before loading the next question stops a double tap from
			// skipping a question.
			StartCoroutine ("timeCanPlay");
			loadQuestion ();
		}
	}
	public void reponceNon (){
		if (canPlay == true) {
			nbNon = nbNon + 1;
			StartCoroutine ("timeCanPlay");
			loadQuestion ();
		}
	}
	void loadQuestion (){
		// Trace: the drawn list starts with 20 entries and each answer removes one. After the 20th
		// answer it is empty, so the 21st answer loads the scene instead of showing a question.
		if (lst_question_allow.Count == 0) {
			SceneManager.LoadScene ("phrase");
		} else {
			// The integer Range excludes its upper bound, so r is always a valid index; removing
			// the entry afterwards means no question repeats.
			int r = Random.Range (0, lst_question_allow.Count);
			txtQuestion.text = lst_question_allow [r];
			lst_question_allow.RemoveAt (r);
		}
	}
	/// <summary>
	/// Moves one random question per call and recurses until 20 have been moved. The pool has 32
	/// entries, so 12 stay unused. A pool with fewer than 20 entries would make Range return 0 on
	/// an empty list, and the indexing would then throw.
	/// </summary>
	void pickQuestion (){
		if (nbQuestion < 20) {
			nbQuestion = nbQuestion + 1;
			int r = Random.Range (0, lst_question.Count);
			lst_question_allow.Add (lst_question [r]);
			lst_question.RemoveAt (r);
			pickQuestion ();
		}
	}

	/// <summary>
	/// Clears canPlay, then sets it back to true after 0.2 s of scaled game time.
	/// </summary>
	IEnumerator timeCanPlay () {
		canPlay = false;
		yield return new WaitForSeconds (0.2f);
		canPlay = true;
	}

	/// <summary>
	/// Timed tutorial, about 15.3 s in total, with answers blocked the whole time; each step
	/// reveals or hides one element in sequence.
	/// </summary>
	IEnumerator tutoriel () {
		canPlay = false;
		tutoCanvas.gameObject.SetActive (true);
		imgBackgroundTuto.gameObject.SetActive (true);
		imgQuestionTuto.gameObject.SetActive (false);
		txtQuestionTuto.gameObject.SetActive (false);
		txtThanksTuto.gameObject.SetActive (false);
		btnOuiTuto.gameObject.SetActive (false);
		btnNonTuto.gameObject.SetActive (false);
	

		yield return new WaitForSeconds (0.5f);
		imgQuestionTuto.gameObject.SetActive (true);

		yield return new WaitForSeconds (0.5f);
		txtQuestionTuto.gameObject.SetActive (true);

		yield return new WaitForSeconds (5f);
		txtQuestionTuto.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		imgQuestionTuto.gameObject.SetActive (false);

		yield return new WaitForSeconds (1f);
		btnOuiTuto.gameObject.SetActive (true);

		yield return new WaitForSeconds (0.7f);
		btnNonTuto.gameObject.SetActive (true);

		yield return new WaitForSeconds (3f);
		btnOuiTuto.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		btnNonTuto.gameObject.SetActive (false);

		yield return new WaitForSeconds (1f);
		txtThanksTuto.gameObject.SetActive (true);

		yield return new WaitForSeconds (3f);
		txtThanksTuto.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		tutoCanvas.gameObject.SetActive (false);

		// Input is re-enabled only here, after the last element is hidden.
		canPlay = true;
	}
}
