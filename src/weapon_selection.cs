using UnityEngine;

public class weapon_selection : MonoBehaviour {
	
	public guns[] weapons;
	
	// Saves the weapon the store shows.
	void set_game_data_values()
	{
		foreach(guns weapon in weapons)
		{
			if(weapon.gameObject.activeSelf)
			{
				game_data.Instance.set_ist_weapon_no(weapon.this_weapon_no);
			}
		}
	}
}
