/*
 * Spawns lava_inside copies under this object at a random x in -4 to 4 and local y -4.21, each
 * scaled by a random 0.1 to 0.3.
 */
using UnityEngine;

public class lavaSpawn : MonoBehaviour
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
            // Only the first spawn waits the initial time of 1 second; each later wait is a random
            // 0.1 to 0.6 seconds.
            time = Random.Range(0.1f, 0.6f);
            GameObject secondItem = Instantiate(lava_inside, new Vector3(Random.Range(-4.0f, 4.0f), 0, 0), Quaternion.identity);//SECOND SPAWN
            secondItem.transform.parent = transform;
            secondItem.transform.localPosition = new Vector3(Random.Range(-4.0f, 4.0f), -4.21f, 0);
            float randomSizer = Random.Range(0.1f, 0.3f);
            secondItem.transform.localScale = new Vector3(randomSizer, randomSizer, randomSizer);
        }
    }
}
