/*
 * Keeps the "mute" PlayerPrefs flag and this button's sprite in step. Start and each toggleMute
 * call pick the sprite from the stored value. toggleMute also flips the flag, stops or starts the
 * looping sources it controls, and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_mute : MonoBehaviour {
	// Use this for initialization
	void Start () {
		updateButton ();
	}
	
	public Sprite muteOn;
	public Sprite muteOff;
	private void updateButton() {
		// Any stored value of zero or below counts as sound on, including the default 0 when the
		// key was never written.
		if (PlayerPrefs.GetInt ("mute") <= 0) {
			GetComponent<Image> ().sprite = muteOff;
		} else {
			GetComponent<Image> ().sprite = muteOn;
		}
	}
	
	public void toggleMute() {
		// The click sound is requested before the flag changes, so it goes out under the old mute
		// state.
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource>()[0]);
		if (PlayerPrefs.GetInt ("mute") <= 0) {
			System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
			param.Add("Button", "Mute ON");
			Prime31.FlurryAnalytics.logEvent("Button pressed", param);
			PlayerPrefs.SetInt ("mute", 1);
			if (Sounds.manager.GetComponents<AudioSource>()[35].isPlaying) {
				Sounds.manager.GetComponents<AudioSource>()[35].Stop();
			}
			FadeLavaSound.manager.GetComponent<AudioSource>().enabled = false;
		} else {
			System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
			param.Add("Button", "Mute OFF");
			Prime31.FlurryAnalytics.logEvent("Button pressed", param);
			PlayerPrefs.SetInt ("mute", 0);
			if (Sounds.manager.GetComponents<AudioSource>()[35].isPlaying == false) {
				Sounds.manager.GetComponents<AudioSource>()[35].Play();
			}
			FadeLavaSound.manager.GetComponent<AudioSource>().enabled = true;
		}
		// Save writes the change immediately, and updateButton then reads the new value so the
		// sprite matches it.
		PlayerPrefs.Save ();
		updateButton ();
	}
}
