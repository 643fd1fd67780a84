/*
 * Subtracts each hit from health; at zero or below it counts one kill and destroys the enemy and
 * its children.
 */
using UnityEngine;

public class enemy_damage : MonoBehaviour {
	
	public float health;
	int spawn_id;
	
	public void damage_is(float damage)
	{
		health = health - damage;
		if(health<=0)
		{
			GameManager.soldier_killed = GameManager.soldier_killed + 1;
			Destroy(gameObject);
		}
	}
	
	public void my_spawn_id(int id)
	{
		spawn_id = id;
	}
}
