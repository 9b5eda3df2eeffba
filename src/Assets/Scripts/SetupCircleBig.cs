/*
 * Sets up a big circle that spins and carries one or two smaller circles on its rim, and may hold
 * a gem at its centre. Start caps speed by score, picks speed and direction, and attaches the
 * small circles. Update spins the group and spawns the gem once, after gemValids has marked it and
 * the camera comes within 5 units of it.
 */
using UnityEngine;

public class SetupCircleBig : MonoBehaviour {
	public int number;
	public float speedMin;
	public float speedMax;
	public float possibilityTwo = 50f;
	public float gemAppear;
	public bool multipleGemsPick;
	public float gap;

	private float speed;
	private float randScale;
	
	private SpawnCircles spawnCircles;
	private bool up;
	private float scale;
	private Vector3 gemPos;
	private bool gemValid;
	public static float scaleTime = 2.0f;
	// Use this for initialization

	void Awake(){
		// Copies the spawner's counter at creation; gemValids uses it to skip every fifth circle.
		number = SpawnCircles.skaitliukas;
	}

	void Start () {
		// Pulls speedMax toward speedMin at low scores: with min 20, max 120 and score 10 it
		// becomes 120 - 2 * 40 = 40. At a score of 50 or more it is unchanged.
		speedMax -= ((speedMax - speedMin)/50f) * (50 - Mathf.Min(50, Refs.score));
		// Random.Range(-1, 1) gives -1 or 0, and Mathf.Sign(0) is 1, so each turning direction is
		// equally likely.
		speed = Mathf.Sign(Random.Range(-1,1)) * Random.Range(speedMin, speedMax);
		spawnCircles = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles>();
		// An integer draw of 0 to 99 plus possibilityTwo reaches 100 in possibilityTwo out of 100
		// cases, which gives two circles, at top and bottom; otherwise there is one circle on top.
		if (Random.Range (0, 100) + possibilityTwo >= 100f) {
			GameObject circle = Instantiate (spawnCircles.circlesOnBig[Random.Range (0, spawnCircles.circlesOnBig.Count)], Vector3.zero, Quaternion.identity);
			float randScale = Random.Range (circle.GetComponent<CircleOnBigStart> ().scaleMin, circle.GetComponent<CircleOnBigStart> ().scaleMax);
			circle.transform.parent = transform;
			circle.transform.localPosition = new Vector3 (0f, GetComponentInChildren<CircleCollider2D>().radius, 0f);
			// Dividing by the big circle's scale keeps the chosen world size: a size of 0.4 on a
			// circle scaled 2 is stored as 0.2.
			circle.transform.localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, randScale)/ transform.localScale.x, Mathf.Max (PlayerControl.minCircleSize, randScale) / transform.localScale.x, Mathf.Max (PlayerControl.minCircleSize, randScale) / transform.localScale.x);
			GameObject circle2 = Instantiate (spawnCircles.circlesOnBig[Random.Range (0, spawnCircles.circlesOnBig.Count)], Vector3.zero, Quaternion.identity);
			float randScale2 = Random.Range (circle2.GetComponent<CircleOnBigStart> ().scaleMin, circle2.GetComponent<CircleOnBigStart> ().scaleMax);
			circle2.transform.parent = transform;
			circle2.transform.localPosition = new Vector3 (0f, -GetComponentInChildren<CircleCollider2D>().radius, 0f);
			circle2.transform.localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, randScale2) / transform.localScale.x, Mathf.Max (PlayerControl.minCircleSize, randScale2) / transform.localScale.x, Mathf.Max (PlayerControl.minCircleSize, randScale2) / transform.localScale.x);
		} else {				
			GameObject circle = Instantiate (spawnCircles.circlesOnBig[Random.Range (0, spawnCircles.circlesOnBig.Count)], Vector3.zero, Quaternion.identity);
			float randScale = Random.Range (circle.GetComponent<CircleOnBigStart> ().scaleMin, circle.GetComponent<CircleOnBigStart> ().scaleMax);
			circle.transform.parent = transform;
			circle.transform.localPosition = new Vector3 (0f, GetComponentInChildren<CircleCollider2D>().radius, 0f);
			circle.transform.localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, randScale)/ transform.localScale.x, Mathf.Max (PlayerControl.minCircleSize, randScale) / transform.localScale.x, Mathf.Max (PlayerControl.minCircleSize, randScale) / transform.localScale.x);
		}		
	}

	public void gemValids()
	{
		// Numbers divisible by 5 get no gem. Otherwise the chance is gemAppear percent, and the
		// gem sits at the circle's centre.
		if(number % 5 != 0)
		{
				
			if (Random.Range (0, 100) + gemAppear >= 100f) {
				gemValid = true;
			}
			gemPos = new Vector3(transform.position.x, transform.position.y,0);
		}
	}

	// Update is called once per frame
	void Update () {
		transform.RotateAround (transform.position, Vector3.forward, speed * Time.deltaTime * Refs.speedScale);
		// The loop starts at 1, so child 0 is skipped. The first two children of each attached
		// circle turn back by the same angle, which cancels the big circle's spin for them.
		for (int i = 1; i < transform.childCount; i++) {
			transform.GetChild(i).GetChild(0).transform.RotateAround (transform.GetChild(i).transform.position, -Vector3.forward, speed * Time.deltaTime * Refs.speedScale);
			transform.GetChild(i).GetChild(1).transform.RotateAround (transform.GetChild(i).transform.position, -Vector3.forward, speed * Time.deltaTime * Refs.speedScale);
		}
		if (gemValid) {
			if(Camera.main.transform.position.y + 5 > gemPos.y)
			{
				gemValid = false;
				// A draw of 0 to 99 that is not above redAppearPosibility gives the red gem, so a
				// value of 10 means 11 in 100.
				if(Random.Range(0,100) > GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles>().redAppearPosibility)
				{
					Instantiate (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles> ().gem, gemPos, Quaternion.identity);

				}
				else
				{
					Instantiate (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles> ().gemRed, gemPos, Quaternion.identity);
				}
			}
		}
	}
}
