/*
 * Starts a run from the main menu. It locks every main-menu button, resets Refs.elevators and
 * Refs.lastCircle, and increments AdsManager.skaitliukas. It then copies the character layout from
 * CharSelect onto the P1 player and raises sorting orders for the selected character. Finally it
 * triggers the menu's "dis" animation and sets Main_menu.next to "start".
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_play : MonoBehaviour {

	private Button btn;
	
	void Awake() {
		btn = GetComponent<Button>();
	}
	
	void OnEnable() {
		btn.interactable = true;
	
	}
	
	public void startGame() {
		Button[] mainButtons = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().MainMenu.GetComponentsInChildren<Button> ();
		foreach (Button b in mainButtons) {
			b.interactable = false;
		}
		Refs.elevators = 0;
		Refs.lastCircle = string.Empty;

		AdsManager.skaitliukas++;

		System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
		param.Add("Button", "Play");
		Prime31.FlurryAnalytics.logEvent("Button pressed", param);
		btn.interactable = false;
		// The first child of P1 and the first child of CharSelect are walked in parallel by index,
		// so both must list characters in the same order with the same child counts. For each
		// character, child 0 and every child of child 1 take the matching local position.
		for (int i = 0; i < GameObject.FindGameObjectWithTag ("P1").transform.GetChild (0).childCount; i++) {
			GameObject.FindGameObjectWithTag ("P1").transform.GetChild (0).GetChild (i).GetChild (0).transform.localPosition = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().CharSelect.transform.GetChild (0).GetChild (i).GetChild (0).transform.localPosition;
			for (int j=0; j<GameObject.FindGameObjectWithTag ("P1").transform.GetChild (0).GetChild (i).GetChild(1).childCount; j++) {
				GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(i).GetChild(1).GetChild(j).transform.localPosition = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().CharSelect.transform.GetChild (0).GetChild (i).GetChild (1).GetChild (j).transform.localPosition;
			}
		}

		GameObject player = GameObject.FindGameObjectWithTag ("P1");
		// The "selected" pref indexes the character, and a missing key gives 0, the first one.
		// When child 1 holds more than one part, the branch below needs at least three, since it
		// touches indexes 1 and 2 and sets both to 23, behind 24 and 25.
		player.transform.GetChild (0).GetChild (PlayerPrefs.GetInt("selected")).GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 24;
		player.transform.GetChild (0).GetChild (PlayerPrefs.GetInt("selected")).GetChild (1).GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 25;
		if (player.transform.GetChild (0).GetChild (PlayerPrefs.GetInt("selected")).GetChild (1).childCount > 1) {
			player.transform.GetChild (0).GetChild (PlayerPrefs.GetInt("selected")).GetChild (1).GetChild (1).GetComponent<SpriteRenderer> ().sortingOrder = 23;
			player.transform.GetChild (0).GetChild (PlayerPrefs.GetInt("selected")).GetChild (1).GetChild (2).GetComponent<SpriteRenderer> ().sortingOrder = 23;
		}

		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource>()[0]);

		GameObject mainMenu = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().MainMenu;
		mainMenu.GetComponent<Animator> ().ResetTrigger ("app");
		mainMenu.GetComponent<Animator> ().SetTrigger ("dis");
		Main_menu.next = "start";
	}
}
