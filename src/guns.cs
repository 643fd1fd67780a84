/*
 * Marks a weapon object with its weapon number.
 */
using UnityEngine;

public class guns : MonoBehaviour {
	
	public int this_weapon_no;
}
