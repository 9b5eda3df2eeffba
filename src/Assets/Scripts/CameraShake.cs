/*
 * Shakes the camera sideways from time to time while SpawnExplosion.valid is 1 and the camera is
 * above y 5. After a random gap between minGapSeconds and maxGapSeconds it plays a sound. It then
 * shifts the camera's x by shakeStrength in alternating directions every oneShakeLength. The first
 * two children move the opposite way, so they keep their world position. When done it resets the
 * positions and rolls a new gap.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	private float timerOverall;

	public float minGapSeconds = 5;
	public float maxGapSeconds = 10;

	public int howManyShakes = 5;
	public float oneShakeLength = 0.2f;
	public float shakeStrength = 3;

	private float timer;
	private bool shaking;
	private int skaitliukas;
	/// <summary>
	/// -1 differs from every count, so the first step is applied on the same frame shaking starts.
	/// </summary>
	private int tempSkaitliukas = -1;
	private float gap;
	// Use this for initialization
	void Start () {
		gap = Random.Range (minGapSeconds, maxGapSeconds);
	}

	// Update is called once per frame
	void Update () {
		if (SpawnExplosion.valid == 1) {
			Vector3 position = Camera.main.transform.position;
			if (position.y > 5 && shaking == false) {
				timerOverall += Time.deltaTime;
				if (timerOverall >= gap) {
					Sounds.manager.GetComponent<Sounds> ().PlayOnce(Sounds.manager.GetComponents<AudioSource> () [15]);
					shaking = true;
					skaitliukas = 0;
					tempSkaitliukas = -1;
				}
			}
			if (shaking) {
				timer += Time.deltaTime;
				if (timer >= oneShakeLength) {
					timer = 0;
					skaitliukas ++;
				}
				if (skaitliukas != tempSkaitliukas) {
					tempSkaitliukas = skaitliukas;
					// With the default of 5, counts 0 through 5 each apply once (+, -, +, -, +,
					// -), six moves that net zero. Reaching 5 triggers the reset in the same
					// frame.
					if (skaitliukas % 2 == 0) {
						Camera.main.transform.position += new Vector3(shakeStrength, 0, 0);
						Camera.main.transform.GetChild(0).transform.localPosition -= new Vector3(shakeStrength, 0, 0);
						Camera.main.transform.GetChild(1).transform.localPosition -= new Vector3(shakeStrength, 0, 0);
					} else {
						Camera.main.transform.position -= new Vector3(shakeStrength, 0, 0);
						Camera.main.transform.GetChild(0).transform.localPosition += new Vector3(shakeStrength, 0, 0);
						Camera.main.transform.GetChild(1).transform.localPosition += new Vector3(shakeStrength, 0, 0);
					}
				}
				if (skaitliukas >= howManyShakes) {
					skaitliukas = 0;
					// The reset writes fixed positions for the camera and both children instead of
					// undoing the offsets, so any change to their resting positions must be copied
					// here.
					Camera.main.transform.position = new Vector3 (0, Camera.main.transform.position.y, -10);
					Camera.main.transform.GetChild(0).transform.localPosition = new Vector3 (0, 0.93f, 10);
					Camera.main.transform.GetChild(1).transform.localPosition = new Vector3 (0, 0, 11);
					shaking = false;
					timerOverall = 0;
					gap = Random.Range (minGapSeconds, maxGapSeconds);
					tempSkaitliukas = -1;
				}
			}
		}
	}
}
