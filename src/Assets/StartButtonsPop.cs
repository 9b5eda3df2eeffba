/*
 * Replays end_line_active from its start, but only when this object is the first entry of the
 * parent EndMenuSetup's buttons.
 */
using UnityEngine;

public class StartButtonsPop : MonoBehaviour {

	public void checkPop()
	{
		if (gameObject == GetComponentInParent<EndMenuSetup> ().buttons [0]) {
			GetComponentInParent<EndMenuSetup> ().buttons [0].GetComponent<Animator> ().Play ("end_line_active", -1, 0f);
		}
	}
}
