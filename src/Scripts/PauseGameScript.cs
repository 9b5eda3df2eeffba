/*
 * Pauses the game via the in-game menu's pause button, found through the tagged Refs object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseGameScript : MonoBehaviour {

	public void PauseGame (string msg){
		// Acts only while the menu is active and the button still shows its pause sprite.
		if (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().InGameMenu.activeSelf && GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs> ().InGameMenu.GetComponentInChildren<Btn_pause> ().transform.GetComponent<Image>().sprite == GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().InGameMenu.GetComponentInChildren<Btn_pause> ().pauseImage) {
			GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().InGameMenu.GetComponentInChildren<Btn_pause> ().pauseGame ();
		}

	}
}
