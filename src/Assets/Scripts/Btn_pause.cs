/*
 * One button does two jobs, chosen by its current sprite. Before play (score zero or below, set in
 * OnEnable) it shows backImage, and a click returns to the main menu with player control disabled.
 * During play a click freezes Time.timeScale, pauses and mutes audio, hides this button and shows
 * fonas and unpauseButton. Btn_unpause undoes the pause branch step by step, so changes to one
 * side must be mirrored in the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_pause : MonoBehaviour {

	private Button btn;
	
	public GameObject tutorial;
	
	public GameObject tutorial_text;

	public GameObject unpauseButton;
	
	public GameObject unpause1;

	public GameObject fonas;
	
	public Sprite backImage;
	
	public Sprite pauseImage;

	void Awake() {
		btn = GetComponent<Button>();
	}

	void OnEnable() {
		if (Refs.score <= 0) {
			// This sets the sprite of the Btn_pause found under Refs.InGameMenu, using that
			// component's own backImage, not necessarily this instance's.
			GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().InGameMenu.GetComponentInChildren<Btn_pause> ().transform.GetComponent<Image>().sprite = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().InGameMenu.GetComponentInChildren<Btn_pause> ().backImage;
		}
		btn.interactable = true;
	}
	
	public void pauseGame() {
		// The sprite reference is the mode switch: backImage means pre-play, and any other sprite
		// takes the pause branch.
		if (GetComponent<Image> ().sprite == backImage) {
			System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
			param.Add("Button", "Back (pre-play)");
			Prime31.FlurryAnalytics.logEvent("Button pressed", param);
			GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().MainMenu.SetActive (true);
			GameObject.FindGameObjectWithTag ("P1").GetComponent<PlayerControl> ().enabled = false;
			// Scaling to zero hides the button while its GameObject stays active.
			GetComponent<RectTransform>().localScale = Vector3.zero;
			GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().InGameMenu.SetActive (false);
			GameObject mini = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().GemsMenu;
			mini.GetComponent<Animator> ().Play ("gems_menu_disappear", -1, 0f);
			GameObject main = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().MainMenu;
			main.SetActive (true);
			main.GetComponent<Animator> ().ResetTrigger ("dis");
			main.GetComponent<Animator> ().Play ("mainmenu_anim2", -1, 0f);
			GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ().Play ("char1_menu2", -1, 0f);
			GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ().ResetTrigger ("startGame");
			GameObject.FindGameObjectWithTag ("P1").GetComponent<PlayerControl> ().enabled = false;
		} else {
			// Clicks are ignored while already paused (timeScale 0) or after game over.
			if (Time.timeScale > 0 && PlayerControl.gameOverIs == false) {
				Sounds.manager.GetComponents<AudioSource> () [13].Pause ();
				Sounds.manager.GetComponents<AudioSource> () [14].Pause ();
				Sounds.manager.GetComponents<AudioSource> () [38].Pause ();

				System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
				param.Add("Button", "Pause");
				Prime31.FlurryAnalytics.logEvent("Button pressed", param);
				// Alpha 0 makes the image invisible; Btn_unpause restores alpha 255.
				GetComponent<Image>().color = new Color32(255, 255, 255, 0);
				btn.interactable = false;
				if (Sounds.manager.GetComponents<AudioSource>()[35].mute == false) {
					Sounds.manager.GetComponents<AudioSource>()[35].mute = true;
				}
				FadeLavaSound.manager.GetComponent<AudioSource>().enabled = false;
				Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource> () [36]);
				gameObject.SetActive (false);
				// This object is already inactive here, so the button cannot be clicked again
				// until unpausing turns it back on.
				Time.timeScale = 0;
				fonas.SetActive(true);
				unpauseButton.SetActive(true);
			}
		}
	}

}
