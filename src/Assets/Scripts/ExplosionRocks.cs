/*
 * On start, plays its explosion sound at a slightly varied pitch. It then spawns random rock
 * prefabs from the spawnExplosion list at this position with random rotations, and enables the
 * left or right mover by the sign of its x scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosionRocks : MonoBehaviour {
	private List<GameObject> rocks;
	
	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().pitch = Random.Range(0.98f, 1.02f);
		Sounds.manager.GetComponent<Sounds>().PlayOnce(GetComponent<AudioSource>());
		
		rocks = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().spawnExplosion.rocks;
				
		// The upper bound is drawn again at every loop test, but every draw is 2 to 4, so 2 to 4
		// rocks are spawned.
		for (int i = 0; i < Random.Range(2, 5); i++) {
			GameObject rock = Instantiate(rocks[Random.Range(0, rocks.Count)], transform.position, Quaternion.Euler (new Vector3(0, 0, Random.Range(0f, 360f))));
			// A positive x scale enables the mover that drifts toward +x; otherwise the mirrored
			// one.
			if (transform.localScale.x > 0) {
				rock.GetComponent<ExplosionFxMovementLeftSide>().enabled = true;
			}
			else {
				rock.GetComponent<ExplosionFxMovementRightSide>().enabled = true;
			}
		}
	}
}
