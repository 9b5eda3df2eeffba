using System; // DateTime
using UnityEngine;
using UnityEngine.UI;

// gemTextAppearGift - jei arba rodo gems text pocemonio viduryje, arba paverciu ji nematoma
public class gemTextAppearGift : MonoBehaviour
{
    public Text gemText;

    public void appear(int statusas)
    {
        if (statusas == 0)
        {
            // disable all
            gemText.transform.parent.gameObject.SetActive(false);
            gemText.enabled = false;
        }
        else
        {
            // Integer Range excludes the max, so reward is 1 to 20.
            int reward = UnityEngine.Random.Range(1,21);
            // Next gift time is 15 minutes plus 0.75 per gem, so reward 20 gives 30 minutes from
            // now.
            PlayerPrefs.SetString("laikas", DateTime.UtcNow.AddMinutes(15f + (reward * 0.75f)).ToString());
            PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + reward); // gemsù pridedu
            PlayerPrefs.Save(); // iðsedu duomenis   
            gemText.text = string.Empty + reward;
            gemText.transform.parent.gameObject.SetActive(true);
            gemText.enabled = true;
        }
    }
}
