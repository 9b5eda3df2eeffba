/*
 * Leaves the end menu for character selection. It sets Btn_back_more.end and
 * PrizeMachineToMenu.status to 1 and locks this button. It then dismisses the end menu, stops
 * camera movement and sets CameraMovement.scaleTime to 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class btn_characters_end : MonoBehaviour {
	private Button btn;
	
	void Awake() {
		btn = GetComponent<Button> ();
	}
	
	void OnEnable() {
		btn.interactable = true;
	
	}

	public void characters() {
		Btn_back_more.end = 1;
		System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
		param.Add("Button", "Characters (End)");
		Prime31.FlurryAnalytics.logEvent("Button pressed", param);
		// btn is already this object's Button, so only this button is locked; the other end-menu
		// buttons stay interactable, unlike in Btn_spin.
		btn.gameObject.GetComponent<Button> ().interactable = false;
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource>()[0]);
		GameObject endMenu = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().EndMenu;
		PrizeMachineToMenu.status = 1;
		endMenu.transform.GetComponent<EndMenuSetup> ().disappear ();
		endMenu.transform.GetComponent<Animator> ().Play ("end_menu_disappear", -1, 0f);
		Camera.main.transform.GetComponent<CameraMovement> ().enabled = false;
		CameraMovement.scaleTime = 1f;
		// As in Btn_spin, camera y exactly 0 teleports at once with playNext "chars". Otherwise
		// "charsFast" is set and the circles and gems are sent off first.
		if (Camera.main.transform.position.y == 0) {
			CameraTeleport.playNext = "chars";
			Camera.main.transform.GetComponent<CameraTeleport> ().pNext ();
		} else {
			CameraTeleport.playNext = "charsFast";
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
