/*
 * While the object is near the camera, drops small rocks at a fixed interval scaled by the shared
 * static scaleTime, and scatters eight at once when hit is called. Rocks land at a random x across
 * the object's scaled collider size. Rock prefabs come from the Refs component on the object
 * tagged Refs.
 */
using UnityEngine;

public class ThrowRocks : MonoBehaviour {
	public static float scaleTime=1;
	public float time;
	float timer;
	float diameter;
	void Start () {
		// Collider radius times the first child's x scale, computed once at start, so later scale
		// changes are not picked up.
		diameter = transform.GetComponentInChildren<CircleCollider2D> ().radius * transform.GetChild(0).localScale.x;
	}
	
	void Update () {
		// Rocks only drop while the object's y lies between five units below the camera and half
		// this value plus five above it.
		if (transform.position.y > Camera.main.transform.position.y - 5f) {
			if (transform.position.y < Camera.main.transform.position.y + diameter / 2 + 5) {
				// scaleTime is static, so changing it alters the drop rate of every instance at
				// once, and zero stops timed drops.
				timer += Time.deltaTime*scaleTime;
				if (timer >= time) {
					GameObject rock=Instantiate (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().rocks [Random.Range (0, GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().rocks.Count)], new Vector3 (transform.position.x + Random.Range (-diameter / 2, diameter / 2), transform.position.y, 0), Quaternion.identity);
					float scale = Random.Range (0.2f, 0.4f);
					rock.transform.localScale = new Vector3 (scale, scale, scale);
					timer = 0f;
				}
			}
		}
	}
	//when hit, throw 8 rocks
	public void hit()
	{
		for (int i = 0; i < 8; i++) {
			// Each rock in the burst gets its own y jitter of up to 0.3 around the object, unlike
			// the timed drops.
			float y=transform.position.y + Random.Range (-0.3f, 0.3f);
			GameObject rock = Instantiate (GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().rocks [Random.Range (0, GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().rocks.Count)], new Vector3 (transform.position.x + Random.Range (-diameter / 2, diameter / 2), y, 0), Quaternion.identity);
			float scale = Random.Range (0.2f, 0.4f);
			rock.transform.localScale = new Vector3 (scale, scale, scale);
		}
	}
}
