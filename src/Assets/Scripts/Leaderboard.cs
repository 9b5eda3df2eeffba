/*
 * Logs the press and plays the click. It shows the Play Games Services leaderboards when signed
 * in, and otherwise starts sign-in without showing them in this call.
 */
using UnityEngine;
using UnityEngine.UI;

public class Leaderboard : MonoBehaviour {
	private Button btn;
	
	void Awake() {
		btn = GetComponent<Button> ();
	}

	void OnEnable() {
		btn.interactable = true;
	
	}
	
	public void leaderboard() {
		System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
		param.Add("Button", "Leaderboard");
		Prime31.FlurryAnalytics.logEvent("Button pressed", param);
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource>()[0]);
		if (Prime31.PlayGameServices.isSignedIn ()) {
			Prime31.PlayGameServices.showLeaderboards ();
		} else {
			Prime31.PlayGameServices.authenticate ();
		}
	}
}
