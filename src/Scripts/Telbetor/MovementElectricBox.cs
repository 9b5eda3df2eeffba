/*
 * Fades this object's sound with distance from the camera and destroys the object once it falls
 * more than 7 units below the camera.
 */
using UnityEngine;

public class MovementElectricBox : MonoBehaviour {

    private AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update ()
    {
        // Volume is 0.45 minus 0.07 per unit of 2D distance, so 3 units gives 0.24 and it reaches
        // 0 near 6.4 units; it is muted while Refs.speedScale is below 1.
        if (Refs.speedScale >= 1f)
            audioSource.volume = 0.45f - (new Vector2(transform.position.x, transform.position.y) -
                               new Vector2(Camera.main.transform.position.x, Camera.main.transform.position.y)).magnitude * 0.07f;
        else
            audioSource.volume = 0f;

        if (transform.position.y < Camera.main.transform.position.y - 7)
            Destroy(gameObject);
	}
}
