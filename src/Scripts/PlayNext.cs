/*
 * Runs the step named by CameraTeleport.playNext: clearing the end menu's restart trigger, showing
 * the gift or prize machine at the camera's height, or going back to the main menu; other values
 * do nothing.
 */
using UnityEngine;

public class PlayNext : MonoBehaviour {

	/// <summary>
	/// Mirrors CameraTeleport's static value, so the strings compared below must match it exactly.
	/// </summary>
	public static string playNext { get { return CameraTeleport.playNext; } }
	public GameObject gift;
	public GameObject prize_machine;

	public void next(){
			
		//anim trigger swtiching
		if (playNext == "restart") {
			GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().EndMenu.GetComponent<Animator> ().ResetTrigger ("restart");

		} else if (playNext == "gift") {

			//set gift parent position to the camera y position
			gift.transform.parent.transform.position = new Vector3(0, Camera.main.transform.position.y,0);

			// Centers it horizontally in its parent but keeps its own vertical offset.
			gift.transform.localPosition = new Vector3 (0, gift.transform.localPosition.y, 0);

			gift.transform.parent.gameObject.SetActive (true);

			// Layer -1 and time 0 replay the animation from its first frame.
			gift.GetComponent<Animator>().Play("gift_appear",-1,0f);				

		} else if (playNext == "prize_machine") {

			//set prize machine parent position to the camera y position
			prize_machine.transform.parent.transform.position = new Vector3 (0, Camera.main.transform.position.y, 0);

			prize_machine.transform.localPosition = new Vector3 (0, prize_machine.transform.localPosition.y, 0);

			prize_machine.transform.parent.gameObject.SetActive (true);
			prize_machine.SetActive (true);
			prize_machine.GetComponent<Animator> ().Play ("prize_machine_appear", -1, 0);

		}else if (playNext == "main_menu") {

			GameObject mainmenu = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().MainMenu;
			mainmenu.SetActive (true);
			mainmenu.GetComponent<Animator> ().ResetTrigger ("dis");
			mainmenu.GetComponent<Animator> ().Play ("mainmenu_anim2", -1, 0f);

			GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().EndMenu.GetComponent<Animator> ().ResetTrigger ("restart");

			// Returns the player to its menu pose, clears any set startGame trigger and disables
			// P1's PlayerControl.
			GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator>().Play("char1_menu2",-1,0f);
			GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator>().ResetTrigger("startGame");

			GameObject.FindGameObjectWithTag ("P1").GetComponent<PlayerControl> ().enabled = false;
		}
	
	}
}
