using UnityEngine;

/// <summary>
/// instantiateSmoke spawns the smoke prefab here with a random Z rotation from 0 to 360 degrees.
/// </summary>
public class SpawnSmoke : MonoBehaviour {

	public GameObject smoke;
	
	public void instantiateSmoke(){
		Object.Instantiate(smoke, this.transform.position, Quaternion.Euler(0.0f,0.0f,Random.Range(0.0f,360.0f)));
	}
}
