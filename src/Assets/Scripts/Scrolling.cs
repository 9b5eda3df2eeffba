/*
 * Runs a horizontal character carousel whose children sit 2 units apart. Enabling tints locked
 * characters black and jumps to the saved pick. Each frame the strip's x is turned into a 1-based
 * slot that drives character scaling, a sound and selected. Drag speed follows the mouse, and
 * after release the strip eases onto the nearest slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Scrolling : MonoBehaviour {
	
	private Vector2 currentPosition;
	private Vector2 lastPosition;
	private Vector2 deltaPosition;
	private bool triggered;
	public float slowDown = 0.95f;
	public float speed = 5;
	public float sensitivity = 0.1f;
	private float greitis;
	public static string selected;
	
	void Start () {
		greitis = 0f;
	}

	void OnEnable()
	{
		for (int i = 0; i < transform.childCount; i++) {
			// Child i counts as unlocked when "char{i+1}" is positive, and child 0 is always shown
			// in full colour.
			if (PlayerPrefs.GetInt("char" + (i+1)) <= 0 && i != 0)
			{
				SpriteRenderer[] sr = transform.GetChild(i).GetComponentsInChildren<SpriteRenderer>();
				foreach(SpriteRenderer sp in sr)
				{
					sp.color = new Color32(0,0,0, 255);
				}
			}
			else
			{
				SpriteRenderer[] sr = transform.GetChild(i).GetComponentsInChildren<SpriteRenderer>();
				foreach(SpriteRenderer sp in sr)
				{
					sp.color = new Color32(255,255,255, 255);
				}
			}
		}
		// A saved index n puts the strip at x = 28 - 2n, so n = 0 gives 28 and n = 14 gives 0.
		transform.localPosition = new Vector3(-(PlayerPrefs.GetInt("selected") * 2 - 28), 0, 0);
	}

	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -28f, 28f), 0, 0);
		// x = 26 gives 29 - floor(54 / 2) = 2, which is child 1; local x from 28 down to -28 maps
		// to slots 1 to 29.
		int a = 29 - Mathf.FloorToInt((transform.localPosition.x + 28) / 2);
		if (selected != "char" + a) {
			selected = "char" + a;
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild (i).GetComponent<CharacterScale> ().up = false;
				Vector3 sc = transform.GetChild (i).localScale;
				if (sc.x > 0.3f) {
					transform.GetChild (i).GetComponent<CharacterScale> ().down = true;
				}
			}
			transform.GetChild(a-1).GetComponent<CharacterScale>().down = false;
			transform.GetChild(a-1).GetComponent<CharacterScale>().up = true;
			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[9]);
		}

		if(Input.GetMouseButton(0) && EventSystem.current.currentSelectedGameObject == null)
		{
            currentPosition = Input.mousePosition;
			if(!triggered){
				lastPosition = currentPosition;
				// On the first frame of a press the delta is zeroed, so a stale delta from an
				// earlier press cannot cause a jump.
				deltaPosition = currentPosition - lastPosition;
				greitis = speed;
				triggered = true;
			}
			
			// The velocity uses the delta stored on the previous frame: with speed 5 and
			// sensitivity 0.1, a 20-pixel move gives 10 units per second.
			if(deltaPosition.x < 0){
				greitis = speed;
				greitis = -Mathf.Abs(greitis * deltaPosition.x *sensitivity);
				
			}else if(deltaPosition.x > 0){
				greitis = speed;
				greitis = Mathf.Abs(greitis * deltaPosition.x *sensitivity); ;
			}else{
				greitis = 0;
			}
			deltaPosition = currentPosition - lastPosition;
			lastPosition = currentPosition;
		}else{
			triggered = false;
			// After release the velocity decays by slowDown each frame; below 0.5 it stops, and
			// the strip moves 10% of the way to its slot's x each frame.
			greitis *= slowDown;
			if(Mathf.Abs(greitis) < 0.5f){
				greitis = 0f;
				transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x, -((a-1)*2 - 28), 0.1f), 0, 0);
			}
		}
		transform.position += new Vector3 (greitis * Time.deltaTime, 0, 0);
		
		
	} 
}
