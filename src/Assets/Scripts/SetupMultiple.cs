/*
 * Runs a row of circles sliding sideways as a conveyor. Start builds howMany spaced circles.
 * Update moves them all, and when the leading circle passes 6 units out, it either ends the game
 * if the player still rides that circle or recycles the circle to the back through AddNewCircle,
 * so the count stays howMany. A gem marked by gemValids appears once the camera comes within 5
 * units of it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetupMultiple : MonoBehaviour {
	public int number;
	public float speedMin;
	public float speedMax;
	public float gemAppear;
	public bool multipleGemsPick;
	public int howMany;
	public float minGap;
	public float maxGap;
	public float gapBig;

	private float startX;
	private float gap;
	private GameObject p1;
	private float speed;
	private float randScale;
	private SpawnCircles spawnCircles;
	/// <summary>
	/// Ordered from the leading circle to the trailing one; Update reads index 0, so howMany must
	/// be at least 1.
	/// </summary>
	private List<GameObject> circles;
	private bool left;
	private Vector3 gemPos;
	private bool gemValid;
	public static float scaleTime = 2.0f;
	// Use this for initialization
	void Awake(){
		number = SpawnCircles.skaitliukas;
	}
	void Start () {
		speedMax -= ((speedMax - speedMin) / 50f) * (50 - Mathf.Min(50, Refs.score));
		p1 = GameObject.FindGameObjectWithTag ("P1");
		circles = new List<GameObject>() ;
		speed = Random.Range (speedMin, speedMax) * Mathf.Sign (Random.Range (-1, 1));
		// A negative speed moves the row left, so the row starts at x = -4 and later circles go to
		// its right; a positive speed mirrors this from x = 4.
		if (speed > 0) {
			left = false;
		} else {
			left = true;
		}
		if (left) {
			startX = -4f;
		} else {
			startX = 4f;
		}
		spawnCircles = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles>();
		for (int i = 0; i < howMany; i++) {
			GameObject circle = Instantiate (spawnCircles.circlesOnLine[Random.Range (0, spawnCircles.circlesOnLine.Count)], Vector3.zero, Quaternion.identity);
			circles.Add (circle);
			randScale = Random.Range (circle.GetComponent<CircleOnLineStart> ().scaleMin, circle.GetComponent<CircleOnLineStart> ().scaleMax);
			circle.transform.parent = transform;
			circle.transform.localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, randScale), Mathf.Max (PlayerControl.minCircleSize, randScale), Mathf.Max (PlayerControl.minCircleSize, randScale));
			if (circles.Count > 1) {
				// The gap is the random gap, or, if larger, the two scaled radii plus 0.5: radii
				// of 0.5 at scales 1 and 0.8 give 1.4, which beats a random 1.0.
				gap = Mathf.Max(Random.Range (minGap, maxGap), circle.GetComponentInChildren<CircleCollider2D> ().radius * circle.transform.localScale.x + circles [circles.Count - 2].GetComponentInChildren<CircleCollider2D> ().radius * circles [circles.Count - 2].transform.localScale.x + 0.5f);
				if (left) {
					startX += gap;
				} else {
					startX -= gap;
				}
			}
			circle.transform.localPosition = new Vector3 (startX, 0, 0);
		}
	}

	public void gemValids()
	{
		if(number % 5 != 0)
		{
				
			if (Random.Range (0, 100) + gemAppear >= 100f) {
				gemValid = true;
			}
			// The gem lands at a random x from -2 to 2, and 1 to 2 units above or below the row.
			gemPos = new Vector3(Random.Range(-2f, 2f), transform.position.y + Mathf.Sign(Random.Range(-1,1)) * Random.Range(1f,2f),0);
		}
	}

	// Update is called once per frame
	void Update () {

		if (gemValid) {
			Vector3 cp = Camera.main.transform.position;
			if( cp.y + 5 > gemPos.y)
			{
				gemValid = false;
				Instantiate (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles>().gem, gemPos, Quaternion.identity);
			}
		}

		if (left) {
			// The player rides a circle as a child of that circle's child 0. The game ends if the
			// player rides the leading circle further than 4 units left of the screen's left edge,
			// or further than 4 units right of the world x at screen x min(width, height).
			if (p1 != null && p1.transform.parent == circles[0].transform.GetChild(0).transform) {
					if(( p1.transform.position.x < Camera.main.ScreenToWorldPoint(new Vector3 (0, 0, 0)).x - 4f || p1.transform.position.x > Camera.main.ScreenToWorldPoint(new Vector3 (Mathf.Min(Screen.width,Screen.height), 0, 0)).x + 4f)){
							p1.transform.parent = null;
							p1.transform.GetComponent<PlayerControl>().gameOver();
					}
			}
			if (circles[0].transform.position.x < -6f) {
				// While the game runs and the player still rides the leading circle, the circle is
				// kept and the game ends. On the next frame the player is unparented, so the
				// circle is then recycled.
				if(PlayerControl.gameOverIs == false && p1 != null)
				{
						if(p1.transform.parent == circles[0].transform.GetChild(0).transform){
							p1.transform.parent = null;
							p1.transform.GetComponent<PlayerControl>().gameOver();
						}else{
							Destroy (circles [0]);
							circles.RemoveAt (0);
							AddNewCircle ();
						}

				}else{
					// After game over, or when there is no player, the leading circle is recycled
					// at once.
					Destroy (circles [0]);
					circles.RemoveAt (0);
					AddNewCircle ();
				}

			}
		} else {
			// Mirror of the left branch for a row moving right, with recycling past x = 6.
			if (p1 != null && p1.transform.parent == circles[0].transform.GetChild(0).transform) {
				if(( p1.transform.position.x < Camera.main.ScreenToWorldPoint(new Vector3 (0, 0, 0)).x - 4f || p1.transform.position.x > Camera.main.ScreenToWorldPoint(new Vector3 (Mathf.Min(Screen.width,Screen.height), 0, 0)).x + 4f)){
					p1.transform.parent = null;
					p1.transform.GetComponent<PlayerControl>().gameOver();
				}
			}
			if (circles[0].transform.position.x > 6f) {
				if(PlayerControl.gameOverIs == false && p1 != null)
				{
							if(p1.transform.parent == circles[0].transform.GetChild(0).transform){
								p1.transform.parent = null;
								p1.transform.GetComponent<PlayerControl>().gameOver();
							}else{
								Destroy (circles [0]);
								circles.RemoveAt (0);
								AddNewCircle ();
							}
					
								
				}else{
					Destroy (circles [0]);
					circles.RemoveAt (0);
					AddNewCircle ();
				}
				}
		}
		foreach(GameObject circle in circles){
			// Every circle shares one speed scaled by Refs.speedScale, so the spacing holds while
			// the row moves.
			circle.transform.position += new Vector3(speed  * Time.deltaTime * Refs.speedScale,0,0);
		}
	}

	/// <summary>
	/// Appends a fresh circle one gap behind the current trailing circle, on the side away from the
	/// direction of travel, using the same gap rule as Start.
	/// </summary>
	void AddNewCircle(){
		GameObject circle = Instantiate (spawnCircles.circlesOnLine[Random.Range (0, spawnCircles.circlesOnLine.Count)], Vector3.zero, Quaternion.identity);
		circle.transform.parent = transform;
		circles.Add (circle);
		randScale = Random.Range (circle.GetComponent<CircleOnLineStart> ().scaleMin, circle.GetComponent<CircleOnLineStart> ().scaleMax);
		circle.transform.localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, randScale), Mathf.Max (PlayerControl.minCircleSize, randScale), Mathf.Max (PlayerControl.minCircleSize, randScale));
		if (circles.Count > 1) {
			gap = Mathf.Max(Random.Range (minGap, maxGap), circle.GetComponentInChildren<CircleCollider2D> ().radius * circle.transform.localScale.x + circles [circles.Count - 2].GetComponentInChildren<CircleCollider2D> ().radius * circles [circles.Count - 2].transform.localScale.x + 0.5f);
			if (left) {
				circle.transform.localPosition = circles [circles.Count - 2].transform.localPosition + new Vector3 (gap, 0, 0);
			} else {
				circle.transform.localPosition = circles [circles.Count - 2].transform.localPosition - new Vector3 (gap, 0, 0);
			}
		}
	}
}
