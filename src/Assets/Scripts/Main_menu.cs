/*
 * Shows the best score when enabled and asks MyAdsManager for an interstitial image or video ad.
 * playNext acts on the static next string. "more" hides this menu and shows the More and Gems
 * menus. "start" shows the in-game menu, fires the player's startGame trigger, enables
 * PlayerControl and its tutorial objects and shows the gems menu. It also sets the pause button's
 * image to its backImage. "chars" shows the characters and gems menus and leaves this one open.
 * "tutoral", spelled that way, hides this menu and shows the tutorial. Any other value does
 * nothing.
 */
using UnityEngine;

public class Main_menu : MonoBehaviour {

	
	public static string next;
	public UnityEngine.UI.Text best;

	void OnEnable () {
		// Concatenation with an empty string turns the int into text; with no saved best it shows
		// 0.
		best.text = string.Empty + PlayerPrefs.GetInt ("best");

		UnityEngine.UI.MyAdsManager.Instance.ShowAds(UnityEngine.UI.eMyAdsTypes.InterstitialImageVideoAd, string.Empty);
		
	}
	
	public void playNext(){
		if (next == "more") {
			this.gameObject.SetActive(false);
			GameObject mtmenu=GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().MoreMenu;
			GameObject gmmenu=GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().GemsMenu;
			mtmenu.SetActive(true);
			mtmenu.GetComponent<Animator>().Play("more_menu_appear",-1,0.0f);
			gmmenu.SetActive(true);
			gmmenu.GetComponent<Animator>().Play("gems_menu_appear",-1,0.0f);
		}
		else if (next == "start"){
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().InGameMenu.SetActive(true);
			GameObject player=GameObject.FindGameObjectWithTag("Player");
			player.GetComponent<Animator>().SetTrigger("startGame");
			GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().enabled=true;

			GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().tutorial.SetActive(true);
			GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().tutorial_text.SetActive(true);
			// The tutorial text is active but scaled to zero, so it starts out invisible.
			GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().tutorial_text.GetComponent<RectTransform>().localScale=Vector3.zero;
			GameObject gmmenu1=GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().GemsMenu;
			gmmenu1.SetActive(true);
			gmmenu1.GetComponent<Animator>().Play("gems_menu_appear",-1,0.0f);
			GameObject ignmenu=GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().InGameMenu;
			ignmenu.GetComponent<Animator>().Play("in_game_menu_appear",-1,0.0f);
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().InGameMenu.GetComponentInChildren<Btn_pause>().transform.GetComponent<UnityEngine.UI.Image>().sprite=GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().InGameMenu.GetComponentInChildren<Btn_pause>().backImage;
		}
		else if (next == "chars"){
			GameObject charmenu=GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharactersMenu;
			charmenu.SetActive(true);
			GameObject gmmenu1=GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().GemsMenu;
			gmmenu1.SetActive(true);
			gmmenu1.GetComponent<Animator>().Play("gems_menu_appear",-1,0.0f);
		}
		else if (next == "tutoral"){
			this.gameObject.SetActive(false);
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().TutorialMenu.SetActive(true);
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().TutorialMenu.GetComponent<Animator>().Play("tutorial_menu_appear",-1,0.0f);
		}
	}
}
