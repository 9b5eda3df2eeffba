/*
 * Shows Refs.score in this Text; enabling blanks it, and only UpdateScore, which Start runs once,
 * writes the number back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreUpdate : MonoBehaviour {
	public GameObject player;
	private Text score;
	
	void Start () {
		score = GetComponent<Text> ();
		UpdateScore();
		
	}

	void OnEnable(){
		GetComponent<Text> ().text = "";
	}

	public void UpdateScore()
	{
		score.text = Refs.score + "";
	}
}
