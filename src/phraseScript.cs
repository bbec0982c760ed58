/*
 * Shows a random joke phrase when its scene starts. Each phrase is removed once shown, so none
 * repeats; the "non" button shows another and the other button returns to the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class phraseScript : MonoBehaviour {

	public Text txtPhrase;
	List<string> lst_phrase = new List<string>();

	void Start () {
		lst_phrase.Add ("Les 5 syptômes de la paresse : \n 1.__________");
		lst_phrase.Add ("Je prends les paris que c'est le même daltonien qui a créé le jambon blanc et le cordon bleu.");
		lst_phrase.Add ("La phrase suivant est vraie. \n La phrase précédente est fausse.");
		lst_phrase.Add ("Si tu tombe, c'est la chute et si tu chute, c'est la tombe.");
		lst_phrase.Add ("Si tous les cons étaient des sandwichs, plus personne n'aurait faim sur terre.");
		lst_phrase.Add ("A force de tomber sur des gens bizarres, quand on rencontre des gens normaux, on finit par trouver ça bizarre ...!!");
		lst_phrase.Add ("- T'es venu à moto ? \n - Non, j'ai un casque parce que je suis un Power Ranger connard.");
		int r = Random.Range (0, lst_phrase.Count);
		txtPhrase.text = lst_phrase [r];
		// Removing the shown phrase leaves 6 phrases for Contentnon to draw from.
		lst_phrase.RemoveAt (r);
	}
	public void Content () {
		SceneManager.LoadScene ("menu");
	}
	/// <summary>
	/// Trace: Start shows 1 of the 7 phrases, and six presses show the remaining 6. The seventh
	/// press finds the list empty and loads the menu.
	/// </summary>
	public void Contentnon () {
		if (lst_phrase.Count == 0) {
			SceneManager.LoadScene ("menu");
		} else {
			int r = Random.Range (0, lst_phrase.Count);
			txtPhrase.text = lst_phrase [r];
			lst_phrase.RemoveAt (r);
		}
	}
}
