/*
 * On each enable, gives the machine's six balls random skins and makes the dropped ball copy one
 * of them. The first click while the machine is idle starts the spin animation.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SetupPrizeMachine : MonoBehaviour {
	public List<Sprite> ball_skins;
	public SpriteRenderer dropBall;
	public List<SpriteRenderer> balls_machine;
	private bool spin;
	void OnEnable()
	{
		spin = false;
		GetComponent<Animator>().ResetTrigger("spin");
		for (int i=0; i<6; i++)
		{
			balls_machine[i].sprite = ball_skins[Random.Range(0, ball_skins.Count)];
		}
		dropBall.sprite = balls_machine[Random.Range(0, balls_machine.Count)].sprite;
	}

	// Update is called once per frame
	void Update () {

		if ((Input.GetMouseButtonDown(0)) && (!spin))
		{
			if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("prize_machine_idle"))
			{
				Sounds.manager.GetComponents<AudioSource>()[20].Stop();
				// spin blocks further clicks until the next enable.
				spin = true;
				GetComponent<Animator>().SetTrigger("spin");
			}
		}
	}
}
