/*
 * Mirrors the left-side mover, so the piece drifts toward -x. It rises while ySpeed is divided by
 * daliklisUp, then falls with ySpeed multiplied by daugiklisDown up to its start value. It spins
 * throughout and is destroyed 6 units below the camera.
 */
using UnityEngine;

public class ExplosionFxMovementRightSide : MonoBehaviour {
	public float minRotationSpeed;
	public float maxRotationSpeed;
	
	public float minXSpeed;
	public float maxXSpeed;
	private float ySpeed;
	private float xSpeed;
	
	public float minYSpeed;
	public float maxYSpeed;
	
	public float daugiklisDown;
	public float daliklisUp;
	
	private float startYSpeed;
	
	private float pakilimas;
	private float rotationSpeed;
	
	private bool goUp = true;
	
	public static float scaleTime = 1f;
	// Use this for initialization
	void Start () {
		rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
		startYSpeed = ySpeed = Random.Range(minYSpeed, maxYSpeed);
		xSpeed = Random.Range(minXSpeed, maxXSpeed);
	
		
	}
	
	void Update () {
		// Once ySpeed is 0.2 or less, goUp turns false and the rise never resumes.
		if (ySpeed > 0.2f && goUp) {
			// Subtracting (xSpeed, -ySpeed) moves the piece left and up; the fall branch subtracts
			// (xSpeed, ySpeed), moving it left and down.
			transform.position -= new Vector3(xSpeed, -ySpeed, 0) * Time.deltaTime * scaleTime;
			ySpeed /= daliklisUp;
		}
		else {
			goUp = false;
			transform.position -= new Vector3(xSpeed, ySpeed, 0) * Time.deltaTime * scaleTime;
			// Fall speed is capped at the random start speed.
			ySpeed = Mathf.Min(startYSpeed, ySpeed * daugiklisDown);	
			
		}
		
		transform.Rotate(new Vector3(0, 0, rotationSpeed) * Time.deltaTime);
		
		if (transform.position.y < Camera.main.transform.position.y - 6f) {
			GetComponent<ExplosionFxMovementRightSide>().enabled = false;
			Destroy(gameObject);
		}
	}
}
