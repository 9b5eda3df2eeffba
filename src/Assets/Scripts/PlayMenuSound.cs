using UnityEngine;

/// <summary>
/// Plays a MenuSounds AudioSource through Sounds.PlayOnce or PlayMusic. The index is 1-based, so
/// sound 1 plays the first source. The pitch variant first sets a random pitch from 0.95 to 1.05.
/// </summary>
public class PlayMenuSound : MonoBehaviour {
	
	public void playSound(int sound){
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (MenuSounds.manager.GetComponents<AudioSource> () [sound - 1]);
	}
	public void playSoundPitch(int sound){
		MenuSounds.manager.GetComponents<AudioSource> () [sound - 1].pitch = Random.Range (0.95f, 1.05f);
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (MenuSounds.manager.GetComponents<AudioSource> () [sound - 1]);
	}
	public void playMusic(int sound){
		Sounds.manager.GetComponent<Sounds> ().PlayMusic (MenuSounds.manager.GetComponents<AudioSource> () [sound - 1]);
	}
}
