/*
 * Sends interstitial ad requests by name, through SendMessage, to ad components on the same
 * GameObject, working through an ordered list called a formation. start_ad advances a counter that
 * cycles 1, 2, 3. assign_formation copies the matching list into selected_formation and sends its
 * first entry. Each later rotate_ads call sends the next entry, and ad_counter resets to 0 after
 * the last one. Start must run first: it allocates selected_formation and caches the Chartboost
 * and Unity ads components that the reward methods use. Every ad path returns early when
 * ads_removed is set or PlayerPrefs has "ads_removed" equal to 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class ads_calling : MonoBehaviour
{
	int total_ads_network=2; 
	
	string[] formation_1={"show_fb_cpm_ins","ShowInterstitial","show_untiy_ad","show_CB_ins","show_fb_fill_ins","show_admob_house_ins"};
	string[] formation_2={"show_fb_cpm_ins","ShowInterstitial","show_untiy_ad","show_CB_ins","show_fb_fill_ins","show_admob_house_ins"};
	string[] formation_3={"show_fb_cpm_ins","ShowInterstitial","show_untiy_ad","show_CB_ins","show_fb_fill_ins","show_admob_house_ins"};
	
	/// <summary>
	/// start_ad_dev sends entry 0 of this list, and rotate_ads_dev sends the remaining entries.
	/// </summary>
	string[] formation_dev={"show_untiy_ad_dev","show_CB_ins_dev","show_untiy_ad_dev","show_CB_ins_dev","show_untiy_ad_dev","show_CB_ins_dev"};
	static int rotate_number=0;
	int max_formations=3;
	int ads_called=0;
	public GameObject dialog;
	
	string debugging_text=String.Empty;
	
	// Use this for initialization
	void Start ()
	{
		ads_called=0;
		
		// assign_formation copies formation_1.Length entries from whichever list it picks, so
		// every formation array needs at least that many entries.
		selected_formation=new string[formation_1.Length];
		CB_script=this.gameObject.GetComponent<chartboost_implementation>();
		unity_script=this.gameObject.GetComponent<unity_ads_calling>();
		
		// The key is written before the dialog is shown, so the dialog appears only on the first
		// launch, even if it is never answered.
		if(!PlayerPrefs.HasKey("consent_taken_or_not"))
		{
			PlayerPrefs.SetInt("consent_taken_or_not",1);
			dialog.SetActive(true);
		}
	}
	
	/// <summary>
	/// A temp of 1 requests storage write permission; any value hides the dialog.
	/// </summary>
	public void yes_consent(int temp)
	{
		if(temp==0)
		{
			
		}
		else if(temp==1)
		{
		  AndroidRuntimePermissions.RequestPermission("android.permission.WRITE_EXTERNAL_STORAGE");	
		}
		
		dialog.SetActive(false);
	}
	
	public static bool ads_removed=false;
	void start_ad()
	{
		if(ads_removed || PlayerPrefs.GetInt("ads_removed")==1)
		{
			return;
		}
		
		debugging_text="start has been called";
		// With the clamp and wrap, the counter cycles 0→1, 1→2, 2→3, 3→4→1, so the formations go
		// 1, 2, 3, 1.
		start_ad_formation_counter=start_ad_formation_counter+1;
		start_ad_formation_counter=Mathf.Clamp(start_ad_formation_counter,1,100);
		if(start_ad_formation_counter>max_formations)
		{
			start_ad_formation_counter=1;
		
		}
		
		assign_formation(start_ad_formation_counter);
	}
	
	void start_ad_dev()
	{
		if(ads_removed || PlayerPrefs.GetInt("ads_removed")==1)
		{
			return;
		}
		
		this.gameObject.SendMessage(formation_dev[0]);	
	}
	
	public void rotate_ads_dev()
	{
		if(ads_removed || PlayerPrefs.GetInt("ads_removed")==1)
		{
			return;
		}
	  // Shares ad_counter with rotate_ads. After entry 0 is sent, calls one to five send entries 1
	  // to 5, and the sixth call resets the counter to 0 and sends nothing.
	  ad_counter=ad_counter+1; 
	  if(ad_counter<formation_dev.Length)
	  {
		this.gameObject.SendMessage(formation_dev[ad_counter]);	  
	  }
	  else
	  {
		ad_counter=0;  
	    debugging_text="done  ";
	  } 
	}
	
	
	public void rotate_ads()
	{
		if(ads_removed || PlayerPrefs.GetInt("ads_removed")==1)
		{
			return;
		}
	  ad_counter=ad_counter+1; 
	  // After the last entry, the next call only resets, and the following call resumes at entry
	  // 1.
	  if(ad_counter<selected_formation.Length)
	  {  
	   debugging_text="call send successful   "+ selected_formation[ad_counter]+"  "+ad_counter.ToString();
	   this.gameObject.SendMessage(selected_formation[ad_counter]);	  
	  }
	  else
	  {
	    ad_counter=0;
	    debugging_text="done  ";
	  }
	}
	
	
	public void assign_formation(int id)
	{   
	    // The switch reads start_ad_formation_counter; values outside 1 to 3 leave
	    // selected_formation as it was.
	    switch(start_ad_formation_counter)
		{
		  case 1:
		  {
			for(int tc2 = 0;tc2<formation_1.Length;tc2++)
			{
				selected_formation[tc2]=formation_1[tc2];
			}  
		  }
		  break;
          case 2:
		  {
			for(int tc2 = 0;tc2<formation_1.Length;tc2++)
			{
				selected_formation[tc2]=formation_2[tc2];
			}  
		  }
		  break;
		  case 3:
		  {
			for(int tc2 = 0;tc2<formation_1.Length;tc2++)
			{
				selected_formation[tc2]=formation_3[tc2];
			}  
		  }
		  break;
		}
	  
	  // Starts at entry 0 so that rotate_ads continues from entry 1.
	  ad_counter=0;
	  this.gameObject.SendMessage(selected_formation[ad_counter]);	 
	  debugging_text="call send successful   "+ selected_formation[ad_counter];
	}
	
	InGameGUI ingameGUI_script;
	int ads_started_with;
	string[] selected_formation;
	int start_ad_formation_counter=0;
	int ad_counter=0;
	chartboost_implementation CB_script;
	unity_ads_calling unity_script;
	
	/// <summary>
	/// Returns true if either the Chartboost or the Unity component reports an ad; Chartboost is
	/// checked first.
	/// </summary>
	public bool is_reward_avail()
	{
		bool result = false;
		
		if(CB_script.is_reward_avail())
		{
			result = true;
		}
		else if(unity_script.is_ad_available())
		{
			result = true;
		}
		else
		{
			result = false;
		}
	return result;
	}
	
	/// <summary>
	/// Uses the same check order as is_reward_avail; only the unity_script branch calls a show
	/// method.
	/// </summary>
	public void show_reward()
	{
		if(CB_script.is_reward_avail())
		{
			
		}
		else if(unity_script.is_ad_available())
		{
			unity_script.show_ad();
		}
	}
	
	/// <summary>
	/// Finds InGameGUI on every call and adds reward coins only if one exists in the scene.
	/// </summary>
	public void ad_the_reward()
	{
		ingameGUI_script =FindObjectOfType(typeof(InGameGUI)) as InGameGUI;
		if (ingameGUI_script != null)
		{
			ingameGUI_script.reward_video_add_coins();
		}
	}
}
