/*
 * Undoes Btn_pause's pause branch, and only acts while timeScale is zero or below. It unmutes the
 * source muted there, unpauses the three paused sources, plays a sound and restores timeScale to
 * 1. It then hides fonas, shows the pause button at full alpha and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_unpause : MonoBehaviour {

	public GameObject fonas;
	public GameObject pauseButton;

	private Button btn;
	
	void Awake() {
		btn = GetComponent<Button>();
	}
	
	void OnEnable() {
		btn.interactable = true;
	}
	
	public void unpauseGame() {
		if (Time.timeScale <= 0) {
			System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
			param.Add("Button", "Unpause");
			Prime31.FlurryAnalytics.logEvent("Button pressed", param);
			btn.interactable = false;
			if (Sounds.manager.GetComponents<AudioSource>()[35].mute == true) {
				Sounds.manager.GetComponents<AudioSource>()[35].mute = false;
			}
			// Pausing disabled the FadeLavaSound source regardless of the mute pref, so it comes
			// back only when mute is off.
			if (PlayerPrefs.GetInt("mute") <= 0) {
				FadeLavaSound.manager.GetComponent<AudioSource>().enabled = true;
			}
			Sounds.manager.GetComponents<AudioSource>()[13].UnPause();
			Sounds.manager.GetComponents<AudioSource>()[14].UnPause();
			Sounds.manager.GetComponents<AudioSource>()[38].UnPause();
			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[37]);
			Time.timeScale = 1;
			fonas.SetActive (false);
			pauseButton.SetActive(true);
			pauseButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
			gameObject.SetActive(false);
		}
	}
}
