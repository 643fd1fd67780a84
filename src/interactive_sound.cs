/*
 * Plays the wave and kill-them-all clips as one-shots on the AudioSource of the same object.
 */
using UnityEngine;

public class interactive_sound : MonoBehaviour {
	
	public AudioClip wave_sound;
	public AudioClip kill_them_all;
	
	public void play_wave_sound()
	{
		GetComponent<AudioSource>().PlayOneShot(wave_sound);
	}
	
	public void play_kill_them_all()
	{
		GetComponent<AudioSource>().PlayOneShot(kill_them_all);
	}
}
