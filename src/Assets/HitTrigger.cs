/*
 * Handles the player landing on a circle's trigger. A landing adds a point, places and animates a
 * score popup, and gradually shrinks PlayerControl.minCircleSize. On every circle whose number is
 * a multiple of five, it spawns a bonus gem layout once. It then snaps the player onto the
 * circle's edge, facing outward. The static hit flag marks the player as held, which blocks
 * further landings and the elevator catch in GemCollect. While the flag holds, Update turns the
 * player around a CircleStart circle's centre.
 */
using UnityEngine;
public class HitTrigger : MonoBehaviour {
    /// <summary>
    /// Set to true on a landing and by GemCollect's elevator catch; while it is true, new landings
    /// are ignored.
    /// </summary>
    public static bool hit = false;

    /// <summary>
    /// Collider of the last landing; touching the same collider again in a row does not score.
    /// </summary>
    private GameObject lastObj;
    /// <summary>
    /// Position of the landed collider's transform, used as the pivot for Update's rotation.
    /// </summary>
    private Vector3 point;
    private Quaternion lookDirection;
    private GameObject p1;
    private GameObject target;
    private Vector2 gemPos;
    /// <summary>
    /// Score popup animator; its transform is placed in screen space and carries the ScoreUpdate
    /// component.
    /// </summary>
    public Animator scoreText;

    void Start(){
        p1 = GameObject.FindGameObjectWithTag ("P1");
    }

    void OnTriggerEnter2D (Collider2D other) {
        // These names are handled by GemCollect or are terrain, so only other colliders count as
        // landings, and only while the game is not over.
        if (!hit && lastObj != other.gameObject && other.name != "gem_red" && other.name != "gem" && other.name != "lava" && other.name != "ground" && !PlayerControl.gameOverIs && other.name != "elevator_outer") {
            NoScript no = GameObject.FindGameObjectWithTag("P1").transform.GetComponentInChildren<NoScript>();
            if (no != null) {
                no.transform.GetComponent<SpriteRenderer> ().enabled = true;
            }
            // When the player is more than 5 units above the camera, the popup drops 2 units so it
            // stays visible. For example, with the camera at y 10 and the player at 16, the popup
            // goes to y 14.
            float scoreY = transform.position.y;
            if (transform.position.y > Camera.main.transform.position.y + 5) {
                scoreY = transform.position.y - 2.0f;
            }
            // The popup moves 1 unit toward the middle when the player is near a side: x 2 gives 1
            // and x -2 gives -1. In the central band it shifts 1 unit right. The result is then
            // converted to screen coordinates.
            if (transform.position.x > 1.5f) {
                scoreText.transform.position = Camera.main.WorldToScreenPoint (new Vector3 (transform.position.x - 1.0f, scoreY, transform.position.z));
            } else if (transform.position.x < -1.5f) {
                scoreText.transform.position = Camera.main.WorldToScreenPoint (new Vector3 (transform.position.x + 1.0f, scoreY, transform.position.z));
            } else {
                scoreText.transform.position = Camera.main.WorldToScreenPoint (new Vector3 (transform.position.x + 1.0f, scoreY, transform.position.z));
            }
            GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ().Play ("char1_idle");
            scoreText.Play ("in_game_score",-1,0f);
            Refs.score += 1;
            scoreText.transform.GetComponent<ScoreUpdate> ().UpdateScore ();
            Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource> () [11]);
            if (Refs.score > 0) {
                // Each landing shrinks the minimum by 0.003 down to a floor of 0.25. For example,
                // 0.2515 becomes 0.25, not 0.2485.
                PlayerControl.minCircleSize = Mathf.Max (0.25f, PlayerControl.minCircleSize - 0.003f);
            }
            target = other.gameObject;
            // The grandparent's tag selects the circle type. Any tag outside the five listed is
            // treated as a simple circle when it has CircleStart.
            if (target.transform.parent.transform.parent.tag != "OneLine" && target.transform.parent.transform.parent.tag != "MultipleLine" && target.transform.parent.transform.parent.tag != "Big" && target.transform.parent.transform.parent.tag != "Vertical"  && target.transform.parent.transform.parent.tag != "WindUp" ) {
                if (target.transform.parent.parent.gameObject.GetComponent<CircleStart>() != null) {
                    Refs.lastCircle = "SimpleCircle";
                    CircleStart cs = target.transform.parent.transform.parent.GetComponent<CircleStart> ();
                    // multipleGemsPick makes the bonus happen at most once per circle, even across
                    // repeated landings.
                    if (cs.number % 5 == 0 && !cs.multipleGemsPick) {
                        // Four gems are placed 90 degrees apart, starting at a random angle. Each
                        // sits at the first child's x-scale times (collider radius + 0.6) from the
                        // centre; a scale of 1 and a radius of 1 give 1.6 units.
                        float angle = Random.Range (0, 360);
                        cs.multipleGemsPick = true;
                        for (int j = 0; j < 4; j++) {
                            Vector3 gemPos = Quaternion.AngleAxis (angle, Vector3.forward) * Vector3.up;
                            gemPos = gemPos.normalized * target.transform.parent.transform.parent.transform.GetChild (0).localScale.x * (target.transform.parent.transform.parent.transform.GetChild (0).GetChild (0).GetComponent<CircleCollider2D> ().radius + 0.6f) + new Vector3 (target.transform.parent.transform.parent.transform.position.x, target.transform.parent.transform.parent.transform.position.y, 0);
                            Instantiate (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles> ().gem, new Vector2 (gemPos.x, gemPos.y), Quaternion.identity);
                            angle += 90;
                        }
                    }
                }
            } else if (target.transform.parent.transform.parent.tag == "OneLine") {
                Refs.lastCircle = "OneLine";
                SetupOneFixed gc = target.transform.parent.transform.parent.GetComponent<SetupOneFixed> ();
                if (gc.number % 5 == 0 && !gc.multipleGemsPick) {
                    // The integer Random.Range(-1, 1) returns -1 or 0, and Mathf.Sign(0) is 1, so
                    // the gems go on one side of the line or the other.
                    float sign = Mathf.Sign (Random.Range (-1, 1));
                    gc.multipleGemsPick = true;
                    for (int j = 0; j < 4; j++) {
                        // Gems land at x -1.5, -0.5, 0.5 and 1.5, offset in y by radius times the
                        // second child's scale, plus 0.1. With radius 0.5, scale 2 and sign -1,
                        // the offset is -0.9.
                        gemPos = new Vector3 (-1.5f + j, target.transform.parent.transform.parent.transform.position.y + sign * target.transform.parent.transform.parent.transform.GetComponentInChildren<CircleCollider2D> ().radius * target.transform.parent.transform.parent.transform.GetChild (1).transform.localScale.x + 0.1f, 0);
                        Instantiate (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles> ().gem, new Vector2 (gemPos.x, gemPos.y), Quaternion.identity);
                    }
                }
            } else if (target.transform.parent.transform.parent.tag == "MultipleLine") {
                Refs.lastCircle = "MultipleLine";
                SetupMultiple gc = target.transform.parent.transform.parent.GetComponent<SetupMultiple> ();
                if (gc.number % 5 == 0 && !gc.multipleGemsPick) {
                    float sign = Mathf.Sign (Random.Range (-1, 1));
                    gc.multipleGemsPick = true;
                    for (int j = 0; j < 4; j++) {
                        // For multiple lines the row sits a fixed 1.5 units above or below the
                        // centre.
                        gemPos = new Vector3 (-1.5f + j, target.transform.parent.transform.parent.transform.position.y + sign * 1.5f, 0);
                        Instantiate (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles> ().gem, new Vector2 (gemPos.x, gemPos.y), Quaternion.identity);
                    }
                }
            } else if (target.transform.parent.transform.parent.tag == "Vertical") {
                Refs.lastCircle = "VerticalLine";
                SetupVertical gc = target.transform.parent.transform.parent.GetComponent<SetupVertical> ();
                if (gc.number % 5 == 0 && !gc.multipleGemsPick) {
                    float sign = Mathf.Sign (Random.Range (-1, 1));
                    gc.multipleGemsPick = true;
                    for (int j = 0; j < 4; j++) {
                        // Vertical lines get a column at y -1.5 to +1.5 around the centre, offset
                        // sideways using the third child's scale.
                        gemPos = new Vector3 (target.transform.parent.transform.parent.transform.position.x + sign * target.transform.parent.transform.parent.transform.GetComponentInChildren<CircleCollider2D> ().radius * target.transform.parent.transform.parent.transform.GetChild (2).transform.localScale.x + 0.1f, target.transform.parent.transform.parent.transform.position.y - 1.5f + j, 0);
                        Instantiate (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles> ().gem, new Vector2 (gemPos.x, gemPos.y), Quaternion.identity);
                    }
                }
            } else if (target.transform.parent.transform.parent.tag == "Big") {
                Refs.lastCircle = "BigCircle";
                SetupCircleBig cs = target.transform.parent.transform.parent.GetComponent<SetupCircleBig> ();
                if (cs.number % 5 == 0 && !cs.multipleGemsPick) {
                    cs.multipleGemsPick = true;
                    // A big circle gets a single red gem at its centre, which GemCollect counts as
                    // 5.
                    gemPos = target.transform.parent.transform.parent.transform.position;
                    Instantiate (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles> ().gemRed, new Vector2 (gemPos.x, gemPos.y), Quaternion.identity);
                }
            } else if (target.transform.parent.transform.parent.tag == "WindUp") {
                Refs.lastCircle = "WindUp";
                SetupWindup cs = target.transform.parent.transform.parent.GetComponent<SetupWindup> ();
                if (cs.number % 5 == 0 && !cs.multipleGemsPick) {
                    float angle = Random.Range (0, 360);
                    cs.multipleGemsPick = true;
                    for (int j = 0; j < 4; j++) {
                        Vector3 gemPos = Quaternion.AngleAxis (angle, Vector3.forward) * Vector3.up;
                        gemPos = gemPos.normalized * target.transform.parent.transform.parent.transform.GetChild (0).localScale.x * (target.transform.parent.transform.parent.transform.GetChild (0).GetChild (0).GetComponent<CircleCollider2D> ().radius + 0.6f) + new Vector3 (target.transform.parent.transform.parent.transform.position.x, target.transform.parent.transform.parent.transform.position.y, 0);
                        Instantiate (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().SpawnCircles.GetComponent<SpawnCircles> ().gem, new Vector2 (gemPos.x, gemPos.y), Quaternion.identity);
                        angle += 90;
                    }
                }
            }
            if (target.transform.parent.parent.gameObject.GetComponent<CircleStart> () != null) {
                target.transform.parent.parent.gameObject.GetComponent<CircleStart> ().gemValid1 = true;
            }
            // Notifies the ThrowRocks component on the landed collider's ancestors.
            other.transform.GetComponentInParent<ThrowRocks> ().hit ();
            lastObj = target;
            hit = true;
            point = other.transform.position;
            Vector3 dir = p1.transform.position - point;
            Vector3 dirNorm = dir.normalized;
            // The player is placed on the line from the centre to its current position, 0.2
            // collider units inside the edge. For example, radius 1 and parent scale 1.5 give 1.2.
            float rad = (other.transform.GetComponent<CircleCollider2D> ().radius - 0.2f) * other.transform.parent.transform.localScale.x;
            p1.transform.position = dirNorm * rad + point;
            PlayerControl.trigger = false;
            // LookRotation points the player's up axis at the centre; the extra 180 degrees about
            // z turns it to face away from the circle.
            p1.transform.rotation = Quaternion.LookRotation (Vector3.forward, point - p1.transform.position);
            p1.transform.rotation = Quaternion.Euler (p1.transform.rotation.eulerAngles.x, p1.transform.rotation.eulerAngles.y, p1.transform.rotation.eulerAngles.z + 180);
            // CircleStart circles leave the player unparented for Update to rotate. Other circles
            // parent the player to the collider, so the radius also includes the grandparent's
            // scale and the position is set again.
            if (target.transform.parent.parent.gameObject.GetComponent<CircleStart> () != null) {
                target.transform.parent.parent.gameObject.GetComponent<CircleStart> ().gemValid1 = true;
            } else {
                p1.transform.parent = other.gameObject.transform;
                rad = (other.transform.GetComponent<CircleCollider2D> ().radius - 0.2f) * other.transform.parent.transform.localScale.x * other.transform.parent.parent.transform.localScale.x;
                p1.transform.position = dirNorm * rad + point;
            }
        }
    }

    void Update(){
        // Rotation per frame is randSpeed × deltaTime × Refs.speedScale degrees. For example,
        // randSpeed 90 at scale 1 turns 90 degrees per second, and at 0.1 it turns 9.
        if (hit && !PlayerControl.gameOverIs && target.transform.parent.transform.parent.transform.GetComponent<CircleStart> () != null) {
            p1.transform.RotateAround (point, Vector3.forward, target.transform.parent.transform.parent.transform.GetComponent<CircleStart> ().randSpeed * Time.deltaTime * Refs.speedScale);
        }
    }

}
