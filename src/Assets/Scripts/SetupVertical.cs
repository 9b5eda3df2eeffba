/*
 * Moves an instantiated circle up and down between local y -0.703 and 0.703. Start sets a
 * score-dependent speed, creates a random circle prefab from SpawnCircles as a child, and caches
 * it for Update to move. gemValids may reserve a gem beside the circle, which Update spawns once
 * the camera nears.
 */
using UnityEngine;

public class SetupVertical : MonoBehaviour {

	public int number;
	public bool multipleGemsPick = false;
	public float speedMin, speedMax, gemAppear, gap;


	private float speed, randScale;
	private SpawnCircles spawnCircles;
	private bool up;
	private float scale;
	private Transform circle;
	private Vector3 gemPos;
	private bool gemValid = false;
	public static float scaleTime = 2;

	void Awake ()
	{
		number = SpawnCircles.skaitliukas;
	}

	void Start () {

		// Score 0 collapses speedMax to speedMin, and a score of 50 or more leaves it unchanged;
		// with speedMin 1, speedMax 3 and score 25, speedMax becomes 2.
		speedMax -= (speedMax - speedMin)/50f*(50-Mathf.Min(50,Refs.score));
		speed = Random.Range (speedMin, speedMax);
		spawnCircles = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>();

		GameObject circle = Instantiate (spawnCircles.circlesOnly [Random.Range(0,spawnCircles.circlesOnly.Count)], Vector3.zero, Quaternion.identity);

		float scale = Random.Range (circle.GetComponent<CircleOnlyVerticalStart> ().scaleMin, circle.GetComponent<CircleOnlyVerticalStart> ().scaleMax);
		circle.transform.parent = this.transform;
		circle.transform.localPosition = this.transform.GetChild(0).transform.localPosition;
		circle.transform.localScale = new Vector3 (Mathf.Max(PlayerControl.minCircleSize,scale) / this.transform.localScale.x, Mathf.Max(PlayerControl.minCircleSize,scale) / this.transform.localScale.x, Mathf.Max(PlayerControl.minCircleSize,scale) / this.transform.localScale.x);
		// The new circle is appended after the existing children, so index 2 reaches it when this
		// object starts with two children.
		this.circle = this.transform.GetChild (2);
	}

	public void gemValids()
	{
		if (number% 5!=0)
		{
			// Range(0,100) gives 0..99, so gemAppear 30 passes on 70..99, a 30% chance.
			if (Random.Range (0, 100)+gemAppear>=100)
			{
				gemValid = true;

			}

			// Integer Range(-1,1) yields -1 or 0, and Mathf.Sign(0) is 1, so the gem is equally
			// likely to go left or right of the circle edge.
			float rand =Mathf.Sign( Random.Range(-1,1));
			gemPos = new Vector3 (this.transform.position.x + rand*this.transform.GetChild (2).GetComponentInChildren<CircleCollider2D>().radius * this.transform.GetChild (2).transform.localScale.x+0.1f, this.transform.position.y,0);
		}
	}

	void Update () {
		if (gemValid)
		{

			Vector3 camPos = Camera.main.transform.position;
			if (camPos.y + 5> gemPos.y)
			{
				gemValid = false;
				if (Random.Range(0,100) > GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().redAppearPosibility)
				{
					Instantiate(GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().gem, gemPos, Quaternion.identity);
				}
				else
				{
					Instantiate(GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().gemRed, gemPos, Quaternion.identity);
				}
			}
		}


		// Clamping flips the direction at each end; up starts false, so the circle first moves
		// down.
		if (circle.localPosition.y > 0.703f)
		{
			circle.localPosition = new Vector3 (circle.localPosition.x, 0.703f, circle.localPosition.z);
			up = false;
		}
		if (circle.localPosition.y < -0.703f)
		{
			circle.localPosition = new Vector3 (circle.localPosition.x, -0.703f, circle.localPosition.z);
			up = true;
		}

		if (up)
		{
			circle.localPosition += new Vector3 (0, (speed * Time.deltaTime) * Refs.speedScale, 0);
		}
		else
		{
			circle.localPosition -= new Vector3 (0, (speed * Time.deltaTime) * Refs.speedScale, 0);
		}

	}
}
