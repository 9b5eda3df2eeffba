/*
 * Prints a console message on each physics step that its trigger stays in a collider named lava.
 */
using UnityEngine;

public class LavaCheckBubble : MonoBehaviour {

	void OnTriggerStay2D(Collider2D other)
	{
		if (other.name == "lava") {
			print("JAP");
		}
	}
}
