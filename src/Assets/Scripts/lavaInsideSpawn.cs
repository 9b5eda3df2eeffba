/*
 * Each time the timer reaches time seconds, it spawns a lava_inside copy under this object at a
 * random x in -4 to 4 and local y -5.5. The copy's first child is scaled by a random factor of
 * 0.07 to 0.18.
 */
using UnityEngine;

public class lavaInsideSpawn : MonoBehaviour
{
    public GameObject lava_inside;
    private float timer;
    public float time = 1f;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= time)
        {
            timer = 0f;
            // The position given here is replaced by the local position set after parenting.
            GameObject secondItem = Instantiate(lava_inside, new Vector3(Random.Range(-4.0f, 4.0f), 0, 0), Quaternion.identity);//SECOND SPAWN
            secondItem.transform.parent = transform;
            secondItem.transform.localPosition = new Vector3(Random.Range(-4.0f, 4.0f), -5.5f, 0);
            float randomSizer = Random.Range(0.07f, 0.18f);
            secondItem.transform.GetChild(0).localScale = new Vector3(randomSizer, randomSizer, randomSizer);
        }
    }
}
