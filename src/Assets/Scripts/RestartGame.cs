using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Prime31;

public class RestartGame : MonoBehaviour {
	public EndMenuSetup endMenuSetup;
	public GameObject btn;
	Button btns;

	void OnEnable()
	{
		btns = GetComponent<Button>();
		btns.interactable = true;
	}

	public void restart()
	{
		Button[] myButtons = GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().EndMenu.GetComponentsInChildren<Button> ();
		foreach (Button butt in myButtons)
		{
			butt.interactable = false;
		}
		
		Refs.elevators = 0;
		Refs.lastCircle = "";
		btns.interactable = false;
		#if UNITY_ANDROID || UNITY_IOS
		AdsManager.skaitliukas++;
		#endif
		FlurryAnalytics.logEvent ("Button pressed", new Dictionary<string, string> { { "Button", "Retry" } }, false);
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		endMenuSetup.disappear ();
		GameObject.FindGameObjectWithTag ("Refs").GetComponent<Refs> ().EndMenu.GetComponent<Animator> ().SetTrigger ("restart");
		CameraTeleport.playNext = "restart";
		Camera.main.transform.GetComponent<CameraMovement> ().enabled = false;
		CameraMovement.scaleTime = 1.0f;
		btn.GetComponent<Image> ().sprite = btn.GetComponent<Btn_pause> ().backImage;
		for(int i = 0; i < GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).transform.childCount; i++)
		{
			GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(i).GetChild(0).transform.localPosition = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharSelect.transform.GetChild(0).GetChild(i).GetChild(0).transform.localPosition;
			for(int j = 0; j < GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(i).GetChild(1).childCount; j++)
			{
				GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(i).GetChild(1).GetChild(j).transform.localPosition = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharSelect.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(j).transform.localPosition;
			}
		}
		if (Camera.main.transform.position.y == 0) {
			Camera.main.transform.GetComponent<CameraTeleport> ().pNext ();
		} else {
			foreach (GameObject circle in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles)
			{	
				if(circle.tag == "OneLine")
				{
					circle.GetComponent<MoveOutLine> ().enabled = true;
				}
				else if(circle.tag == "MultipleLine")
				{
					circle.GetComponent<MoveOutMultipleLine> ().enabled = true;
				}
				else
				{
					circle.GetComponent<MoveOut> ().enabled = true;
				}
			}
			foreach (GameObject gem in GameObject.FindGameObjectsWithTag("Gem"))
			{
				gem.GetComponentInChildren<Animator>().Play("gem_disappear" ,- 1, 0f);
			}
		}
	}

}
