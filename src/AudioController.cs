/*
 * Plays the button, win and lose clips on audioSource only while GameManager.key_sound is 1; Awake
 * publishes the instance as Instance.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	public static AudioController Instance;
	public AudioSource audioSource;
	public AudioClip clipButton;
	public AudioClip clipWin;
	public AudioClip clipLose;

	void Awake () {
		Instance = this;
	}

	public void SoundbuttonAll(){
		Play(clipButton);
	}

	public void SoundWin(){
		Play(clipWin);
	}

	public void SoundLose(){
		Play(clipLose);
	}

	void Play(AudioClip clip){
		if(GameManager.key_sound == 1){
			audioSource.PlayOneShot(clip);
		}
	}
}
