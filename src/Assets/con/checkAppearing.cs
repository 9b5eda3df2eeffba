/*
 * Replays gems_menu_appear from its start, but only when the gems menu is active and either the
 * main or the tutorial menu is active; all three menus are found through Refs.
 */
using UnityEngine;

public class checkAppearing : MonoBehaviour {
public void checkApp()
	{
		if (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().MainMenu.activeSelf||
            GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().TutorialMenu.activeSelf) {
			if (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().GemsMenu.activeSelf) {
				GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().GemsMenu.GetComponent<Animator> ().Play ("gems_menu_appear", -1, 0f);
			}
		}
	}
}
