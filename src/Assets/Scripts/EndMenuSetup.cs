/*
 * Builds the end-of-game menu each time it is enabled. It re-enables every child button and writes
 * the best score. It then chooses up to three rows to show: spin or free gems, gift or the
 * next-gift countdown, and share. Each row it shows plays "end_line_appear" and is added to
 * buttons in top-to-bottom order, and the rows are then placed by how many there are. The gem
 * count, the stored "laikas" time, showNextGift and Refs.score decide which rows appear. disappear
 * plays the exit animation on all five rows.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using Prime31;

public class EndMenuSetup : MonoBehaviour {
	public GameObject freeGems;
	public GameObject spin;
	public GameObject gift;
	public GameObject nextGift;	
	public GameObject share;
	
	public Text best_text;
	public Text gemsText;
	/// <summary>
	/// Lets the countdown row show once; setup clears it as soon as the row is shown.
	/// </summary>
	public static bool showNextGift;
	public static int animNr;
	
	/// <summary>
	/// Rows shown this time, top to bottom, rebuilt by setup and read only by the layout step.
	/// </summary>
	public List<GameObject> buttons; 
	private float startPosY;
	
	private void Awake() {
		buttons = new List<GameObject>();
	}
	
	void OnEnable () {
		foreach (Button b in GetComponentsInChildren<Button>()) {
			b.interactable = true;
		}
		
		setup();
	}  
	
	private void calcTime() {
		//** TIMER;
		TimeSpan diff = DateTime.Parse(PlayerPrefs.GetString("laikas")) - DateTime.UtcNow;
		string laikas = string.Empty;
		
		// Only the Minutes component is shown, so a difference of 12 minutes 30 seconds reads
		// "12".
		laikas = diff.Minutes.ToString();
		nextGift.transform.GetChild(1).GetComponent<Text>().text = laikas + " " + Localizations.manager.GetComponent<Localizations>().translations[Localizations.lang][8];
		
	}
	
	private void setup() {
		best_text.text = Localizations.manager.GetComponent<Localizations>().translations[Localizations.lang][12] + " " + PlayerPrefs.GetInt("best");
		
		animNr = 0;
		buttons.Clear();
		
		// Having enough gems for AdsManager.unlockCost shows spin. Otherwise free gems appears
		// only when AdsManager.skaitliukas is exactly 5 and a Heyzap incentivized ad is ready.
		if (PlayerPrefs.GetInt("gems") >= AdsManager.unlockCost) {
			freeGems.SetActive(false);
			spin.SetActive(true);
			spin.GetComponent<Animator>().Play("end_line_appear", -1, 0);
			buttons.Add(spin);
		}
		else {
			
			if (AdsManager.skaitliukas == 5) {
				if (Heyzap.HZIncentivizedAd.IsAvailable()) {
					// The "(XX)" placeholder in the localized text is replaced by
					// AdsManager.reward.
					gemsText.text = Localizations.manager.GetComponent<Localizations>().translations[Localizations.lang][3].Replace("(XX)", string.Empty + AdsManager.reward);
					spin.SetActive(false);
					freeGems.SetActive(true);
					freeGems.GetComponent<Animator>().Play("end_line_appear", -1, 0);
					buttons.Add(freeGems);
				}
				else {
					// No ad is ready, so Heyzap is asked to fetch one and neither row is shown
					// this time.
					Heyzap.HZIncentivizedAd.Fetch();
					freeGems.SetActive(false);
					spin.SetActive(false);
				}
			}
			else {
				freeGems.SetActive(false);
				spin.SetActive(false);
			}
			
			
		}
		
		DateTime newwDate = DateTime.UtcNow;
		// The gift unlocks once now plus 60 seconds reaches "laikas". With "laikas" 45 seconds
		// ahead the gift shows; with it 90 seconds ahead the countdown path runs instead.
		if (newwDate.AddSeconds(60).CompareTo( DateTime.Parse(PlayerPrefs.GetString("laikas"))) >= 0) {
			nextGift.SetActive(false);
			gift.SetActive(true);
			gift.GetComponent<Animator>().Play("end_line_appear", -1, 0);
			buttons.Add(gift);
		}
		else {
			gift.SetActive(false);
			if (showNextGift) {
				calcTime();
				nextGift.SetActive(true);
				nextGift.GetComponent<Animator>().Play("end_line_appear", -1, 0);
				showNextGift = false;
				buttons.Add(nextGift);
			}
			else {	
				nextGift.SetActive(false);
			}
		}
		
		
				
			
		if (Refs.score > 0) {
			share.SetActive(true);
			share.GetComponent<Animator>().Play("end_line_appear", -1, 0);
			buttons.Add(share);
		}
		else {
			share.SetActive(false);
		}
		
		// Share is forced on when no other row was added, so the menu is never empty.
		if (buttons.Count <= 0) {
			share.SetActive(true);
			share.GetComponent<Animator>().Play("end_line_appear", -1, 0);
			buttons.Add(share);
		}
		
		// One row sits at y -49. Two rows sit at -8 and -90, 82 units apart.
		if (buttons.Count == 1) {
			startPosY = -49;
			buttons[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, startPosY);
		}
		
		if (buttons.Count == 2) {
			startPosY = -8;
			buttons[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, startPosY);
			startPosY -= 82;
			buttons[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, startPosY);
		}
		
		if (buttons.Count == 3) {
			startPosY = 33;
			buttons[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, startPosY);
			startPosY -= 82;
			// With three rows, the rows are at 33, -49 and -131. When spin is on top, the middle
			// row goes to -51 instead, and the third row still lands at -131 because startPosY
			// keeps stepping down.
			if (buttons[0] == spin) {
				buttons[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -51);
				
			}
			else {
				buttons[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, startPosY);	
			}			
			startPosY -= 82;
			buttons[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, startPosY);
		}
		
	}
	
	/// <summary>
	/// Plays the exit animation on all five rows, whether or not they are active.
	/// </summary>
	public void disappear() {
		freeGems.GetComponent<Animator>().Play("end_line_dissappear", -1, 0);
		spin.GetComponent<Animator>().Play("end_line_dissappear", -1, 0);
		gift.GetComponent<Animator>().Play("end_line_dissappear", -1, 0);
		nextGift.GetComponent<Animator>().Play("end_line_dissappear", -1, 0);
		share.GetComponent<Animator>().Play("end_line_dissappear", -1, 0);
	}
	
	
}
