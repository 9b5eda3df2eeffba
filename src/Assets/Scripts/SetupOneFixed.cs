/*
 * Builds a single circle under this holder and sweeps it back and forth between world x -2 and 2,
 * with an optional gem. Start caps speed by score, attaches the circle and rolls the gem. Update
 * places the gem once the camera nears it, moves the circle, and turns it at each bound.
 */
using UnityEngine;

public class SetupOneFixed : MonoBehaviour {
	public int number;
	public float speedMin;
	public float speedMax;
	public float gemAppear;
	public bool multipleGemsPick;
	public float gap;

	private float speed;
	private float randScale;
	private SpawnCircles spawnCircles;
	private bool left;
	private float scale;
	private Transform circle;
	private Vector3 gemPos;
	private bool gemValid;
	public static float scaleTime = 2.0f;
	// Use this for initialization

	void Awake(){
		number = SpawnCircles.skaitliukas;
	}


	void Start () {
		// At score 0 speedMax equals speedMin; from 50 upward it is unchanged.
		speedMax -= ((speedMax - speedMin) / 50f) * (50 - Mathf.Min(50, Refs.score));
		// Speed stays positive here; the direction comes from left instead.
		speed = Random.Range (speedMin, speedMax);
		spawnCircles = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles>();
		GameObject circle = Instantiate (spawnCircles.circlesOnLine[Random.Range (0, spawnCircles.circlesOnLine.Count)], Vector3.zero, Quaternion.identity);
		float randScale = Random.Range (circle.GetComponent<CircleOnLineStart> ().scaleMin, circle.GetComponent<CircleOnLineStart> ().scaleMax);
		circle.transform.parent = transform;
		circle.transform.localPosition = new Vector3 (0, 0, 0);
		circle.transform.localScale = new Vector3 (Mathf.Max(PlayerControl.minCircleSize, randScale) / gameObject.transform.localScale.x, Mathf.Max(PlayerControl.minCircleSize, randScale)/ gameObject.transform.localScale.x, Mathf.Max(PlayerControl.minCircleSize, randScale)/ gameObject.transform.localScale.x);
		// Takes child 1 as the moving circle, so the holder is expected to own one child before
		// the new circle is appended.
		this.circle = transform.GetChild (1);
		gemValids ();
	}

	public void gemValids()
	{
		if(number % 5 != 0)
		{
			if (Random.Range (0, 100) + gemAppear >= 100f) {
				gemValid = true;
			}
			// The sign applies only to the radius, so with a scaled radius of 0.6 the gem lands
			// 0.7 above or 0.5 below the holder.
			gemPos = new Vector3(Random.Range(-2f, 2f), transform.position.y + Mathf.Sign(Random.Range(-1,1)) * transform.GetComponentInChildren<CircleCollider2D>().radius * transform.GetChild(1).transform.localScale.x + 0.1f,0);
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

		// Past a bound, the circle is clamped back to it and turned around; left starts false, so
		// the circle first moves right.
		if (circle.position.x < -2f) {
			circle.position = new Vector3(-2f, circle.position.y, circle.position.z);
			left = false;
		} else if (circle.position.x > 2f) {
			circle.position = new Vector3(2f, circle.position.y, circle.position.z);
			left = true;
		}

		if (left) {
			circle.position -= new Vector3 (speed * Time.deltaTime * Refs.speedScale, 0, 0);
		} else {
			circle.position += new Vector3 (speed * Time.deltaTime * Refs.speedScale, 0, 0);
		}
	}
}
