/*
 * Moves a player bullet at 300 units per second toward a fixed target point and applies damage_is
 * to target_object on arrival. Hits on a "body" collider go to the enemy_damage component in its
 * parents.
 */
using UnityEngine;

public class player_bullet_mover : MonoBehaviour {
	[HideInInspector]
	public Vector3 target;
	public GameObject target_object;
	public float damage_is = 0.0f;
	void Start () {
	
		if(target==Vector3.zero)
		{	
			Destroy(gameObject);
		}
		transform.LookAt(target);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(transform.position == target)
		{	
			if(target_object!=null)
			{
				if(target_object.tag=="body")
				{
					target_object.GetComponentInParent<enemy_damage>().SendMessage("damage_is",damage_is);
				}else if(target_object.tag == "Enemy" || target_object.tag=="enemy_soldier")
				{
					target_object.SendMessage("damage_is",damage_is);
				}
			}
		
		
			Destroy(gameObject);
		}
		
		// MoveTowards never overshoots, so the position eventually equals target exactly and the
		// arrival check above fires.
		transform.position = Vector3.MoveTowards(transform.position,target,300*Time.deltaTime);
	}
}
