/*
 * Moves its object along forward by speed times frame time each Update; increase_speed adds
 * speed_step, so 5 becomes 7.
 */
using UnityEngine;

public class player_mover : MonoBehaviour {
	
	public float speed;
	public float speed_step;
	
	void Update () {
	
		transform.position = transform.position + transform.forward*speed*Time.deltaTime;
	}
	
	public void increase_speed()
	{
		speed = speed + speed_step;
	}
}
