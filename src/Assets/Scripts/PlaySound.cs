using UnityEngine;

/// <summary>
/// Plays one of the Sounds manager's own AudioSources by zero-based index. playSoundPitch leaves
/// its random pitch on the source for later plays.
/// </summary>
public class PlaySound : MonoBehaviour {
	
	public void playSound(int sound){

		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource> () [sound]);
	}
	public void playSoundPitch(int sound){
		Sounds.manager.GetComponents<AudioSource> () [sound].pitch = Random.Range (0.95f, 1.05f);
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource> () [sound]);
	}
	public void playMusic(int sound){
		Sounds.manager.GetComponent<Sounds> ().PlayMusic (Sounds.manager.GetComponents<AudioSource> () [sound]);
	}

}
