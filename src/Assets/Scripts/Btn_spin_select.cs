/*
 * The character-menu spin button is visible and clickable only while gems cover
 * AdsManager.unlockCost, checked on each enable and again after spending. spin deducts the cost
 * and sets Btn_back_more.status and PrizeMachineToMenu.status to 1. It then refreshes the gems
 * display and fires "dis" on the parent's animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_spin_select : MonoBehaviour {

	private Button btn;
	
	public Animator gems;
	
	void Awake() {
		btn = GetComponent<Button> ();
	}

	void OnEnable() {
		updateButton ();
	}

	private void updateButton() {
		if (PlayerPrefs.GetInt("gems") >= AdsManager.unlockCost) {
			// The image is hidden as well as the button disabled, so it disappears instead of
			// showing a disabled state.
			btn.image.enabled = true;
			btn.interactable = true;
		} else {
			btn.image.enabled = false;
			btn.interactable = false;
		}
	}
	
	public void spin() {
		if (PlayerPrefs.GetInt("gems") >= AdsManager.unlockCost) {
			Button[] characterButtons = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharactersMenu.GetComponentsInChildren<Button>();
			foreach (Button b in characterButtons) {
				b.interactable = false;
			}
			System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
			param.Add("Button", "Spin (select)");
			Prime31.FlurryAnalytics.logEvent("Button pressed", param);
			btn.interactable = false;
			Btn_back_more.status = 1;
			PrizeMachineToMenu.status = 1;
			PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - AdsManager.unlockCost);
			PlayerPrefs.Save ();
			// Rechecking after the deduction hides the button if the remaining gems fall below the
			// cost.
			updateButton ();
			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
			GameObject gemsMini = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().gemsUpdate;
			gemsMini.GetComponent<GemsUpdate>().updateGems();
			gemsMini.transform.GetComponentInParent<Animator>().Play("gems_menu_addgemsnosound", -1, 0f);
			gameObject.transform.parent.GetComponent<Animator>().SetTrigger("dis");
		}
	}
}
