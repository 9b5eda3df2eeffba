/*
 * With enough gems, spends AdsManager.unlockCost from the end menu to head to the prize machine.
 * It locks the end-menu buttons, deducts and saves the gems, refreshes the gems display and sets
 * CameraTeleport.playNext to "prize_machine". It then dismisses the end menu and stops camera
 * movement. The next step depends on the camera's height.
 */
using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;

public class Btn_spin : MonoBehaviour {

	private Button btn;

	public Animator endWindow;

	public Animator gems;
	
	void Awake() {
		btn = GetComponentInChildren<Button>();
	}
	
	void OnEnable() {
		btn.interactable = true;
	}
	
	public void spin() {
		// With too few gems nothing happens at all. Equal to the cost is enough: 100 gems at a
		// cost of 100 leaves 0.
		if (PlayerPrefs.GetInt ("gems") >= AdsManager.unlockCost) {
			Button[] endButtons = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().EndMenu.GetComponentsInChildren<Button> ();
			foreach (Button b in endButtons) {
				b.interactable = false;
			}
			System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string> ();
			param.Add ("Button", "Spin");
			Prime31.FlurryAnalytics.logEvent ("Button pressed", param);
			btn.interactable = false;
			// This is 0 here, while Btn_spin_select and btn_characters_end set it to 1.
			PrizeMachineToMenu.status = 0;
			PlayerPrefs.SetInt ("gems", PlayerPrefs.GetInt ("gems") - AdsManager.unlockCost);
			PlayerPrefs.Save ();
			Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource> () [0]);
			GameObject gemsMini = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().gemsUpdate;
			gemsMini.GetComponent<GemsUpdate> ().updateGems ();
			gemsMini.transform.GetComponentInParent<Animator> ().Play ("gems_menu_addgemsnosound", -1, 0f);
			GameObject endMenu = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().EndMenu;
			CameraTeleport.playNext = "prize_machine";
			endMenu.transform.GetComponent<EndMenuSetup> ().disappear ();
			endMenu.transform.GetComponent<Animator> ().Play ("end_menu_disappear", -1, 0f);
			Camera.main.transform.GetComponent<CameraMovement> ().enabled = false;
			CameraMovement.scaleTime = 1f;
			// At camera y exactly 0, the teleport runs at once through pNext. Otherwise every
			// circle in SpawnCircles gets the move-out component that matches its tag (OneLine,
			// MultipleLine or anything else), and every Gem plays its disappear animation.
			if (Camera.main.transform.position.y == 0) {
				Camera.main.transform.GetComponent<CameraTeleport> ().pNext ();
			} else {
				foreach (GameObject g in GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles> ().circles) {
					if (g.tag == "OneLine") {
						g.GetComponent<MoveOutLine> ().enabled = true;
					} else if (g.tag == "MultipleLine") {
						g.GetComponent<MoveOutMultipleLine> ().enabled = true;
					} else {
						g.GetComponent<MoveOut> ().enabled = true;
					}
				}
				foreach (GameObject r in GameObject.FindGameObjectsWithTag("Gem")) {
					r.GetComponentInChildren<Animator> ().Play ("gem_disappear", -1, 0f);
				}
			}
		}
	}
}
