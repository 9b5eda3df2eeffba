using UnityEngine;

/// <summary>
/// destroy removes the parent GameObject, taking this object and its siblings with it.
/// </summary>
public class Destroy_parent : MonoBehaviour {
	
	public void destroy(){
		Object.Destroy (this.transform.parent.gameObject);
	}
}
