using UnityEngine;

public class CameraMovement : MonoBehaviour {
	public float speed;
	/// <summary>
	/// Scroll multiplier. Start stores its first value in initialScaleTime, and menu scripts set it
	/// to 1.
	/// </summary>
	public static float scaleTime = 2.8f;

	public static float initialScaleTime;
	// Use this for initialization
	void Start () {
		initialScaleTime = scaleTime;
	}
	
	// Update is called once per frame
	void Update () {
		// For example, speed 2 at 60 fps with scaleTime 2.8 gives about 0.093 units per frame, or
		// 5.6 per second.
		transform.position += new Vector3 (0, speed * Time.smoothDeltaTime * scaleTime, 0);
	}
}
