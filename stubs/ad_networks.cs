// Stand-in for the ad networks' SDKs (Chartboost, Unity Ads, Facebook Audience Network, AdMob): no ad
// server is reached. has_ad is the network's fill, set by the scene or a test; an ad with fill is logged,
// one without hands on to the waterfall as the real callbacks do.
using UnityEngine;

public class ad_network : MonoBehaviour
{
	public bool has_ad;

	protected void show(string ad, string next = "rotate_ads")
	{
		if (has_ad)
			Debug.Log(GetType().Name + " shows " + ad);
		else
			SendMessage(next);
	}
}

public class chartboost_implementation : ad_network
{
	public void show_CB_ins() => show("an interstitial");
	public void show_CB_ins_dev() => show("an interstitial", "rotate_ads_dev");
	public bool is_reward_avail() => has_ad;
}

public class unity_ads_calling : ad_network
{
	public void show_untiy_ad() => show("an interstitial");
	public void show_untiy_ad_dev() => show("an interstitial", "rotate_ads_dev");
	public bool is_ad_available() => has_ad;

	public void show_ad()
	{
		Debug.Log(GetType().Name + " plays a rewarded video");
		SendMessage("ad_the_reward");
	}
}

public class fb_ads_calling : ad_network
{
	public void show_fb_cpm_ins() => show("a CPM interstitial");
	public void show_fb_fill_ins() => show("a fill interstitial");
}

public class admob_calling : ad_network
{
	public void ShowInterstitial() => show("an interstitial");
	public void show_admob_house_ins() => show("a house interstitial");
}
