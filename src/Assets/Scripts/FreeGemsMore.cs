/*
 * Drives the free-gems button in the more-gems window. The button is fully opaque and interactable
 * only while a rewarded video is available. A press pauses the game, mutes two sounds, hides the
 * gems display and plays the ad. The callback restores all of that and rechecks availability. On
 * success it adds AdsManager.reward gems, refreshes the display and plays the add-coins animation.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;

public class FreeGemsMore : MonoBehaviour {
	private Button btn;
	
	private void Awake () {
		btn = GetComponentInChildren<Button>();
	}
	
	private void OnEnable () {
		updateButton();
	}
	
	private void updateButton() {
		if (MyAdsManager.Instance.IsAdsAvailable(eMyAdsTypes.REWARDED_VIDEO, "rewardedVideoZone")) {
			btn.interactable = true;
			// Alpha 255 when an ad is ready, 128 when none is.
			btn.image.color = new Color32(255,255,255,255);
		}
		else {
			btn.interactable = false;
			btn.image.color = new Color32(255,255,255,128);
		}
	}
	
	public void freeGems() {
		if (MyAdsManager.Instance.IsAdsAvailable(eMyAdsTypes.REWARDED_VIDEO, "rewardedVideoZone")) {
			Prime31.FlurryAnalytics.logEvent("Free gems (more window)", false);
			
			btn.interactable = false;
			
			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
			
			// Held in g so the callback later reaches the same gems display.
			GameObject g = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().gemsUpdate;
			
			g.SetActive(false);
			Time.timeScale = 0;
			Sounds.manager.GetComponent<Sounds>().GetComponents<AudioSource>()[35].mute = true;
			FadeLavaSound.manager.GetComponent<AudioSource>().mute = true;
			
			MyAdsManager.Instance.SetCallback((adtype, ret) =>
	       	{	
				Time.timeScale = 1;
				Sounds.manager.GetComponent<Sounds>().GetComponents<AudioSource>()[35].mute = false;
				FadeLavaSound.manager.GetComponent<AudioSource>().mute = false;
				g.SetActive(true);
				// Availability is checked again after each ad, so the button reflects whether
				// another ad is ready.
				updateButton();
				
				if (ret == true) {
					PlayerPrefs.SetInt("gems", (PlayerPrefs.GetInt("gems") + AdsManager.reward));
					
					PlayerPrefs.Save();
					
					g.GetComponent<GemsUpdate>().updateGems();
					g.transform.GetComponentInParent<Animator>().Play("gems_menu_addcoins", -1, 0);
						
				}
			});
			
			MyAdsManager.Instance.ShowAds(eMyAdsTypes.REWARDED_VIDEO, "rewardedVideoZone");
		}
	}	
}
