/*
 * Picks and shows a prize hero from character ids 2 to 29, whose "charN" prefs are 1 when owned.
 * OnEnable splits the ids into toLose (owned) and toWin (all others), and addHero reads these
 * lists. While fewer than four are owned, addHero always picks an unowned hero. After that, the
 * "lastLoss" pref switches between a sure unowned pick and a coin flip. The pick is unlocked and
 * stored as "selected", and SetupPrizeText.status is set. The prefs are then saved, and only that
 * hero's child under the P1 object is shown, playing the prize animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddHero : MonoBehaviour {
	public List<int> toWin;
	public List<int> toLose;

	void OnEnable () {
		toWin.Clear ();
		toLose.Clear ();
		// Id 1 is never added to either list, so it can never be a prize.
		for(int a=2; a<30; a++){
			if(PlayerPrefs.GetInt("char"+a.ToString())==1)
				toLose.Add(a);
			else
				toWin.Add(a);
		}

	}

	public void addHero(){
		int idx;
		int n;
		GameObject play;
		int hero;
		int rand;
		if (toWin.Count > 0) {
						if (toLose.Count < 4) {
								idx = Random.Range (0, toWin.Count);
								// "selected" stores id minus one, the same zero-based child index
								// used below.
								PlayerPrefs.SetInt ("selected", toWin [idx] - 1);
								// Status 1 marks a hero unlocked by this pick; otherwise status 0
								// and the pref is left as it is.
								if (PlayerPrefs.GetInt ("char" + toWin [idx].ToString ()) <= 0) {
										SetupPrizeText.status = 1;
										PlayerPrefs.SetInt ("char" + toWin [idx].ToString (), 1);
								} else
										SetupPrizeText.status = 0;
								hero = toWin [idx];
						} else {
								if (PlayerPrefs.GetInt ("lastLoss") == 0) {
										idx = Random.Range (0, toWin.Count);
										PlayerPrefs.SetInt ("selected", toWin [idx] - 1);
										if (PlayerPrefs.GetInt ("char" + toWin [idx].ToString ()) <= 0) {
												SetupPrizeText.status = 1;
												PlayerPrefs.SetInt ("char" + toWin [idx].ToString (), 1);
										} else
												SetupPrizeText.status = 0;
										PlayerPrefs.SetInt ("lastLoss", 1);
										hero = toWin [idx];
								} else {
										// Random.Range with ints excludes 100, so rand is 0 to 99
										// and rand > 50 holds for 49 of 100 values.
										rand = Random.Range (0, 100);
										if (rand > 50) {
												idx = Random.Range (0, toWin.Count);
												PlayerPrefs.SetInt ("selected", toWin [idx] - 1);
												if (PlayerPrefs.GetInt ("char" + toWin [idx].ToString ()) <= 0) {
														SetupPrizeText.status = 1;
														PlayerPrefs.SetInt ("char" + toWin [idx].ToString (), 1);
												} else
														SetupPrizeText.status = 0;
												PlayerPrefs.SetInt ("lastLoss", 1);
												hero = toWin [idx];
										} else {
												idx = Random.Range (0, toLose.Count);
												PlayerPrefs.SetInt ("selected", toLose [idx] - 1);
												SetupPrizeText.status = 0;
												PlayerPrefs.SetInt ("lastLoss", 0);
												hero = toLose [idx];
										}
								}
						}
				} else {
						// When no unowned hero is left, an owned one is picked and lastLoss resets
						// to 0.
						idx = Random.Range (0, toLose.Count);
						PlayerPrefs.SetInt ("selected", toLose [idx] - 1);
						SetupPrizeText.status = 0;
						PlayerPrefs.SetInt ("lastLoss", 0);
						hero = toLose [idx];
				}


				PlayerPrefs.Save ();
		play = GameObject.FindGameObjectWithTag ("P1");
		// Places the player 2.47 units below the camera's y, centred on x.
		play.transform.position = new Vector3(0.0f,Camera.main.transform.position.y-2.47f,0.0f);
		play.transform.rotation = Quaternion.identity;
		// Children 0 to 28 map to hero ids 1 to 29.
		for (n=0; n<29; n++) {
						play.transform.GetChild(0).GetChild(n).gameObject.SetActive (false);
				}
		play.transform.GetChild (0).GetChild (hero - 1).gameObject.SetActive (true);
		play.transform.GetChild(0).GetChild (hero - 1).localPosition = new Vector3 (0.0f, -0.3f, 0.0f);
		play.transform.GetChild(0).GetChild (hero - 1).GetComponent<Animator> ().Play ("char1_prize", -1, 0.0f);
		play.transform.GetChild(0).GetChild (hero - 1).GetChild(0).GetComponent<SpriteRenderer> ().sortingOrder = 69;
		play.transform.GetChild(0).GetChild (hero - 1).GetChild(1).GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 70;
		// The extra two sprites are raised only on heroes that have more than one child under
		// child 1.
		if(play.transform.GetChild(0).GetChild (hero - 1).GetChild(1).childCount>1){
			play.transform.GetChild(0).GetChild (hero - 1).GetChild(1).GetChild (1).GetComponent<SpriteRenderer> ().sortingOrder = 68;
			play.transform.GetChild(0).GetChild (hero - 1).GetChild(1).GetChild (2).GetComponent<SpriteRenderer> ().sortingOrder = 68;
		}
		HitTrigger.hit = false;
	}
}
