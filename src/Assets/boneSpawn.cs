/*
 * Spawns a bone every 0.1 to 0.2 seconds as a child of this object. Each bone gets a random sprite
 * from bones, a local x between -4 and 4, a local y between -5.6 and -5.04, and a random
 * horizontal flip.
 */
using UnityEngine;

public class boneSpawn : MonoBehaviour {
	public GameObject bone;
	public System.Collections.Generic.List<Sprite> bones;
	float timer;
	float time;
	void Start () {
	
	}
	
	void Update () {
		timer += Time.deltaTime;
		// time starts at zero, so the first bone appears on the first frame.
		if (timer >= time) {
			timer = 0;
			time = Random.Range (0.1f, 0.2f);
			GameObject boneObj = Instantiate (bone, new Vector3 (Random.Range (-4f, 4f), 0, 0), Quaternion.identity);
			// The local position set below is applied after parenting, so it places the bone
			// relative to this object and overrides the x passed to Instantiate.
			boneObj.transform.parent = transform;
			boneObj.GetComponentInChildren<SpriteRenderer> ().sprite = bones [Random.Range (0, bones.Count)];
			boneObj.transform.localPosition = new Vector3 (Random.Range (-4f, 4f), Random.Range (-5.6f, -5.04f), 0);
			boneObj.transform.localScale = new Vector3 (Mathf.Sign (Random.Range (-1f, 1f)), 1, 1);
		}
	}
}
