/*
 * One shared instance reads and writes the equipped weapon number in PlayerPrefs; the number is 0
 * when nothing is saved.
 */
using UnityEngine;

public class game_data {
	
	public static game_data Instance = new game_data();
	
	public int get_ist_weapon_no()
	{
		return PlayerPrefs.GetInt("ist_weapon_no");
	}
	
	public void set_ist_weapon_no(int weapon_no)
	{
		PlayerPrefs.SetInt("ist_weapon_no",weapon_no);
	}
}
