/*
 * Turns each rock to a random angle once, moves it down every frame scaled by scaleTime, and
 * destroys it once it is 6 units below the camera.
 */
using UnityEngine;

public class RockMovement : MonoBehaviour {
	public float speed;
	public static float scaleTime = 1.0f;
	
	void Start () {
		transform.rotation = Quaternion.Euler(0,0,Random.Range(0f, 360f));

	}
	
	void Update () {
		transform.position -= new Vector3(0, speed * Time.deltaTime * scaleTime, 0);
		if (transform.position.y < Camera.main.transform.position.y - 6) {
			Destroy(gameObject);		
		}
	}
}
