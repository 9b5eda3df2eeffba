/*
 * Shows the end menu from Refs and replays its appear animation from the first frame.
 */
using UnityEngine;

public class EndMenuAgain : MonoBehaviour
{
    public void endMenuAgain(){
        GameObject menu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu;
        menu.SetActive(true);
        menu.GetComponent<Animator>().Play("end_menu_appear",-1,0);
    }
}
