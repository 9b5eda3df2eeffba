/*
 * Scrolls this renderer's texture vertically and wraps the offset back to zero once it passes 1.
 * speed starts from the main camera's CameraMovement and can be set from outside, as the slide-out
 * scripts do.
 */
using UnityEngine;

using UnityEngine.UI;

public class OffsetChange : MonoBehaviour {

    private Renderer rend;
    public float speed;

    public float velocityKoef = 0.1f;

	// Use this for initialization
	void Start () {
        rend = GetComponent<Renderer>();
        speed = Camera.main.GetComponent<CameraMovement>().speed;
    }

    // Update is called once per frame
    void Update()
    {
        // Offset grows by speed times velocityKoef times scaleTime per second; for example, 5, 0.1
        // and 1 give 0.5 per second, so it wraps every 2 s.
        rend.material.mainTextureOffset = new Vector2(0, rend.material.mainTextureOffset.y + Time.smoothDeltaTime * speed * velocityKoef * CameraMovement.scaleTime);
        if (rend.material.mainTextureOffset.y > 1)
            rend.material.mainTextureOffset = Vector2.zero;
    }
}
