/*
 * Closes the prize machine screen: status 0 returns to the end menu, and any other value opens the
 * character menu.
 */
using UnityEngine;

public class PrizeMachineToMenu : MonoBehaviour
{
    public void endMenu()
    {
        if (PrizeMachineToMenu.status == 0)
        {
            base.gameObject.SetActive(false);
            GameObject endMenu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu;
            endMenu.SetActive(true);
            // Clears a pending "restart" trigger so the end menu does not act on it when shown.
            endMenu.GetComponent<Animator>().ResetTrigger("restart");
        }
        else
        {
            this.charS.SetActive(true);
            this.selectChar.gameObject.SetActive(true);
            this.selectChar.Play("characters_menu_appear", -1, 0f);
        }
    }

    /// <summary>
    /// Starts at 1, so the character menu path is taken until status becomes 0.
    /// </summary>
    public static int status = 1;

    public GameObject charS;

    public Animator selectChar;
}
