/*
 * While the static valid flag equals 1, spawns an explosion at a random interval between
 * gapTimeMin and gapTimeMax. It appears at either the left screen edge or the world x of the
 * screen point min(width, height), within three units above or below the camera. The copy on the
 * second side is mirrored by a negative x scale.
 */
using UnityEngine;

public class SpawnExplosion : MonoBehaviour {
	public static int valid=1;
	public GameObject explosion;
    public System.Collections.Generic.List<UnityEngine.GameObject> rocks;
	public float gapTimeMin,gapTimeMax;
	float timer=0, gapTime;
	
	void Start () {
		// The first interval is drawn once here; Update draws a new one after each spawn.
		gapTime=Random.Range (gapTimeMin, gapTimeMax);
	}

	void Update () {
		if (valid == 1) {
			timer += Time.deltaTime;
			if (timer > gapTime) {
				gapTime = Random.Range (gapTimeMin, gapTimeMax);
				timer = 0;
				// Mathf.Sign returns 1 for zero or positive values and -1 otherwise, which gives
				// roughly a coin flip between the two sides.
				float xPos = Mathf.Sign (Random.Range (-1f, 1f));
				if (xPos > 0) {
					Instantiate (explosion, new Vector3 (Camera.main.ScreenToWorldPoint(new Vector2(0,0)).x, Random.Range (Camera.main.transform.position.y - 3, Camera.main.transform.position.y + 3), 0), Quaternion.identity);
				} else {
					GameObject expl = Instantiate (explosion, new Vector3 (Camera.main.ScreenToWorldPoint(new Vector2(Mathf.Min(Screen.width,Screen.height),0)).x, Random.Range (Camera.main.transform.position.y - 3, Camera.main.transform.position.y + 3), 0), Quaternion.identity);
					expl.transform.localScale = new Vector3 (-1, 1, 1);
				}
			}
		}
	}
}
