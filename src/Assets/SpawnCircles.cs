/*
 * Builds and extends a vertical stack of playable objects. Init lays out the opening set, and
 * AddSimple, SpawnAdditional and afterElevator append more entries. Each new object is
 * instantiated from a prefab, sized through its first child's scale and appended to the shared
 * circles list. It is then passed to checkGap, which sets its y from the entry below it according
 * to both objects' tags. startY is the running y cursor shared by every method, and gapValid and
 * last carry state from one spawn to the next, so checkGap needs at least one earlier entry in
 * circles.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnCircles : MonoBehaviour {


	/// <summary>
	/// Static; Init sets it back to zero, and every spawn call in this class adds one to it.
	/// </summary>
	public static int skaitliukas=0;
	//list of objects which will be spawned on big circle and their frequency
	public List<GameObject> circlesOnBig;
	//list of objects which will be spawned on their own circle
	public List<GameObject> circlesOnly;
	//wind up circles
	public List<GameObject> circlesWindUp;
	//list of circles on left and right
	public List<GameObject> circlesLeft;
	public List<GameObject> circlesRight;

	/// <summary>
	/// Ordered by spawn from bottom to top; checkGap places entry i relative to entry i - 1, so
	/// index 0 is only the reference and is never moved by it.
	/// </summary>
	public List<GameObject> circles;
	//objects for spawning lines
	public List<GameObject> circlesOnLine;
	public GameObject gem;
	public GameObject gemRed;
	//objects for spawning lines
	public GameObject line;
	public GameObject lineMultiple;
	public GameObject bigCircle;
	public GameObject lineVertical;
	public GameObject electricBox;
	/// <summary>
	/// False during Init's opening layout, which makes checkGap space plain circles a fixed 3.5
	/// apart. SpawnAdditional sets it true, so later spacing uses random gaps and the circles'
	/// sizes, and this also affects AddSimple calls after that.
	/// </summary>
	private bool gapValid = false;
	/// <summary>
	/// Set true only after a big circle is spawned, which forces the next SpawnAdditional call to
	/// produce a plain left or right circle.
	/// </summary>
	private bool last=false;
	/// <summary>
	/// Vertical distance above or below a single line's y at which checkGap places the electric
	/// box.
	/// </summary>
	public float electricBoxDistance;
	//possibility for gem to spawn (aktyvuoti)
	public float appearPosibility;
	//red gems possibility
	public float redAppearPosibility;
	//middle gem possibility for multiple lines
	public float middleGemPossibility;
	//maximum and minimum space between circles
	public float gapYMin, gapYMax;
	//possibility of spawning lines/big/vertical/windup circles
	public float advancedCirclePossibility;
	//possibilities for spawning advanced circles
	public float lineOnePossibility, lineMultiplePossibility,bigCirclePossibility,lineVerticalPossibility,windUpPossibility;
	//position of gem
	private Vector2 gemPos;
	//start and end y position for circle
	private float startY=3;


	/// <summary>
	/// Lays out the opening objects as soon as the component starts.
	/// </summary>
	void Start()
	{
        //generate first circles
		Init ();
	}
	//generate 8 first circles
	public void Init()
	{
        // Resets the shared cursor, flags and counters so the opening layout starts again from y =
        // 3 with the fixed 3.5 spacing.
        gapValid =false;
		last=false;
        skaitliukas=0;
		startY = 3;
        konvejeriu = 0;
        //spawn first circle
        skaitliukas++;
        // Integer Random.Range excludes its upper bound, so Random.Range(0,1) always picks index
        // 0. The first circle sits at x = 0, and its radius runs from 0.4 to the prefab's scaleMax
        // without the minimum-size clamp used in later spawns.
        GameObject circle = Instantiate (circlesLeft[Random.Range(0,1)], new Vector3(0, startY , 0), Quaternion.identity);
		float radius = Random.Range (0.4f, circle.GetComponent<CircleStart> ().scaleMax);
        circle.transform.GetChild (0).localScale = new Vector3 (radius, radius, radius);
		circles.Add (circle);
		// Only this first circle gets gemsValid here; the next four get it when checkGap(1)
		// positions them.
		circle.GetComponentInChildren<CircleStart> ().gemsValid ();
        //spawn first 4 circles
		for (int i = 1; i < 5; i++) {
            skaitliukas++;
            // randomChange is 1 or 2, so each circle has an even chance of coming from the left or
            // right list, with x drawn between that prefab's xMin and xMax.
            int randomChange=Random.Range(1,3);
			if (randomChange == 1) {
                int spawnCircle = Random.Range(0, 1);
				circle = Instantiate (circlesLeft [spawnCircle], new Vector3 (Random.Range(circlesLeft[spawnCircle].GetComponent<CircleStart>().xMin,circlesLeft[spawnCircle].GetComponent<CircleStart>().xMax), startY, 0), Quaternion.identity);
                radius = Random.Range(0.4f, circle.GetComponent<CircleStart>().scaleMax);
                circle.transform.GetChild(0).localScale = new Vector3(radius, radius, radius);
            } else {
                int spawnCircle = Random.Range(0, 1);
				circle = Instantiate (circlesRight [spawnCircle], new Vector3 (Random.Range(circlesRight[spawnCircle].GetComponent<CircleStart>().xMin,circlesRight[spawnCircle].GetComponent<CircleStart>().xMax), startY, 0), Quaternion.identity);
                radius = Random.Range(0.4f, circle.GetComponent<CircleStart>().scaleMax);
                circle.transform.GetChild(0).localScale = new Vector3(radius, radius, radius);
            }
			circles.Add (circle);
		}
		//check the first circles postition
		checkGap (1);
		//spawn 4 more circles
		for (int i = 5; i < 9; i++) {
			// SpawnAdditional sets gapValid to true, so from here on spacing depends on the gap
			// range and the circle sizes instead of the fixed 3.5.
			SpawnAdditional ();
            // Once two advanced objects have been placed, the remaining slots up to index 8 are
            // filled by AddSimple. For example, if the second one appears at i = 6, AddSimple runs
            // for b = 7 and b = 8.
            if (konvejeriu >= 2) {
                for (int b=i+1; b<9; b++)
                {
                    AddSimple();
                }
                break;
            }
        }
	}

    /// <summary>
    /// Counts advanced objects placed by SpawnAdditional since the last Init; Init reads it to
    /// allow at most two in the opening layout.
    /// </summary>
    int konvejeriu;
	//new circle to add after ball reach one before last circle
	public void AddSimple()
	{
		// Clears the big-circle flag because a plain circle is placed now.
		last = false;
        skaitliukas++;
        int randomChange = Random.Range(1, 3);
		GameObject circle;
		if (randomChange == 1) {
			int circleChosen=Random.Range(0,circlesLeft.Count);
			// The prefab index covers the whole left list here, unlike the fixed index 0 in Init's
			// opening circles.
			circle = Instantiate (circlesLeft[circleChosen], new Vector3 (Random.Range(circlesLeft[circleChosen].GetComponent<CircleStart>().xMin,circlesLeft[circleChosen].GetComponent<CircleStart>().xMax), startY, 0), Quaternion.identity);
            float radius = Random.Range(circle.GetComponent<CircleStart>().scaleMin, circle.GetComponent<CircleStart>().scaleMax);
			// Every axis of the first child's scale is raised to at least
			// PlayerControl.minCircleSize; for example, a draw of 0.3 against a minimum of 0.5
			// becomes 0.5.
			circle.transform.GetChild (0).localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius));
		} else {
			int circleChosen=Random.Range(0,circlesRight.Count);
			circle = Instantiate (circlesRight [circleChosen], new Vector3 (Random.Range(circlesRight[circleChosen].GetComponent<CircleStart>().xMin,circlesRight[circleChosen].GetComponent<CircleStart>().xMax), startY, 0), Quaternion.identity);
            float radius = Random.Range(circle.GetComponent<CircleStart>().scaleMin, circle.GetComponent<CircleStart>().scaleMax);
			circle.transform.GetChild (0).localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius));
		}
		circles.Add (circle);

		//checking position
		checkGap (circles.Count - 1);
    }
    
	/// <summary>
	/// Appends one object and positions it through checkGap. It places a plain circle when the
	/// previous spawn was a big circle, and otherwise rolls for either an advanced object or a
	/// plain circle.
	/// </summary>
	public void SpawnAdditional()
	{
		gapValid = true;
        skaitliukas++;
		//set y spawn position same as camera position
		startY =Camera.main.transform.position.y;
		//if later is line, circle shoud be normal
		if (last == true) {
			// Plain-circle path taken right after a big circle; it returns early, so the advanced
			// roll below is skipped.
			int randomChange = Random.Range (1, 3);
			GameObject circle;
			if (randomChange == 1) {
				int circleChosen=Random.Range(0,circlesLeft.Count);
				circle = Instantiate (circlesLeft[circleChosen], new Vector3 (Random.Range(circlesLeft[circleChosen].GetComponent<CircleStart>().xMin,circlesLeft[circleChosen].GetComponent<CircleStart>().xMax), startY, 0), Quaternion.identity);
                float radius = Random.Range(circle.GetComponent<CircleStart>().scaleMin, circle.GetComponent<CircleStart>().scaleMax);
                circle.transform.GetChild (0).localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius));
			} else {
				int circleChosen=Random.Range(0,circlesRight.Count);
				circle = Instantiate (circlesRight [circleChosen], new Vector3 (Random.Range(circlesRight[circleChosen].GetComponent<CircleStart>().xMin,circlesRight[circleChosen].GetComponent<CircleStart>().xMax), startY, 0), Quaternion.identity);
                float radius = Random.Range(circle.GetComponent<CircleStart>().scaleMin, circle.GetComponent<CircleStart>().scaleMax);
                circle.transform.GetChild (0).localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius));
			}

			last = false;
			circles.Add (circle);
            //checking position
            checkGap (circles.Count - 1);
            return;
		}
		//if circle will be complex
		if (Random.Range (0, 100) + advancedCirclePossibility >= 100) {
			// The roll above passes when 0–99 plus advancedCirclePossibility reaches 100; with 25,
			// draws of 75 to 99 pass, a 25% chance. modelNr then falls into cumulative bands with
			// inclusive upper edges: with lineOne 20 and lineMultiple 15, 0–20 gives a single line
			// and 21–35 a multiple line. If modelNr is above the sum of all five values, nothing
			// is instantiated, but checkGap still runs on the last existing entry and konvejeriu
			// still increases.
			int modelNr = Random.Range (0, 100);
			//if line
			if (modelNr <= lineOnePossibility) {
				// Advanced objects spawn at x = 0 and at the camera's y; checkGap then moves them
				// vertically.
				GameObject circle = Instantiate (line, new Vector3 (0, startY, 0), Quaternion.identity);
				circles.Add (circle);
				last=false;
			} else if (modelNr <= lineOnePossibility + lineMultiplePossibility) {
				GameObject circle = Instantiate (lineMultiple, new Vector3 (0, startY, 0), Quaternion.identity);
				circles.Add (circle);
				last=false;
			} else if (modelNr <= lineOnePossibility + lineMultiplePossibility + bigCirclePossibility) {
				GameObject circle = Instantiate (bigCircle, new Vector3 (0, startY, 0), Quaternion.identity);
				circles.Add (circle);
				// Only a big circle sets last, so a plain circle always follows it.
				last=true;
			} else if (modelNr <= lineOnePossibility + lineMultiplePossibility + bigCirclePossibility + lineVerticalPossibility) {
				GameObject circle = Instantiate (lineVertical, new Vector3 (0, startY, 0), Quaternion.identity);
				circles.Add (circle);
				last=false;
			} else if (modelNr <= lineOnePossibility + lineMultiplePossibility + bigCirclePossibility + lineVerticalPossibility+windUpPossibility) {
				// The wind-up size comes from its SetupWindup range and is clamped to the minimum
				// circle size like plain circles.
				GameObject circle = Instantiate (circlesWindUp [Random.Range (0, circlesWindUp.Count)], new Vector3 (0, startY, 0), Quaternion.identity);
				circles.Add (circle);
                float radius= Random.Range (circle.GetComponent<SetupWindup> ().scaleMin,circle.GetComponent<SetupWindup> ().scaleMax);
				circle.transform.GetChild (0).localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius));
				last=false;
			}
			// Places the new object with the tag rules in checkGap. konvejeriu counts every pass
			// through this advanced branch, which Init uses to cap the opening layout.
			checkGap (circles.Count - 1);
            konvejeriu++;
        } else {
			// Same plain left-or-right circle as the early-return path above.
			int randomChange = Random.Range (1, 3);
			GameObject circle;
			if (randomChange == 1) {
				int circleChosen=Random.Range(0,circlesLeft.Count);
				circle = Instantiate (circlesLeft[circleChosen], new Vector3 (Random.Range(circlesLeft[circleChosen].GetComponent<CircleStart>().xMin,circlesLeft[circleChosen].GetComponent<CircleStart>().xMax), startY, 0), Quaternion.identity);
                float radius = Random.Range(circle.GetComponent<CircleStart>().scaleMin, circle.GetComponent<CircleStart>().scaleMax);
                circle.transform.GetChild (0).localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius));
			} else {
				int circleChosen=Random.Range(0,circlesRight.Count);
				circle = Instantiate (circlesRight [circleChosen], new Vector3 (Random.Range(circlesRight[circleChosen].GetComponent<CircleStart>().xMin,circlesRight[circleChosen].GetComponent<CircleStart>().xMax), startY, 0), Quaternion.identity);
                float radius = Random.Range(circle.GetComponent<CircleStart>().scaleMin, circle.GetComponent<CircleStart>().scaleMax);
                circle.transform.GetChild (0).localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius));
			}
			last=false;
			circles.Add (circle);
            checkGap (circles.Count - 1);
        }
	}

	//continue spawning circles above the camera
	public void afterElevator()
	{
		skaitliukas++;
		last = false;
		// Moves the cursor four units above the camera. This first circle at x = 0 is not passed
		// through checkGap; it is the reference that the next nine SpawnAdditional calls stack on.
		startY = Camera.main.transform.position.y + 4;
		GameObject circle = Instantiate (circlesLeft [Random.Range (0, circlesLeft.Count)], new Vector3 (0, startY, 0), Quaternion.identity);
		float radius = Random.Range (circle.GetComponent<CircleStart> ().scaleMin, circle.GetComponent<CircleStart> ().scaleMax);
		circle.transform.GetChild (0).localScale = new Vector3 (Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius), Mathf.Max (PlayerControl.minCircleSize, radius));
		circles.Add (circle);
		for (int i = 0; i < 9; i++) {
			SpawnAdditional ();
		}
	}

	//checking the spacing of circles
	public void checkGap(int nr)
	{
		// Walks from index nr to the end and sets each entry's y from entry i - 1, so nr must be
		// at least 1. Init passes 1 to lay out all opening circles, and the other callers pass the
		// last index to place only the newest one. Every branch also leaves the result in startY.
		for (int i = nr; i < circles.Count; i++) {
			//if ball checking is simple circle
			if (circles [i].tag != "OneLine" && circles [i].tag != "MultipleLine"&& circles [i].tag != "Vertical"&& circles [i].tag != "Big") {
				// Plain circles here are any tag other than OneLine, MultipleLine, Vertical and
				// Big, so WindUp objects are spaced by this branch too.
				if (circles [i - 1].tag != "OneLine" && circles [i - 1].tag != "MultipleLine"&& circles [i - 1].tag != "Big"&& circles [i - 1].tag != "Vertical") {
					if (gapValid == true) {
						// The gap is the larger of a random draw and the two scaled collider radii
						// plus 1. For example, a draw of 2.5 with a previous radius of 0.5 at
						// scale 1.2 and a current radius of 0.5 at scale 0.8 gives a minimum of
						// 0.6 + 0.4 + 1 = 2.0, so 2.5 is used.
						startY = circles [i - 1].transform.position.y + Mathf.Max (Random.Range (gapYMin, gapYMax), circles [i - 1].GetComponentInChildren<CircleCollider2D> ().radius * circles [i - 1].transform.GetChild (0).transform.localScale.x + circles [i].GetComponentInChildren<CircleCollider2D> ().radius * circles [i].transform.GetChild (0).transform.localScale.x+1);
					} else {
							// Fixed opening spacing used while gapValid is false.
							startY = circles [i - 1].transform.position.y + 3.5f;
					}
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				//object before does not need to be positioned
				} else if (circles [i - 1].tag == "OneLine") {
					// After a single line, the gap is a plain draw between gapYMin and gapYMax,
					// with no regard to sizes.
					float gapVal= Random.Range (gapYMin, gapYMax);
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				} else if (circles [i - 1].tag == "MultipleLine") {
					float gapVal= Random.Range (gapYMin, gapYMax);
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				}else if (circles [i - 1].tag == "Big") {
					// After a big circle, that circle's own SetupCircleBig gap is used instead of
					// a random one.
					float gapVal = circles[i-1].transform.GetComponent<SetupCircleBig>().gap;
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				}else if (circles [i - 1].tag == "Vertical") {
					float gapVal = circles[i-1].transform.GetComponent<SetupVertical>().gap;
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				}
				// Wind-up objects skip gemsValid; every other plain circle gets it once it has
				// been positioned.
				if (circles [i].tag != "WindUp")
					circles [i].GetComponentInChildren<CircleStart> ().gemsValid ();
			//if ball checking is one line circle
			} else if (circles [i].tag == "OneLine") {
				//object before does not need to be positioned
				if (circles [i - 1].tag != "OneLine" && circles [i - 1].tag != "MultipleLine" && circles [i - 1].tag != "Big" && circles [i - 1].tag != "Vertical") {
					// A single line keeps its x and gets only a random gap after plain circles and
					// lines, or the stored gap of a preceding big or vertical piece.
					float gapVal = Random.Range(gapYMin,gapYMax);
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				}else if (circles [i - 1].tag == "OneLine"  ) {
				float gapVal= Random.Range (gapYMin, gapYMax);
				startY = circles [i - 1].transform.position.y + gapVal;
				circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				} else if (circles [i - 1].tag == "MultipleLine") {
					float gapVal= Random.Range (gapYMin, gapYMax);
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				}else if (circles [i - 1].tag == "Big") {
					float gapVal = circles[i-1].transform.GetComponent<SetupCircleBig>().gap;
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				} else if (circles [i - 1].tag == "Vertical") {
					float gapVal = circles[i-1].transform.GetComponent<SetupVertical>().gap;
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				}
                //spawn electric box
				Instantiate (electricBox, new Vector3 (Random.Range(Camera.main.ScreenToWorldPoint(new Vector2(0,0)).x,Camera.main.ScreenToWorldPoint(new Vector2(Mathf.Min(Screen.height,Screen.width),0)).x), startY + Mathf.Sign(Random.Range(-1f,1f))*electricBoxDistance,0), Quaternion.identity);
			//if ball checking is multiple line circle
			} else if (circles [i].tag == "MultipleLine") {
				//object before does not need to be positioned
				if (circles [i - 1].tag != "OneLine" && circles [i - 1].tag != "MultipleLine" && circles [i - 1].tag != "Big" && circles [i - 1].tag != "Vertical") {
					//getting biggest point between child circles radius' - not center positions
                    var biggestRadius = 0f;
                    // The largest child collider radius times its parent's x scale is used, so the
                    // minimum gap accounts for the widest circle in the group.
                    var colliders = circles [i].GetComponentsInChildren<CircleCollider2D> ();
					foreach (var collider in colliders) {
						float radius=collider.radius*collider.transform.parent.transform.localScale.x;
						if (radius > biggestRadius) {
							biggestRadius = radius;
						}
					}
                    //math for position y axis
					startY = circles [i - 1].transform.position.y + Mathf.Max (Random.Range (gapYMin, gapYMax), circles [i - 1].GetComponentInChildren<CircleCollider2D> ().radius * circles [i - 1].transform.GetChild (0).transform.localScale.x + biggestRadius+1);
                    circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
                } else if (circles [i - 1].tag == "OneLine") {
					float gapVal= Random.Range (gapYMin, gapYMax);
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				} else if (circles [i - 1].tag == "MultipleLine") {
					float gapVal= Random.Range (gapYMin, gapYMax);
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				}else if (circles [i - 1].tag == "Big") {
					float gapVal = circles[i-1].transform.GetComponent<SetupCircleBig>().gap;
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				} else if (circles [i - 1].tag == "Vertical") {
					float gapVal = circles[i-1].transform.GetComponent<SetupVertical>().gap;
					startY = circles [i - 1].transform.position.y + gapVal;
					circles [i].transform.localPosition = new Vector3 (circles[i].transform.localPosition.x, startY, circles[i].transform.localPosition.z);
				}
				//spawn gems
				circles [i].GetComponent<SetupMultiple>().gemValids();
            } else if (circles[i].tag == "Vertical") {
                //if is vertical circle
                float gapVal = circles [i].transform.GetComponent<SetupVertical>().gap;
                // Vertical and big pieces always use their own stored gap, whatever precedes them,
                // and they set the world position instead of localPosition.
                startY = circles [i - 1].transform.position.y + gapVal;
                circles [i].transform.position = new Vector3 (circles[i].transform.position.x, startY, circles[i].transform.position.z);
            } else if (circles[i].tag == "Big") {
				//if is big circle
				float gapVal = circles [i].transform.GetComponent<SetupCircleBig>().gap;
				startY = circles [i - 1].transform.position.y + gapVal;
				circles [i].transform.position = new Vector3 (circles[i].transform.position.x, startY, circles[i].transform.position.z);
				// Only big circles get gemValids in this pair of branches; vertical pieces get no
				// gem call here.
				circles [i].GetComponent<SetupCircleBig>().gemValids();
			}
            
		}
	}
}
