/*
 * Fills static store links that other code reads. Google Play or Amazon values are chosen by
 * plate_form, and when running on iPhone they are replaced by App Store URLs built from the ios
 * ids.
 */
using UnityEngine;

public class links : MonoBehaviour {
	
	public static string rate_us_link=string.Empty;
	public enum game_for{android,amazon};
	public game_for plate_form;
	public static string more_games_link=string.Empty;
	/// <summary>
	/// Awake replaces this only on the android branch or on iPhone, so the amazon branch keeps this
	/// initial value.
	/// </summary>
	public static string more_games_link1="https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en";
	
	///build link based on platform
	string android_app_link="https://play.google.com/store/apps/details?id=com.example.shootergame";
	string android_more_games="https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en";
	
	public string ios_rate_app="0000000000";
	public string ios_more_app="0000000000";


	string amazon_app_link="amzn://apps/android?p=com.example.shootergame";
	string amazon_more_games="amzn://apps/android?p=com.example.shootergame&showAll=1";
	
	
	////////
	public static string privacy_link="http://studio.example/game/privacy.html";
	public static string fb_link="https://www.facebook.com/examplestudio";
		
	void Awake()
	{
	 if(plate_form==game_for.android)
	 {
	  rate_us_link=android_app_link;
	  more_games_link=android_more_games;
	  more_games_link1=android_more_games;
	 } 
	 else
	 {
	   rate_us_link=amazon_app_link;
	  more_games_link=amazon_more_games;
	 }
		
		
	 // This runs after the store choice, so on iPhone it overrides those links with the prefix
	 // plus ios_rate_app or ios_more_app.
	 if(Application.platform==RuntimePlatform.IPhonePlayer)
	 {
	   rate_us_link="itms-apps://itunes.apple.com/app/id"+ios_rate_app;
       more_games_link="itms-apps://itunes.apple.com/app/id"+ios_more_app;
	    more_games_link1="itms-apps://itunes.apple.com/app/id"+ios_more_app;
	 }
	}
	/// <summary>
	/// Repeats Awake's assignments but sets more_games_link1 only in the iPhone branch.
	/// </summary>
	void Start () {
	if(plate_form==game_for.android)
	 {
	  rate_us_link=android_app_link;
	  more_games_link=android_more_games;
	 } 
	 else
	 {
	   rate_us_link=amazon_app_link;
	  more_games_link=amazon_more_games;
	 }
		
		
	 if(Application.platform==RuntimePlatform.IPhonePlayer)
	 {
	   rate_us_link="itms-apps://itunes.apple.com/app/id"+ios_rate_app;
       more_games_link="itms-apps://itunes.apple.com/app/id"+ios_more_app;
	   more_games_link1="itms-apps://itunes.apple.com/app/id"+ios_more_app;
	 }
	}
}
