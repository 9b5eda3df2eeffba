/*
 * At Awake, sets ten menu clips on the first ten AudioSources of this object and exposes the
 * object through the static manager, so a sound can be played by picking the AudioSource at its
 * index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MenuSounds : MonoBehaviour {

    public static GameObject manager;

    public AudioClip _1MenuLogo;
    public AudioClip _2ButtonHit;
    public AudioClip _3ButtonHit;
    public AudioClip _4ButtonHit;
    public AudioClip _5ButtonSwoosh;
    public AudioClip _6ButtonPop;
    public AudioClip _7ButtonPop;
    public AudioClip _8ButtonPop;
    public AudioClip _9ButtonPop;
    public AudioClip _10ButtonPop;

    // Use this for initialization
    void Awake ()
    {
        manager = gameObject;
        // Needs at least ten AudioSources on the object, or the indexing throws; source i receives
        // the clip declared in position i+1.
        GetComponents<AudioSource>()[0].clip = _1MenuLogo;
        GetComponents<AudioSource>()[1].clip = _2ButtonHit;
        GetComponents<AudioSource>()[2].clip = _3ButtonHit;
        GetComponents<AudioSource>()[3].clip = _4ButtonHit;
        GetComponents<AudioSource>()[4].clip = _5ButtonSwoosh;
        GetComponents<AudioSource>()[5].clip = _6ButtonPop;
        GetComponents<AudioSource>()[6].clip = _7ButtonPop;
        GetComponents<AudioSource>()[7].clip = _8ButtonPop;
        GetComponents<AudioSource>()[8].clip = _9ButtonPop;
        GetComponents<AudioSource>()[9].clip = _10ButtonPop;
    }
}
