using UnityEngine;

public class Smoke_movement : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
		// Random.Range can return 0, which Sign maps to 1. The magnitude stays as set.
		speed = Mathf.Sign (Random.Range (-1f, 1f)) * speed;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += new Vector3 (speed * Time.deltaTime, 0, 0);
	}
}
