/*
 * On each enable, plays one of two sounds and shows translation 9 when status is 0, or translation
 * 10 otherwise; status must be set before the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupPrizeText : MonoBehaviour {
	public static int status;
	void OnEnable()
	{
		if(status == 0)
		{
			Sounds.manager.GetComponent<Sounds>().PlayOnce(GetComponents<AudioSource>()[0]);
			transform.GetComponentInChildren<Text>().text = Localizations.manager.GetComponent<Localizations>().translations [Localizations.lang] [9];
		}else{
			Sounds.manager.GetComponent<Sounds>().PlayOnce(GetComponents<AudioSource>()[1]);
			transform.GetComponentInChildren<Text>().text = Localizations.manager.GetComponent<Localizations>().translations [Localizations.lang] [10];
		}
	}
}
