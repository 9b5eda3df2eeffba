/*
 * Handles the end-menu free-gems button when a Heyzap incentivized ad is ready. It locks every
 * end-menu button, pauses the game, mutes two sounds, hides the gems display and the end menu,
 * then shows a rewarded video through MyAdsManager. The callback undoes the pause, the mutes and
 * the hiding. On success it adds AdsManager.reward gems and shows the reward panel.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;
using UnityEngine.UI;

public class FreeGemsEnd : MonoBehaviour {
	private Button btn;
	
	private void Awake () {
		btn = GetComponentInChildren<Button>();
	}
	
	private void OnEnable () {
		// Re-enabled every time the object is shown, because freeGems disables it.
		btn.interactable = true;
	}
	
	public void freeGems() {
		if (Heyzap.HZIncentivizedAd.IsAvailable()) {
			// EndMenuSetup needs this counter to equal 5 before it offers the free-gems row again.
			AdsManager.skaitliukas = 0;
			
			foreach (Button b in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu.GetComponentsInChildren<Button>()) {
				b.interactable = false;
			}
			
			Prime31.FlurryAnalytics.logEvent("Button pressed", new Dictionary<string, string> {{"Button", "Free gems (end)"}}, false);
			
			btn.interactable = false;
			
			// A timeScale of 0 pauses the game while the ad plays; the callback sets it back to 1.
			Time.timeScale = 0;
			Sounds.manager.GetComponent<Sounds>().GetComponents<AudioSource>()[35].mute = true;
			FadeLavaSound.manager.GetComponent<AudioSource>().mute = true;
			
			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
			
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().gemsUpdate.SetActive(false);
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu.SetActive(false);				
					
			// The callback is registered before ShowAds is called.
			MyAdsManager.Instance.SetCallback((adtype, ret) =>
	       	{	
				Time.timeScale = 1;
				Sounds.manager.GetComponent<Sounds>().GetComponents<AudioSource>()[35].mute = false;
				FadeLavaSound.manager.GetComponent<AudioSource>().mute = false;
				GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().gemsUpdate.SetActive(true);
				GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu.SetActive(true);
				
				// Gems are granted only when ret is true, and PlayerPrefs.Save writes the new
				// total at once.
				if (ret == true) {
					PlayerPrefs.SetInt("gems", (PlayerPrefs.GetInt("gems") + AdsManager.reward));
					
					PlayerPrefs.Save();	
					GemsUpdate.showOldGems = true;	
					GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().Reward.SetActive(true);
						
				}
			});
			
			MyAdsManager.Instance.ShowAds(eMyAdsTypes.REWARDED_VIDEO, "rewardedVideoZone");	
			
		}
	}	
}
