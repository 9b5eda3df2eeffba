/*
 * Writes the saved gems count into a text field on enable and on request. Nothing is written while
 * the static showOldGems flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemsUpdate : MonoBehaviour {

    public Text gems;
    public static bool showOldGems;

    void OnEnable(){
        updateGems ();
    }

    public void updateGems(){
        if (!showOldGems) {
            gems.text = "" + PlayerPrefs.GetInt ("gems");
        }
    }

}
