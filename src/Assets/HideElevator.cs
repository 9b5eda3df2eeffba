/*
 * Deactivates this object's parent, then re-enables and restarts the assigned elevator controller.
 */
using UnityEngine;

public class HideElevator : MonoBehaviour {

    public ElevatorController elevatorController;

    public void hide(){
        transform.parent.gameObject.SetActive (false);
        elevatorController.enabled = true;
        elevatorController.restart ();
    }
}
