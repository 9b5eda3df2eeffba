/*
 * Reacts to trigger contacts on the player's collider object. A gem adds 1 and a red gem adds 5 to
 * the saved "gems" count, and each updates the gem counter on screen. Lava ends the run by slowing
 * the game and moving the player under a death animation. An elevator contact parents the player
 * to the elevator. The player object tagged "P1" is cached in Start, before any trigger can fire.
 * The elevator catch shares the static flags HitTrigger.hit and ElevatorCatch.valid with other
 * components, so it happens once per catch.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;
public class GemCollect : MonoBehaviour {

    /// <summary>
    /// Prefab spawned at the player's position when lava is touched; its first child becomes the
    /// player's new parent.
    /// </summary>
    public GameObject char_die;
    private GameObject p1;
    /// <summary>
    /// Elevator object whose ElevatorMovement is switched off and ElevatorCatch switched on when
    /// the player is caught.
    /// </summary>
    public GameObject elevator;

    void Start(){
        p1 = GameObject.FindGameObjectWithTag("P1");
    }

    /// <summary>
    /// Every collider other than "ground" must sit at least two levels deep, because its
    /// grandparent's name is read before the lava and elevator names are checked.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other){
        if (other.transform.name != "ground") {
            // Gems are identified by their grandparent's name, so a spawned prefab instance
            // ("(Clone)") is matched rather than the child collider that was hit.
            if (other.transform.parent.parent.name == "gem(Clone)") {
                var dict = new Dictionary<string,string>();
                dict.Add("Gem","Yellow");
                FlurryAnalytics.logEvent("Gem collect",dict,false);
                // The collider leaves trigger mode before the count changes; the gem object is not
                // destroyed here but left to its disappear animation.
                other.GetComponent<PolygonCollider2D> ().isTrigger = false;
                // PlayerPrefs.GetInt returns 0 for a missing key, so the first gem ever collected
                // stores 1; Save writes the value immediately.
                PlayerPrefs.SetInt ("gems",PlayerPrefs.GetInt("gems")+1);
                PlayerPrefs.Save ();
                Sounds.manager.GetComponent<Sounds> ().PlayOnce(Sounds.manager.GetComponents<AudioSource> ()[7]);
                GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().gemsUpdate.GetComponent<GemsUpdate> ().updateGems ();
                // Layer -1 with normalized time 0 restarts the counter animation from its first
                // frame, even if it is already playing.
                GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().gemsUpdate.transform.GetComponentInParent<Animator> ().Play ("gems_menu_addgemsnosound",-1, 0f);
                other.transform.parent.GetComponent<Animator> ().Play ("gem_disappear",-1, 0f);
            } else if (other.transform.parent.parent.name == "gem_red(Clone)") {
                var dict = new Dictionary<string,string>();
                dict.Add("Gem","Blue");
                FlurryAnalytics.logEvent("Gem collect",dict,false);
                other.GetComponent<PolygonCollider2D> ().isTrigger = false;
                PlayerPrefs.SetInt ("gems",PlayerPrefs.GetInt("gems")+5);
                PlayerPrefs.Save ();
                Sounds.manager.GetComponent<Sounds> ().PlayOnce(Sounds.manager.GetComponents<AudioSource> ()[4]);
                GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().gemsUpdate.GetComponent<GemsUpdate> ().updateGems ();
                GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().gemsUpdate.transform.GetComponentInParent<Animator> ().Play ("gems_menu_addgemsnosound",-1, 0f);
                other.transform.parent.GetComponent<Animator> ().Play ("gem_disappear",-1, 0f);
            } else if (other.name == "lava") {
                // Hides the NoScript sprite under the player; HitTrigger shows it again on the
                // next landing.
                NoScript no = GameObject.FindGameObjectWithTag("P1").transform.GetComponentInChildren<NoScript>();
                if (no != null) {
                    no.transform.GetComponent<SpriteRenderer> ().enabled = false;
                }
                // Scales the rotation speed that HitTrigger.Update applies. For example, 90
                // degrees per second becomes 9.
                Refs.speedScale = 0.1f;
                FlurryAnalytics.logEvent("Game Over lava",false);
                // Detaches the player from whatever circle or elevator carried it, so it no longer
                // follows that object.
                if (p1.transform.parent != null) {
                    p1.transform.parent = null;
                }
                // Stops the camera and its second child's offset from following the player.
                Camera.main.transform.GetComponent<CameraMovement>().enabled = false;
                Camera.main.transform.GetChild (1).GetComponent<OffsetChange> ().enabled = false;
                Sounds.manager.GetComponent<Sounds> ().PlayMusic (Sounds.manager.GetComponents<AudioSource> () [13]);
                p1.GetComponent<PlayerControl>().gameOverLava ();
                p1.GetComponent<PlayerControl>().enabled = false;
                GameObject b = Instantiate (char_die, p1.transform.position, Quaternion.identity);
                // The player is parented to the death prefab's first child at a fixed local
                // offset, so it moves with the char_die_inner animation.
                p1.transform.parent = b.transform.GetChild (0).transform;
                p1.transform.localPosition = new Vector3 (0, -0.297f, 0);
                b.GetComponentInChildren<Animator>().Play ("char_die_inner",-1, 0f);
                // Turning off the player's HitTrigger stops any further circle landings after
                // death.
                p1.GetComponentInChildren<HitTrigger> ().enabled = false;
            } else if (other.name == "elevator_outer" && !HitTrigger.hit && ElevatorCatch.valid == 1) {
                FlurryAnalytics.logEvent("Elevator catch",false);
                Refs.elevators += 1;
                HitTrigger.hit = true;
                ElevatorCatch.valid = 0;
                elevator.GetComponent<ElevatorMovement> ().enabled = false;
                elevator.GetComponent<ElevatorCatch> ().enabled = true;
                Camera.main.transform.GetComponent<CameraMovement>().enabled = false;
                Camera.main.transform.GetChild (1).GetComponent<OffsetChange> ().enabled = false;
                p1.GetComponent<PlayerControl>().enabled = false;
                p1.GetComponentInChildren<HitTrigger> ().enabled = false;
                // The player is re-parented to the object tagged "char_position" with no rotation
                // and a small fixed offset, so it rides the elevator.
                p1.transform.parent = GameObject.FindGameObjectWithTag ("char_position").transform;
                GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ().Play ("char1_idle");
                p1.transform.localRotation = Quaternion.identity;
                p1.transform.localPosition = new Vector3 (-0.013f, -0.1f, 0);
                // The saved "selected" value is used as the child index of the chosen character
                // under the player's first child.
                int currentPosition = PlayerPrefs.GetInt ("selected");
                // Raises the chosen character's sprites to sorting orders 79 and 80. When its
                // second child has more than one child, children 1 and 2 get 78 and so stay behind
                // child 0.
                p1.transform.GetChild(0).GetChild(currentPosition).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 79;
                p1.transform.GetChild(0).GetChild(currentPosition).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 80;
                if (p1.transform.GetChild (0).GetChild (currentPosition).GetChild (1).childCount > 1) {
                    p1.transform.GetChild (0).GetChild (currentPosition).GetChild (1).GetChild (1).GetComponent<SpriteRenderer> ().sortingOrder = 78;
                    p1.transform.GetChild (0).GetChild (currentPosition).GetChild (1).GetChild (2).GetComponent<SpriteRenderer> ().sortingOrder = 78;
                }

            }
        }
    }

    /// <summary>
    /// Runs the same catch while the contact continues, so a player already overlapping the
    /// elevator is caught on the first physics step where both guard conditions hold, not only on
    /// entry.
    /// </summary>
    void OnTriggerStay2D(Collider2D other){
        if (other.name == "elevator_outer" && !HitTrigger.hit && ElevatorCatch.valid == 1) {
            Refs.elevators += 1;
            FlurryAnalytics.logEvent("Elevator catch",false);
            HitTrigger.hit = true;
            ElevatorCatch.valid = 0;
            elevator.GetComponent<ElevatorMovement> ().enabled = false;
            elevator.GetComponent<ElevatorCatch> ().enabled = true;
            Camera.main.transform.GetComponent<CameraMovement>().enabled = false;
            Camera.main.transform.GetChild (1).GetComponent<OffsetChange> ().enabled = false;
            p1.GetComponent<PlayerControl>().enabled = false;
            p1.GetComponentInChildren<HitTrigger> ().enabled = false;
            p1.transform.parent = GameObject.FindGameObjectWithTag ("char_position").transform;
            GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ().Play ("char1_idle");
            p1.transform.localRotation = Quaternion.identity;
            p1.transform.localPosition = new Vector3 (-0.013f, -0.1f, 0);
            int currentPosition = PlayerPrefs.GetInt ("selected");
            p1.transform.GetChild(0).GetChild(currentPosition).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 79;
            p1.transform.GetChild(0).GetChild(currentPosition).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 80;
            if (p1.transform.GetChild (0).GetChild (currentPosition).GetChild (1).childCount > 1) {
                p1.transform.GetChild (0).GetChild (currentPosition).GetChild (1).GetChild (1).GetComponent<SpriteRenderer> ().sortingOrder = 78;
                p1.transform.GetChild (0).GetChild (currentPosition).GetChild (1).GetChild (2).GetComponent<SpriteRenderer> ().sortingOrder = 78;
            }

        }
    }

}
