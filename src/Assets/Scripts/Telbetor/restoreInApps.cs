/*
 * Handles the restore-purchases button by playing the first AudioSource on the Sounds manager and
 * logging a button-pressed analytics event; no billing request is made here.
 */
using UnityEngine;

public class restoreInApps : MonoBehaviour {

	public void restore () {
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);

        System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
        parameters.Add("Button", "Restore purchases");
        Prime31.FlurryAnalytics.logEvent("Button pressed", parameters, false);
    }
}
