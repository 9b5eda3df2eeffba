using UnityEngine;

/// <summary>
/// disableParent deactivates the parent GameObject, so this object goes inactive with it.
/// </summary>
public class Disable_parent : MonoBehaviour {
	
	public void disableParent(){
		this.transform.parent.gameObject.SetActive(false);
	}
}
