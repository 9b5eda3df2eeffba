using UnityEngine;

/// <summary>
/// destroy removes this component's whole GameObject, children included, from the scene.
/// </summary>
public class Destroy : MonoBehaviour {
	
	public void destroy(){
		Object.Destroy (this.gameObject);
	}
}
