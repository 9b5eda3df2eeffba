/*
 * Runs a rotating mechanism through a repeating cycle: idle spin at randSpeed, a red/green blink
 * warning, a speed-up toward maxSpeed, and a slow-down back to randSpeed. Blink and wind-up sounds
 * play once per cycle and get quieter with distance from the camera. Start sizes and places the
 * mechanism and may reserve a gem on a ring around it, spawned as the camera nears. Once far below
 * the camera, it requests a replacement, drops circles[0] and destroys itself.
 */
using UnityEngine;

public class SetupWindup : MonoBehaviour {
	public float blinkChangeTime = 0.2f;
	public static float scaleTime = 2;
	public Sprite redSprite;
	public Sprite greenSprite;
	public int  number;

	private bool blinkSoundPlay;
	private bool windUpSoundPlay;
	public bool multipleGemsPick = false;

	private AudioSource blinkSound, windUpSound;
	private Vector2 gemPos;
	private bool gemValid = false;
	private float blinkTimer;
	public float scaleMin, scaleMax, speedMin, speedMax, xMin, xMax, randSpeed, waitingTime;
	public bool gemValid1;


	private bool slowDown = false;
	private bool speedUp = false;
	private float timer=0;
	public float maxSpeed;
	private float currentGreitis;
	public float slowDownKoef;
	public float speedUpKoef;
	private float height;
	private Transform child;
	private SpriteRenderer mechSprite;

	void Awake ()
	{
		number = SpawnCircles.skaitliukas;
	}

	void Start (){
	
		// Needs two AudioSources: the first for the blink, the second for the wind-up.
		blinkSound = GetComponents<AudioSource> () [0];
		windUpSound = GetComponents<AudioSource> () [1];

		mechSprite = transform.GetChild (1).GetComponentInChildren<SpriteRenderer> ();
		if (Random.Range (0, 2)>0) 
		{
			GetComponent<MoveOut> ().left = false;
		}
		else 
		{
			GetComponent<MoveOut> ().left = true;
		}
		float scale = Random.Range (scaleMin, scaleMax);
		transform.GetChild (0).localScale = new Vector3 (Mathf.Max(PlayerControl.minCircleSize,scale), Mathf.Max(PlayerControl.minCircleSize,scale), Mathf.Max(PlayerControl.minCircleSize,scale));
		transform.GetChild (1).localScale = new Vector3 (Mathf.Max(PlayerControl.minCircleSize,scale),Mathf.Max(PlayerControl.minCircleSize,scale), Mathf.Max(PlayerControl.minCircleSize,scale));
		// Integer Range(-1,1) gives -1 or 0, and Mathf.Sign(0) is 1, so either direction is
		// equally likely; the magnitude is capped at PlayerControl.maxCircleSpeed.
		randSpeed = Mathf.Sign (Random.Range(-1,1)) * Mathf.Min(PlayerControl.maxCircleSpeed, Random.Range(speedMin, speedMax)) ;
		currentGreitis = randSpeed;
		transform.position = new Vector3 (Random.Range (xMin, xMax), transform.position.y, transform.position.z);
		gemsValid ();

	}

	public void gemsValid()
	{
		if (number%5!=0)
		{
			// Range(0,101) spans 0..100, so appearPosibility 20 passes on 80..100.
			if (Random.Range (0, 101)+GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().appearPosibility>=100)
			{
				gemValid = true;
				gemPos = Random.insideUnitCircle.normalized*transform.GetChild (0).localScale.x* (transform.GetChild (0).GetComponentInChildren<CircleCollider2D> ().radius+0.6f)+new Vector2(transform.position.x, transform.position.y);

				// The right limit uses Min(width,height) pixels, which is the width on a portrait
				// screen.
				if (gemPos.x < Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0)).x || gemPos.x >  Camera.main.ScreenToWorldPoint (new Vector3 (Mathf.Min(Screen.width,Screen.height), 0, 0)).x)
				{
					gemValid = false;
				}
			}
		}
	}

	void Update () {
		if (gemValid)
		{
			Vector3 camPos = Camera.main.transform.position;
			if (camPos.y + 5> transform.position.y+transform.GetChild(0).GetChild(0).GetComponent<CircleCollider2D>().radius*transform.GetChild(0).localScale.x)
			{
				gemValid = false;
				if (Random.Range(0,100) > GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().redAppearPosibility)
				{
					Instantiate(GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().gem, gemPos, Quaternion.identity);
				}
				else
				{
					Instantiate(GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().gemRed, gemPos, Quaternion.identity);
				}
			}
		}

		foreach (AudioSource aud in  GetComponents<AudioSource>())
		{
			// Volume drops 0.07 per world unit from the camera: 2 units gives 0.31, and it reaches
			// zero near 6.4 units.
			aud.volume = 0.45f - ((new Vector2(this.transform.position.x, this.transform.position.y))-(new Vector2(Camera.main.transform.position.x, Camera.main.transform.position.y))).magnitude*0.07f;
		}

		if (!slowDown && !speedUp)
		{
			timer+=Time.deltaTime;
			// Dividing by Min(speedScale,1) stretches the times only when speedScale is below 1:
			// waitingTime 3 at speedScale 0.5 starts blinking at 5.4 s and winding at 6 s.
			if (timer >=waitingTime/Mathf.Min(Refs.speedScale,1)-0.3f/Mathf.Min(Refs.speedScale,1))
			{
				if (!blinkSoundPlay)
				{
					// GetInt yields 0 for a missing key, so sound is on unless a mute value above
					// 0 was stored; it is also silent while speedScale is below 1.
					if (PlayerPrefs.GetInt("mute") <= 0 && Refs.speedScale >= 1)
					{
						blinkSound.PlayOneShot(blinkSound.clip);
					}
					blinkSoundPlay = true;
				}

				blinkTimer += Time.deltaTime;

				if (blinkTimer < blinkChangeTime/Mathf.Min(Refs.speedScale,1))
				{
					mechSprite.sprite = redSprite;
				}
				else if (blinkTimer < 2*blinkChangeTime/Mathf.Min(Refs.speedScale,1))
				{
					mechSprite.sprite = greenSprite;
				}

				if  (blinkTimer >= 2*blinkChangeTime/Mathf.Min(Refs.speedScale,1))
				{
					blinkTimer = 0;
				}
			}
			
			if (timer > waitingTime/Mathf.Min(Refs.speedScale,1))
			{
				// The speedUp block below runs in this same frame.
				speedUp = true;
				timer=0;
				blinkTimer = 0;
			}

		}

		if (speedUp)
		{
			if (!windUpSoundPlay)
			{
				if (PlayerPrefs.GetInt("mute") <= 0 && Refs.speedScale >= 1)
				{
					windUpSound.PlayOneShot(windUpSound.clip);
				}
				windUpSoundPlay = true;
			}

			mechSprite.sprite = redSprite;
			// Dividing each frame grows the speed when speedUpKoef is below 1: 50 with 0.9 passes
			// 300 after 18 frames, so the ramp time depends on frame rate.
			currentGreitis /= speedUpKoef;

			transform.GetChild(0).GetChild (0).RotateAround(transform.position, Vector3.forward, currentGreitis*Time.deltaTime * Refs.speedScale);
			if (Mathf.Abs( currentGreitis) >= Mathf.Abs(maxSpeed))
			{
				mechSprite.sprite = redSprite;
				speedUp = false;
				// slowDown is checked later in this Update, so deceleration begins in the same
				// frame.
				slowDown = true;			
			}
		}

		if (slowDown)
		{
			currentGreitis *=slowDownKoef;

			transform.GetChild(0).GetChild (0).RotateAround(transform.position, Vector3.forward, currentGreitis*Time.deltaTime * Refs.speedScale);

			if (Mathf.Abs(currentGreitis) <= Mathf.Abs(randSpeed))
			{

				// Clearing these flags lets both sounds play again in the next cycle.
				blinkSoundPlay = false;
				windUpSoundPlay = false;
				slowDown = false;
				currentGreitis = randSpeed;
			}
		}
		if (!slowDown && !speedUp)
		{
			transform.GetChild(0).GetChild (0).RotateAround(transform.position, Vector3.forward, randSpeed*Time.deltaTime * Refs.speedScale);

		}

		// Triggers once the point 7.42 units above this object is more than 5 units below the
		// camera.
		if (transform.position.y+7.42f < Camera.main.transform.position.y-5)
		{
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().SpawnAdditional();
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles.RemoveAt(0);
			Destroy(this.gameObject);
		}
	}
}
