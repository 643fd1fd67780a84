/*
 * Fires bullets from the main camera at a target and adds reward coins to the saved total. Firing
 * stays off until permit_to_fire resumes after its single yield. Each bullet is an
 * inactive-template clone that gets the target's position at that moment, the target object and
 * bullet_damage.
 */
using System.Collections;
using UnityEngine;

public class InGameGUI : MonoBehaviour {
	
	public int Mode = -1;
	public GameObject bullet_prefab;
	public float bullet_damage;
	public int reward_coins;
	bool can_fire;
	
	public IEnumerator permit_to_fire()
	{
		// The tap on the start button is not a shot.
		yield return null;
		can_fire = true;
	}
	
	public void fire(GameObject target_object)
	{
		if(!can_fire)
		{
			return;
		}
		
		GameObject bullet = Instantiate(bullet_prefab,Camera.main.transform.position,Quaternion.identity) as GameObject;
		player_bullet_mover mover = bullet.GetComponent<player_bullet_mover>();
		mover.target = target_object.transform.position;
		mover.target_object = target_object;
		mover.damage_is = bullet_damage;
	}
	
	public void reward_video_add_coins()
	{
		// GetInt gives 0 for a missing key, so with empty prefs a reward of 50 leaves exactly 50
		// coins.
		PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+reward_coins);
	}
}
