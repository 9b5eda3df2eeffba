/*
 * Plays gems_menu_disappear on this object's own Animator when the main or tutorial menu found
 * through Refs is active.
 */
using UnityEngine;

public class checkDisappearing : MonoBehaviour {

	public void checkDis()
	{
        if (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().MainMenu.activeSelf || 
            GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().TutorialMenu.activeSelf) {
			GetComponent<Animator> ().Play ("gems_menu_disappear", -1, 0f);
		}
	}
}
