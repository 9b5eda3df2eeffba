using UnityEngine;

/// <summary>
/// disable deactivates this GameObject, which also stops its children from being active.
/// </summary>
public class Disable : MonoBehaviour {
	
	public void disable(){
		this.gameObject.SetActive(false);
	}
}
