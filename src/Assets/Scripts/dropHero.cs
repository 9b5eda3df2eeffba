/*
 * Detaches the object tagged P1 from its parent and sets it at x 0 with no rotation. It then
 * raises the sprite sorting orders of the hero picked by the saved "selected" index, and turns on
 * camera following, offset change, player control and hit detection so the hero can play.
 */
using UnityEngine;

public class dropHero : MonoBehaviour
{
    public void drop()
    {
        SpawnExplosion.valid = 1;
        HitTrigger.hit = false;
        GameObject p1 = GameObject.FindGameObjectWithTag("P1");
        // Unparenting first makes the next localPosition a world position, so only x is moved.
        p1.transform.parent = null;
        p1.transform.localPosition = new Vector3(0, p1.transform.localPosition.y, p1.transform.localPosition.z);
        p1.transform.localRotation = Quaternion.identity;
        int selected = PlayerPrefs.GetInt("selected");
        p1.transform.GetChild(0).GetChild(selected).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 24;
        p1.transform.GetChild(0).GetChild(selected).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 25;
        // Only heroes with more than one sprite under child 1 get these extra layers set.
        if (p1.transform.GetChild(0).GetChild(selected).GetChild(1).childCount > 1)
        {
            p1.transform.GetChild(0).GetChild(selected).GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 23;
            p1.transform.GetChild(0).GetChild(selected).GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 23;
        }
        Camera.main.transform.GetComponent<CameraMovement>().enabled = true;
        Camera.main.transform.GetChild(1).GetComponent<OffsetChange>().enabled = true;
        p1.GetComponent<PlayerControl>().enabled = true;
        p1.GetComponentInChildren<HitTrigger>().enabled = true;
    }
}
