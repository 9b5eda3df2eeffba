/*
 * Refreshes the gem counter reached through the Refs object, after clearing showOldGems. If the
 * counter's parent is active, it then replays the add-coins animation from its start.
 */
using UnityEngine;
using UnityEngine.UI;

//atsinaujinsiu ir sužaidus GameOver Skrine dažnai gemsus  
public class renewGems : MonoBehaviour
{
    public void renewGemsNow()
    {

        GameObject gems = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().gemsUpdate;
        GemsUpdate.showOldGems = false;
        gems.GetComponent<GemsUpdate>().updateGems();
        if (gems.transform.parent.gameObject.activeSelf)
        {
            gems.transform.GetComponentInParent<Animator>().Play("gems_menu_addcoins", -1, 0f);
        }
    }
}
