/*
 * Destroys its parent object once this object is more than seven units below the camera.
 */
using UnityEngine;
public class GemPositionDestroy : MonoBehaviour {
    void Update(){
        if (transform.position.y + 2 < Camera.main.transform.position.y - 5.0f) {
            Destroy (transform.parent.gameObject);
        }
    }
}
