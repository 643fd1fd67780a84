/*
 * Keeps shared game counters in static fields and plays the click clip through the AudioSource on
 * its own object.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public static int level_no;
	public static bool waves_completed;
	public static int soldier_killed;
	
	public AudioClip click_sound;
	
	public void play_click_sound()
	{
		GetComponent<AudioSource>().PlayOneShot(click_sound);
	}
	
	public void Click()
	{
		play_click_sound();
	}
}
