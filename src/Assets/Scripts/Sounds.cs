/*
 * Acts as the central audio holder. Awake records this GameObject in the static manager and loads
 * each serialized clip into the AudioSource whose index matches its numeric prefix. Start begins
 * the background track, and PlayOnce and PlayMusic play a given source while respecting the stored
 * mute setting. Sources 1 and 12 receive no clip here and keep whatever is set on the component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Sounds : MonoBehaviour {

	
	/// <summary>
	/// Static so other code can reach this object; if several instances run Awake, the last one
	/// wins.
	/// </summary>
	public static GameObject manager;
	public AudioClip _0ButtonClick;
	public AudioClip _2HeroJumpOffScreen;
	public AudioClip _3HeroJumpToScreen;
	public AudioClip _4GemPickBlue;
	public AudioClip _5LavaAdditionalBubble;
	public AudioClip _6GemAppear;
	public AudioClip _7GemCollect;
	public AudioClip _8AddGems;
	public AudioClip _9HeroSnap;
	public AudioClip _10JumpSound;
	public AudioClip _11HitCircle;
	public AudioClip _13LavaTouchHero;
	public AudioClip _14OutOffScreenDie;
	public AudioClip _15ScreenQuake;
	public AudioClip _16HeroPrizeAppear;
	public AudioClip _17HeroPrizeHitGround;
	public AudioClip _18PrizeMachineHit1;
	public AudioClip _19PrizeMachineHit2;
	public AudioClip _20PrizeMachineIdle;
	public AudioClip _21PrizeMachineHandleDown;
	public AudioClip _22PrizeMachineBallAppear;
	public AudioClip _23PrizeMachineBallHit;
	public AudioClip _24PrizeMachineMove;
	public AudioClip _25PrizeMachineBallUp;
	public AudioClip _26PrizeMachineBallDisappear;
	public AudioClip _27GiftAppearHit1;
	public AudioClip _28GiftAppearHit2;
	public AudioClip _29GiftIdle;
	public AudioClip _30GiftStartSqueze;
	public AudioClip _31GiftStartOpen;
	public AudioClip _32GiftStartMove;
	public AudioClip _33GiftStartCoinAppear;
	public AudioClip _34GiftStartCoinMove;
	public AudioClip _35Background;
	public AudioClip _36Pause;
	public AudioClip _37UnPause;
	public AudioClip _38Elevator;

	
	void Awake ()
	{

		manager = this.gameObject;

		// Indexes into this object's AudioSources, so at least 39 are needed, and their component
		// order decides which clip each one receives.
		GetComponents<AudioSource>() [0].clip = _0ButtonClick;
		GetComponents<AudioSource>() [2].clip = _2HeroJumpOffScreen;
		GetComponents<AudioSource>() [3].clip = _3HeroJumpToScreen;
		GetComponents<AudioSource>() [4].clip = _4GemPickBlue;
		GetComponents<AudioSource>() [5].clip = _5LavaAdditionalBubble;
		GetComponents<AudioSource>() [6].clip = _6GemAppear;
		GetComponents<AudioSource>() [7].clip = _7GemCollect;
		GetComponents<AudioSource>() [8].clip = _8AddGems;
		GetComponents<AudioSource>() [9].clip = _9HeroSnap;
		GetComponents<AudioSource>() [10].clip = _10JumpSound;
		GetComponents<AudioSource>() [11].clip = _11HitCircle;
		GetComponents<AudioSource>()[13].clip =  _13LavaTouchHero;
		GetComponents<AudioSource>()[14].clip = _14OutOffScreenDie;
		GetComponents<AudioSource>()[15].clip = _15ScreenQuake;
		GetComponents<AudioSource>()[16].clip =  _16HeroPrizeAppear;
		GetComponents<AudioSource>()[17].clip =  _17HeroPrizeHitGround;
		GetComponents<AudioSource>()[18].clip =  _18PrizeMachineHit1;
		GetComponents<AudioSource>()[19].clip =  _19PrizeMachineHit2;
		GetComponents<AudioSource>()[20].clip =  _20PrizeMachineIdle;
		GetComponents<AudioSource>()[21].clip =  _21PrizeMachineHandleDown;
		GetComponents<AudioSource>()[22].clip =  _22PrizeMachineBallAppear;
		GetComponents<AudioSource>()[23].clip =  _23PrizeMachineBallHit;
		GetComponents<AudioSource>()[24].clip =  _24PrizeMachineMove;
		GetComponents<AudioSource>()[25].clip =  _25PrizeMachineBallUp;
		GetComponents<AudioSource>()[26].clip =  _26PrizeMachineBallDisappear;
		GetComponents<AudioSource>()[27].clip =  _27GiftAppearHit1;
		GetComponents<AudioSource>()[28].clip =  _28GiftAppearHit2;
		GetComponents<AudioSource>()[29].clip =  _29GiftIdle;
		GetComponents<AudioSource>()[30].clip = _30GiftStartSqueze;
		GetComponents<AudioSource>()[31].clip =  _31GiftStartOpen;
		GetComponents<AudioSource>()[32].clip =  _32GiftStartMove;
		GetComponents<AudioSource>()[33].clip =  _33GiftStartCoinAppear;
		GetComponents<AudioSource>()[34].clip =  _34GiftStartCoinMove;
		GetComponents<AudioSource>()[35].clip = _35Background;
		GetComponents<AudioSource>()[36].clip =  _36Pause;
		GetComponents<AudioSource>()[37].clip =  _37UnPause;
		GetComponents<AudioSource>()[38].clip =  _38Elevator;

	}

	void Start () {
		// GetInt returns 0 when the key is absent, so music is on by default and only a stored
		// value above 0 mutes it.
		if (PlayerPrefs.GetInt ("mute") <= 0)
		{

			// Source 35 holds _35Background; whether it loops depends on the component's own
			// settings.
			GetComponents<AudioSource>() [35].Play ();

		}
	}

	public void PlayOnce (AudioSource audio)
	{
		// PlayOneShot lets repeated calls overlap rather than restart, and inactive or disabled
		// sources are skipped.
		if (PlayerPrefs.GetInt ("mute") <= 0 && audio.isActiveAndEnabled)
		audio.PlayOneShot (audio.clip);
	}

	public void PlayMusic (AudioSource audio)
	{
		// Play restarts the source's assigned clip; unlike PlayOnce, this does not check whether
		// the source is active and enabled.
		if (PlayerPrefs.GetInt ("mute") <= 0)
		audio.Play ();
	}

}
