/*
 * Fades a looping sound in while skaitliukas is positive and Refs.speedScale is at least 1, and
 * fades it out otherwise. This happens only while the source is enabled and the stored "mute"
 * value is zero or below. The static manager lets other scripts reach this object.
 */
using UnityEngine;

public class FadeLavaSound : MonoBehaviour {
	public static int skaitliukas;
	
	public static GameObject manager;
	public float fadeSpeed;
	private AudioSource audioSource;
	// Use this for initialization
	void Start () {
		manager = gameObject;
		audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// When mute is set, the volume stays wherever it was.
		if (audioSource.enabled == true && PlayerPrefs.GetInt("mute") <= 0) {
			if (skaitliukas > 0 && Refs.speedScale >= 1f) {
				if (audioSource.isPlaying == false) {
					audioSource.Play();
				}
				if (audioSource.volume < 1f) {
					audioSource.volume += fadeSpeed * Time.deltaTime;
				}
			}
			else {
				if (audioSource.volume > 0) {
					audioSource.volume -= fadeSpeed * Time.deltaTime;
				}
			}
		}
	}
}
