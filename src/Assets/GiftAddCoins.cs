/*
 * Refreshes the gems counter under the gems menu's first child, then restarts that menu's
 * add-coins animation.
 */
using UnityEngine;

public class GiftAddCoins : MonoBehaviour {
    public void AddCoins(){
        GameObject g = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().GemsMenu;
        g.transform.GetChild(0).GetComponent<GemsUpdate> ().updateGems ();
        g.GetComponent<Animator> ().Play ("gems_menu_addcoins",-1, 0f);
    }
}
