/*
 * Spawns lava bubble effects while this trigger overlaps a collider named lava. It spawns at most
 * one bubble per 0.1 s of accumulated overlap, scattered across the parent-scaled collider radius.
 */
using UnityEngine;

public class LavaBubble : MonoBehaviour
{
    public GameObject lava_inside;
    private float timer;
    private float time = 0.1f;
    private float radius;

    // Use this for initialization
    void Start ()
    {
        // Half the collider radius times the parent's x scale; for example, radius 2 under scale
        // 1.5 gives 1.5. Requires a CircleCollider2D and a parent.
        radius = GetComponent<CircleCollider2D>().radius/2*transform.parent.transform.localScale.x;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.name == "lava")
        {
            // The timer advances only on frames with lava contact and is not cleared when contact
            // ends, so leftover time carries into the next overlap.
            timer += Time.deltaTime;

            if (timer >= time)
            {
                timer = 0;
                FadeLavaSound.skaitliukas++;
                GameObject tmp = Instantiate(lava_inside, new Vector3(Random.Range(-radius - 0.5f, radius + 0.5f), 0, 0),Quaternion.identity);
                tmp.GetComponentInChildren<Animator>().SetTrigger("bubble");
                // Replaces the position given to Instantiate: x lands within the radius of this
                // object, and y takes the lava's height.
                tmp.transform.position = new Vector3(transform.position.x + Random.Range(-radius, radius), other.transform.position.y, 0);
                tmp.transform.parent = Camera.main.transform.GetChild(0).transform;
                // Setting the parent keeps the world position; local y is then pinned to -4.21 in
                // the camera child's frame, so bubbles sit at a fixed height while x keeps its
                // placement.
                tmp.transform.localPosition = new Vector3(tmp.transform.localPosition.x, -4.21f, 0);
                float scaleKoef = Random.Range(0.2f, 0.3f);
                tmp.transform.localScale = new Vector3(scaleKoef, scaleKoef, scaleKoef);
            }
        }
    }

   

}
