/*
 * Same app-first, web-fallback Twitter opening as the end-menu button, logged under a different
 * analytics label. leftApp, set by OnApplicationPause during the one-second wait, decides whether
 * the web page also opens.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;

public class Btn_twitter_more : MonoBehaviour
{
	public void tw() {
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource>()[0]);
		System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
		param.Add("Button", "Twitter (more)");
		Prime31.FlurryAnalytics.logEvent("Button pressed", param);
		leftApp = false;
		StartCoroutine ("OpenTwitterPage");
	}

	/// <summary>
	/// This is true only if the application paused after the last tw call; the coroutine reads it
	/// and clears it.
	/// </summary>
	private bool leftApp;

	IEnumerator OpenTwitterPage() {
		Application.OpenURL("twitter://user?screen_name=examplestudio");
		yield return new WaitForSeconds (1f);
		if (leftApp == true) {
			leftApp = false;
		} else {
			Application.OpenURL ("https://twitter.com/examplestudio");
		}
	}

	void OnApplicationPause(){
		leftApp = true;
	}
}
