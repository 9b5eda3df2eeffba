/*
 * Moves its object along a sine wave away from x = 0, spinning it and spawning a flame every 0.05
 * to 0.1 seconds. It calls PlayerControl.gameOver when the object passes the left screen edge, or
 * a right bound set by the shorter screen side, by more than one unit.
 */
using UnityEngine;

public class GameOverLava : MonoBehaviour {
	public GameObject spawnFlame;
	
	private float spawnTimer;
	private float timer1;
	
	private float timer;
	private Vector3 startPos;
	private float step;
	private float kryptis;
	// Use this for initialization
	void Start () {
		restart();
	}
	
	public void restart() {
		// kryptis is the sign of the start x, so an object right of 0 keeps moving right;
		// Mathf.Sign gives 1 at x = 0.
		kryptis = Mathf.Sign(transform.position.x);
		timer = 0f;
		timer1 = 0f;
		spawnTimer = Random.Range(0.05f, 0.1f);
		step = Random.Range(0.9f, 1f);
		startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		timer1 += Time.deltaTime;
		if (timer1 >= spawnTimer) {
			spawnTimer = Random.Range(0.05f, 0.1f);
			timer1 = 0f;
			Instantiate(spawnFlame, transform.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 360f))));
		}			
			
		timer += step * Time.deltaTime;
		// x moves 2 units per unit of timer, and y swings by 1 around the start height; for
		// example, at timer π/4 the y offset is sin(π/2) = 1.
		transform.position = new Vector3(startPos.x + kryptis * 2f * timer, startPos.y + 1f * Mathf.Sin(2f * timer));
		// Spins around a point 0.3 units down its own up axis, at 280 degrees per second.
		transform.RotateAround(transform.position - transform.up * 0.3f, Vector3.forward, 280 * Time.deltaTime);
		
		// The right bound uses Mathf.Min(width, height) pixels, so on a wide screen it lies left
		// of the actual screen edge.
		if (transform.position.x > Camera.main.ScreenToWorldPoint(new Vector3(Mathf.Min(Screen.width, Screen.height),0,0)).x + 1f ||
			transform.position.x < Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x - 1f) {
			GetComponent<PlayerControl>().gameOver();
		}
	}
}
