/*
 * Shows one of the texts strings, picked at random at startup, in mission_text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class change_text : MonoBehaviour {
	
	public string[] texts={"Find all enemies around buildings and hunt them down","Enemies had captured the city nail them down","Soldier stay alive and complete the mission by killing enemies","Large number of enemy groups are patroling on your way burn them all","Show them the path to hell"};
    public Text mission_text;
	
	// Use this for initialization
	void Start () 
	{
	  // The integer Range excludes its upper bound, so id falls between 0 and Length-1.
	  int id =UnityEngine.Random.Range(0,texts.Length);
	  mission_text.text=texts[id];
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

 }
