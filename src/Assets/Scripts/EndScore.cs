/*
 * Shows Refs.score as text each time the object is enabled, fetching its Text component first.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndScore : MonoBehaviour {
	Text score;
	// Use this for initialization
	void Start () {
		score = GetComponent<Text>();
	}
	
	void OnEnable () {
		score = GetComponent<Text>();
		score.text = Refs.score + string.Empty;
	}
	
}
