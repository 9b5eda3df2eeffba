/*
 * Sets up ads, analytics, billing and Play Games at startup and handles Heyzap ad events. Awake
 * writes the background texture to persistent storage as DrillUp.png when that file is not already
 * there, caps the frame rate at 60 and authenticates. Start copies two menu objects from Refs into
 * static fields, registers listeners, starts Heyzap and prefetches a rewarded ad. It shows a
 * bottom banner only while the "ads" pref is 0 or less, then logs the language and writes "ads" as
 * 1. The listeners pause time and mute the game audio while an ad is on screen, then restore both.
 */
using UnityEngine;
using System.Collections;
using Heyzap;
using Prime31;
using System.IO;
using System;
using System.Collections.Generic;



public class AdsManager : MonoBehaviour {

	public static int bannerFirst;
	public static int shareLevel=3;
	/// <summary>
	/// Gems added to the "gems" pref for each completed rewarded ad.
	/// </summary>
	public static int reward=20;

	public static int unlockCost=200;

	public Texture2D background;
	public static int skaitliukas;

	public static List<GoogleSkuInfo> skus;

	void Awake(){
	
		
		string path = Path.Combine(Application.persistentDataPath, "DrillUp.png");
		// The PNG is encoded and written only when the file is absent, so later launches reuse it.
		if (!File.Exists(path)){
			//copy Texture to file system
			byte[] bytes = background.EncodeToPNG();
			File.WriteAllBytes(Application.persistentDataPath+"/DrillUp.png", bytes);
		}


		Application.targetFrameRate = 60;
		PlayGameServices.authenticate();
	}
	void Start () {
		// Static copies are needed because the listener delegates are field initializers, which in
		// C# cannot reference instance fields.
		gemsUpdate=GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().gemsUpdate;
		endMenu=GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu;
		HZInterstitialAd.SetDisplayListener(interstitialListener);
		HZIncentivizedAd.SetDisplayListener(incentivizedListener);
		HZBannerAd.SetDisplayListener(bannerListener);
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HZIncentivizedAd.Fetch();
		if (PlayerPrefs.GetInt ("ads") <= 0) {
						HZBannerAd.ShowWithOptions(new HZBannerShowOptions{ Position = "bottom" });
				}


		// Records the first-run UTC time as text only when no value is stored yet.
		if (PlayerPrefs.GetString("laikas") == string.Empty) {
			PlayerPrefs.SetString("laikas", DateTime.UtcNow.ToString());
			PlayerPrefs.Save();
				}
		FlurryAnalytics.setContinueSessionMillis(5000);
		FlurryAnalytics.startSession ("YOUR_FLURRY_API_KEY", false);

		GoogleIAB.init ("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

		int lang = PlayerPrefs.GetInt ("lang");

		Dictionary<string, string> langEvent = new Dictionary<string, string>();

		// Language codes 1 to 5 map to their tags; 0 or any other value logs EN.
		if (lang == 1) langEvent.Add("Language", "FR");
		else if (lang == 2) langEvent.Add("Language", "ZH");
		else if (lang == 3) langEvent.Add("Language", "PT(PT)");
		else if (lang == 4) langEvent.Add("Language", "PT(BR)");
		else if (lang == 5) langEvent.Add("Language", "LT");
		else langEvent.Add("Language", "EN");
		FlurryAnalytics.logEvent("Language", langEvent, false);
		// The banner check above has already read the old value before this write.
		PlayerPrefs.SetInt ("ads", 1);
		PlayerPrefs.Save ();

		StartCoroutine("telbetorPromo");
	}

	IEnumerator telbetorPromo(){
		
		yield return new WaitForSeconds(0.1f);
		if (PlayerPrefs.GetInt ("ads") <= 0) {
			
			TelbetorPromo.RequestTelbetorPromo();
		}
	}

	/// <summary>
	/// Setting timeScale to 0 freezes time-based gameplay while the ad shows. Index 35 requires at
	/// least 36 AudioSources on the Sounds manager. Hide and failed both undo the pause and the
	/// mute.
	/// </summary>
	HZInterstitialAd.AdDisplayListener interstitialListener = delegate(string adState, string adTag) {
		if ( adState.Equals("show") ){
			Time.timeScale=0; 
			
			Sounds.manager.GetComponent<Sounds>().GetComponents<AudioSource>()[35].mute=true;
			FadeLavaSound.manager.GetComponent<AudioSource>().mute=true;
		}
		if ( adState.Equals("hide") ){
			Time.timeScale=1; 
			Sounds.manager.GetComponent<Sounds>().GetComponents<AudioSource>()[35].mute=false;
			FadeLavaSound.manager.GetComponent<AudioSource>().mute=false;
		}
		if ( adState.Equals("click") ){
		}
		if ( adState.Equals("failed") ){
			Time.timeScale=1; 
			Sounds.manager.GetComponent<Sounds>().GetComponents<AudioSource>()[35].mute=false;
			FadeLavaSound.manager.GetComponent<AudioSource>().mute=false;
		}
		if ( adState.Equals("available") ){
		}
		if ( adState.Equals("fetch_failed") ){
		}
		if ( adState.Equals("audio_starting") ){
		}
		if ( adState.Equals("audio_finished") ){
		}
	};

	/// <summary>
	/// Hide and failed bring back the gems counter and end menu. Hide, complete and incomplete
	/// refetch when no rewarded ad is available. Complete adds reward gems, saves, sets showOldGems
	/// and shows the Reward object. Incomplete clears showOldGems and grants nothing.
	/// </summary>
	HZIncentivizedAd.AdDisplayListener incentivizedListener = delegate(string adState, string adTag) {
		if ( adState.Equals("show") ){
			Time.timeScale=0; 

			Sounds.manager.GetComponent<Sounds>().GetComponents<AudioSource>()[35].mute=true;
			FadeLavaSound.manager.GetComponent<AudioSource>().mute=true;
		}
		if ( adState.Equals("hide") ){
			gemsUpdate.SetActive(true);
			endMenu.SetActive(true);
			Time.timeScale=1; 
			Sounds.manager.GetComponent<Sounds>().GetComponents<AudioSource>()[35].mute=false;
			FadeLavaSound.manager.GetComponent<AudioSource>().mute=false;
			if (!HZIncentivizedAd.IsAvailable ()){
				HZIncentivizedAd.Fetch();}
		}
		if ( adState.Equals("click") ){
		}
		if ( adState.Equals("failed") ){
			Time.timeScale=1; 
			gemsUpdate.SetActive(true);
			endMenu.SetActive(true);
			Sounds.manager.GetComponent<Sounds>().GetComponents<AudioSource>()[35].mute=false;
			FadeLavaSound.manager.GetComponent<AudioSource>().mute=false;
		}
		if ( adState.Equals("available") ){
		}
		if ( adState.Equals("fetch_failed") ){
		}
		if ( adState.Equals("incentivized_result_complete") ){
			if (!HZIncentivizedAd.IsAvailable ()){
				HZIncentivizedAd.Fetch();}
		
			PlayerPrefs.SetInt("gems",PlayerPrefs.GetInt("gems")+reward);
			PlayerPrefs.Save();
			gemsUpdate.SetActive(true);
			endMenu.SetActive(true);
			GemsUpdate.showOldGems = true;
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().Reward.SetActive(true);
		}
		if ( adState.Equals("incentivized_result_incomplete") ){
			if (!HZIncentivizedAd.IsAvailable ()){
				HZIncentivizedAd.Fetch();}
		
			Time.timeScale=1; 
			GemsUpdate.showOldGems=false;
			gemsUpdate.SetActive(true);
			endMenu.SetActive(true);
		}
	};

	HZBannerAd.AdDisplayListener bannerListener = delegate(string adState, string adTag) {
		if (adState == "loaded") {
			
		}
		if (adState == "error") {

		}
		if (adState == "click") {

		}
	};

	static GameObject gemsUpdate;
	static GameObject endMenu;
}
