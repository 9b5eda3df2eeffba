/*
 * Scrolls the main camera upward each frame until it passes y = 0, then parks it at the origin,
 * passes the CameraMovement speed to the OffsetChange component, switches off both that component
 * and itself, and runs one follow-up chosen by the static playNext string. teleport disables
 * CameraMovement, which leaves this Update as the only code here that moves the camera. The
 * follow-ups restart play, reveal the gift or the prize machine, or open the characters or main
 * menu. The plain menu names wait 0.7 seconds first; the Fast variants act at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class CameraTeleport : MonoBehaviour
{
    /// <summary>
    /// Read once per arrival by pNext and must match one of its branch names; any other value, null
    /// included, makes the arrival do nothing beyond stopping the camera.
    /// </summary>
    public static string playNext;
    public OffsetChange offsetChange;
    public float primarySpeed;
    public GameObject gift;
    public GameObject prize_machine;
    public GameObject characters;
    public void teleport()
    {
        Camera.main.transform.GetComponent<CameraMovement>().enabled = false;
    }
    void Update()
    {
        // Rises at primarySpeed units per second; e.g. a speed of 5 with a 0.02 s frame adds 0.1.
        Camera.main.transform.position += new Vector3(0, primarySpeed * Time.deltaTime, 0);
        if(Camera.main.transform.position.y > 0){
            Camera.main.transform.position = new Vector3(0,0,-10);
            offsetChange.speed = Camera.main.transform.GetComponent<CameraMovement>().speed;
            offsetChange.enabled = false;
            // Disabling stops further Update calls, so pNext runs only once per arrival;
            // coroutines it starts keep running because disabling a MonoBehaviour does not stop
            // them.
            this.GetComponent<CameraTeleport>().enabled = false;
            pNext();
        }
    }
    public void pNext(){
        if(playNext == "restart"){
            GameObject p1 = GameObject.FindGameObjectWithTag("P1");
            p1.GetComponent<PlayerControl>().RestartWithout();
            p1.GetComponent<PlayerControl>().tutorial.SetActive(true);
            p1.GetComponent<PlayerControl>().tutorial_text.SetActive(true);
            // Play with layer -1 and normalized time 0 restarts the state from its first frame;
            // every animation below uses the same pattern.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("char1_idle", -1, 0);
            GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().enabled = true;
        }else if(playNext == "gift"){
            // Puts the gift's parent at x = 0 at the camera's height and recentres the gift
            // horizontally inside it before showing it, so it appears in view.
            gift.transform.parent.transform.position = new Vector3(0, Camera.main.transform.position.y, 0);
            gift.transform.localPosition = new Vector3(0,gift.transform.localPosition.y,0);
            gift.transform.parent.gameObject.SetActive(true);
            gift.GetComponent<Animator>().Play("gift_appear",-1,0);
        }else if(playNext == "chars"){
            StartCoroutine("toChars");
        }else if(playNext == "charsFast"){
            GameObject chars = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharactersMenu;
            chars.SetActive(true);
            // The PlayerPrefs value selected is used as a child index under P1's first child to
            // reach the chosen character's PrizeMachineToMenu.
            GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).transform.GetComponent<PrizeMachineToMenu>().endMenu();
        }else if(playNext == "prize_machine"){
            // Hides the selected character before the prize machine is shown.
            GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).gameObject.SetActive(false);
            prize_machine.transform.parent.transform.position = new Vector3(0, Camera.main.transform.position.y, 0);
            prize_machine.transform.localPosition = new Vector3(0,prize_machine.transform.localPosition.y,0);
            prize_machine.transform.parent.gameObject.SetActive(true);
            prize_machine.SetActive(true);
            prize_machine.GetComponent<Animator>().Play("prize_machine_appear",-1,0);
        }else if(playNext == "main_menuFast"){
            GameObject p1 = GameObject.FindGameObjectWithTag("P1");
            p1.GetComponent<PlayerControl>().RestartWithout();
            GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().tutorial.SetActive(false);
            GameObject menu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().MainMenu;
            menu.SetActive(true);
            menu.GetComponent<Animator>().ResetTrigger("dis");
            menu.GetComponent<Animator>().Play("mainmenu_anim2",-1,0);
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("char1_menu2", -1, 0);
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().ResetTrigger("startGame");
            GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().enabled = false;
        }else if(playNext == "main_menu"){
            // StartCoroutine is given the method name as a string, so renaming toMenu or toChars
            // breaks these calls without a compile error.
            StartCoroutine("toMenu");
        }
    }
    IEnumerator toMenu()
    {
        // Runs the same steps as the main_menuFast branch, only 0.7 seconds later.
        yield return new WaitForSeconds(0.7f);
        GameObject p1 = GameObject.FindGameObjectWithTag("P1");
        p1.GetComponent<PlayerControl>().RestartWithout();
        GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().tutorial.SetActive(false);
        GameObject main = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().MainMenu;
        main.SetActive(true);
        main.GetComponent<Animator>().ResetTrigger("dis");
        main.GetComponent<Animator>().Play("mainmenu_anim2",-1,0);
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("char1_menu2", -1, 0);
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().ResetTrigger("startGame");
        GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().enabled = false;
    }
     IEnumerator toChars()
    {
        // Runs the same steps as charsFast after the same 0.7 second delay.
        yield return new WaitForSeconds(0.7f);
        GameObject chars = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharactersMenu;
        chars.SetActive(true);
        GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).transform.GetComponent<PrizeMachineToMenu>().endMenu();
    }
}
