using UnityEngine;
using Prime31;

/// <summary>
/// Has no handlers and Start is empty, so attaching it does nothing.
/// </summary>
public class StoreKitEventListener : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	}
}
