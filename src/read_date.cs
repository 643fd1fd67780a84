/*
 * Awake sets the static dev_release when today is on or after release_date, read as yyyy-MM-dd. A
 * later date leaves the flag unchanged, and a badly formed date throws.
 */
using System;
using UnityEngine;

public class read_date : MonoBehaviour {
	
	public static bool dev_release;
	// yyyy-MM-dd
	public string release_date;
	
	void Awake()
	{
		if(DateTime.Today >= DateTime.ParseExact(release_date,"yyyy-MM-dd",null))
		{
			dev_release = true;
		}
	}
}
