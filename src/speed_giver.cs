/*
 * Carries one flag, can_fail_level, which starts true.
 */
using UnityEngine;

public class speed_giver : MonoBehaviour {
	
	public bool can_fail_level = true;
}
