/*
 * A rightward-only slide-out that disables SetupMultiple on start, moves toward x 9 at speed per
 * second, then runs the same camera handoff and playNext restart dispatch as MoveOut.
 */
using UnityEngine;


public class MoveOutMultipleLine : MonoBehaviour
{
    public float speed;
    
    // Use this for initialization
    void Start()
    {
        // Requires a SetupMultiple on this object; otherwise GetComponent returns null and this
        // line throws.
        GetComponent<SetupMultiple>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (transform.position.x < 9)
        {
            transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
        }
        else if (!Camera.main.transform.GetComponent<CameraTeleport>().enabled)
        {
            Camera.main.transform.position = new Vector3(0, -10, -10);
            Camera.main.transform.GetComponent<CameraTeleport>().enabled = true;
            Camera.main.transform.GetChild(1).GetComponent<OffsetChange>().speed = 10;

            GameObject tmp = GameObject.FindGameObjectWithTag("P1");
            // playNext values not listed here leave the player untouched.
            if (CameraTeleport.playNext == "main_menu" || CameraTeleport.playNext == "main_menuFast")
                tmp.GetComponent<PlayerControl>().RestartEnd();
            else if (CameraTeleport.playNext == "gift")
                tmp.GetComponent<PlayerControl>().RestartGift();
            else if (CameraTeleport.playNext == "prize_machine")
                tmp.GetComponent<PlayerControl>().RestartGift();
            else if (CameraTeleport.playNext == "restart")
                tmp.GetComponent<PlayerControl>().RestartEnd();
            else if (CameraTeleport.playNext == "charsFast")
                tmp.GetComponent<PlayerControl>().RestartGift();
            else if (CameraTeleport.playNext == "chars")
                tmp.GetComponent<PlayerControl>().RestartGift();
        }
    }
}
