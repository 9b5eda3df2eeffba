/*
 * Calls gameOver on the PlayerControl of the object tagged "P1", then destroys this object's
 * parent.
 */
using UnityEngine;

public class GameOverSetup : MonoBehaviour {

	public void gameOverSetup() {
		GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().gameOver();
		Destroy(transform.parent.gameObject);
	}
}
