/*
 * xUnit tests drive the game through Program. Each test calls launch to clear prefs and statics,
 * rebuild the scene and run one frame. It then issues commands or calls components directly, and
 * checks statics, PlayerPrefs and the captured console log. Parallel runs are turned off because
 * the scene list, PlayerPrefs, the statics and the log writer are all shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class game_tests
{
	/// <summary>
	/// A new writer replaces this on each launch, so count and shown see only output since then.
	/// </summary>
	public static StringWriter log;

	// A new launch of level: empty prefs and statics, the scene loaded and its first frame run.
	public static void launch(int level = 1, bool keep_prefs = false)
	{
		// keep_prefs stands for a later launch on the same install; the consent and equip tests
		// use it.
		if (!keep_prefs)
			PlayerPrefs.DeleteAll();
		// These statics outlive Engine.Clear, so each launch resets them by hand.
		GameManager.soldier_killed = 0;
		GameManager.waves_completed = false;
		ads_calling.ads_removed = false;
		read_date.dev_release = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
		// The console is redirected before load so that sounds and ads logged while the scene
		// wakes are captured.
		Console.SetOut(log = new StringWriter());
		Program.load(level);
		Engine.Frame(0.1f);
	}

	public static void frames(int count = 30)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(1 / 30f);
	}

	// Adds T to a new object, its fields set before its Awake runs, as the scene file would.
	static void build<T>(Action<T> set) where T : Component, new()
	{
		GameObject g = new GameObject(typeof(T).Name);
		// Deactivating first defers Awake until the fields are set. Reactivating then wakes the
		// component.
		g.SetActive(false);
		set(g.AddComponent<T>());
		g.SetActive(true);
	}

	/// <summary>
	/// Splitting on the text gives one more part than matches. For example, "sound: wave" twice in
	/// the log gives three parts and a count of 2.
	/// </summary>
	public static int count(string text) => log.ToString().Split(text).Length - 1;

	[Fact]
	public void level_start_puts_enemies_on_the_spawn_points_in_turn()
	{
		launch();
		Transform[] spots = Program.starter.env_array[1].GetComponent<array_start_pos>().array_enemy_pos;
		// Spawned enemies are the clones carrying enemy_damage, since the templates have no
		// "(Clone)" suffix. Each is mapped to the index of its spot by approximate Vector3
		// equality.
		int[] taken = Engine.objects.Where(g => g.GetComponent<enemy_damage>() != null && g.name.EndsWith("(Clone)"))
			.Select(g => Array.FindIndex(spots, s => s.position == g.transform.position)).ToArray();
		Assert.Equal(4, taken.Length);
		// Each enemy takes the spot after the previous one, wrapping: with 3 spots, spot 2 is
		// followed by spot 0.
		for (int i = 1; i < taken.Length; i++)
			Assert.Equal((taken[i - 1] + 1) % spots.Length, taken[i]);
	}

	[Fact]
	public void a_level_beyond_the_environments_falls_back_to_level_1()
	{
		// Environments exist only for levels 1 and 2, so level 3 is expected to fall back to 1.
		launch(3);
		Assert.Equal(1, GameManager.level_no);
		Assert.Contains(Engine.objects, g => g.name == "environment 1(Clone)");
	}

	[Fact]
	public void start_runs_time_and_swaps_the_panels()
	{
		launch();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(-1, Program.gui.Mode);
		Assert.False(Program.starter.start_objs[0].activeSelf);
		Program.run("start");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Program.gui.Mode);
		Assert.True(Program.starter.start_objs.All(o => o.activeSelf));
		Assert.False(Program.starter.start_panel.activeSelf);
		Assert.True(Program.starter.tutorial_panel.activeSelf);
	}

	[Fact]
	public void a_second_start_changes_nothing_and_tut_3_keeps_the_tutorial_hidden()
	{
		launch();
		PlayerPrefs.SetInt("tut", 3);
		Program.run("start");
		Program.run("start");
		// The second start must play no further cue or click.
		Assert.Equal(1, count("sound: kill them all"));
		Assert.Equal(1, count("sound: click"));
		Assert.False(Program.starter.tutorial_panel.activeSelf);
	}

	[Fact]
	public void waves_give_one_cue_speed_and_gizmo_each_until_shown()
	{
		launch();
		for (int w = 0; w < 2; w++)
		{
			Program.run("wave");
			Program.run("wave");
			Assert.Equal(w + 1, count("sound: wave"));
			// Speed starts at 5 and rises by speed_step 2 once per round: 7 after the first round,
			// 9 after the second.
			Assert.Equal(7 + 2 * w, Program.player.speed);
			Assert.False(Program.waves.level_fail_gizmo[w].GetComponent<speed_giver>().can_fail_level);
			Assert.False(GameManager.waves_completed);
			Program.run("show");
		}
		// With both waves shown, one more wave call is expected to mark the waves completed.
		Program.run("wave");
		Assert.True(GameManager.waves_completed);
	}

	[Fact]
	public void firing_waits_for_the_start_and_a_body_hit_damages_its_enemy()
	{
		launch();
		Program.run("show");
		enemy_damage enemy = Program.waves.wave[0].GetComponent<enemy_damage>();
		// Health 150 means the first hit of 100 leaves 50 and the second kills.
		enemy.health = 150;
		// This fire comes before start, and the next one comes in the same frame as start; neither
		// may deal damage.
		Program.run("fire");
		Program.run("start");
		Program.run("fire");
		frames();
		Assert.Equal(150, enemy.health);
		Program.run("fire");
		frames();
		Assert.Equal(50, enemy.health);
		Assert.Equal(0, GameManager.soldier_killed);
		Program.run("fire");
		frames();
		Assert.Equal(1, GameManager.soldier_killed);
		// The destroyed enemy compares equal to null.
		Assert.True(Program.waves.wave[0] == null);
	}

	[Fact]
	public void a_bullet_at_a_destroyed_target_deals_no_damage()
	{
		launch();
		Program.run("start");
		frames(1);
		GameObject target = GameObject.FindGameObjectWithTag("enemy_soldier");
		Program.gui.fire(target);
		// The target is destroyed while the bullet is in flight; no kill may be counted.
		UnityEngine.Object.Destroy(target);
		frames();
		Assert.Equal(0, GameManager.soldier_killed);
	}

	static string[] shown() => log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);

	[Fact]
	public void an_interstitial_runs_past_the_networks_without_fill()
	{
		launch();
		// The log is cleared so that only the ad call's output remains.
		log.GetStringBuilder().Clear();
		Program.run("ad");
		// Unity Ads and AdMob both have fill, yet the single expected line is AdMob's.
		Assert.Equal(new[] { "admob_calling shows an interstitial" }, shown());
	}

	[Fact]
	public void with_every_network_filled_each_rotation_shows_the_next_slot_then_wraps_to_1()
	{
		launch();
		foreach (ad_network network in Program.ads.gameObject.components.OfType<ad_network>())
			network.has_ad = true;
		log.GetStringBuilder().Clear();
		Program.run("ad");
		for (int i = 0; i < 7; i++)
			Program.ads.rotate_ads();
		Assert.Equal(new[] { "fb_ads_calling shows a CPM interstitial", "admob_calling shows an interstitial", "unity_ads_calling shows an interstitial",
			"chartboost_implementation shows an interstitial", "fb_ads_calling shows a fill interstitial", "admob_calling shows a house interstitial",
			"admob_calling shows an interstitial" }, shown());
	}

	[Fact]
	public void removed_ads_stop_every_ad_call()
	{
		for (int way = 0; way < 2; way++)
		{
			launch();
			// In the first pass only the static flag is set, in the second only the pref; either
			// alone must silence all four calls.
			ads_calling.ads_removed = way == 0;
			PlayerPrefs.SetInt("ads_removed", way);
			log.GetStringBuilder().Clear();
			foreach (string call in new[] { "start_ad", "rotate_ads", "start_ad_dev", "rotate_ads_dev" })
				Program.ads.SendMessage(call);
			Assert.Empty(log.ToString());
		}
	}

	[Fact]
	public void consent_dialog_opens_on_the_first_launch_only()
	{
		launch();
		Assert.True(Program.ads.dialog.activeSelf);
		Program.run("consent 1");
		Assert.False(Program.ads.dialog.activeSelf);
		Assert.Equal(1, count("permission asked: android.permission.WRITE_EXTERNAL_STORAGE"));
		// This relaunch keeps prefs, so the given consent keeps the dialog closed.
		launch(1, true);
		Assert.False(Program.ads.dialog.activeSelf);
	}

	[Fact]
	public void a_rewarded_video_adds_the_reward_coins()
	{
		launch();
		Program.run("reward");
		// Prefs were emptied at launch, so the coins are 0 + reward_coins 50.
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void reward_is_available_from_chartboost_else_unity_ads()
	{
		launch();
		chartboost_implementation chartboost = Program.ads.GetComponent<chartboost_implementation>();
		unity_ads_calling unity_ads = Program.ads.GetComponent<unity_ads_calling>();
		// At load Chartboost has no fill and Unity Ads has fill, giving true. Removing Unity Ads'
		// fill gives false, and giving Chartboost fill restores true.
		Assert.True(Program.ads.is_reward_avail());
		unity_ads.has_ad = false;
		Assert.False(Program.ads.is_reward_avail());
		chartboost.has_ad = true;
		Assert.True(Program.ads.is_reward_avail());
	}

	[Fact]
	public void equipping_saves_the_shown_weapon_and_swaps_its_buttons_on_a_later_load()
	{
		launch();
		Program.run("equip 2");
		Assert.Equal(2, game_data.Instance.get_ist_weapon_no());
		launch(1, true);
		// After the relaunch, weapon 2 is shown by hand in place of weapon 0.
		Program.weapons[0].SetActive(false);
		Program.weapons[2].SetActive(true);
		equip_weapon_buttons buttons = Program.weapons[2].GetComponent<equip_weapon_buttons>();
		Assert.True(buttons.equiped_btn_obj.activeSelf);
		Assert.False(buttons.equip_btn_obj.activeSelf);
		Assert.True(Program.panels[3].activeSelf);
	}

	[Fact]
	public void with_the_main_menu_tutorial_equipping_swaps_the_store_panels()
	{
		launch();
		// The pref is set before equipping, so that equip call sees it.
		PlayerPrefs.SetInt("main_menu_tutorial", 1);
		Program.run("equip 1");
		Assert.False(Program.panels[3].activeSelf);
		Assert.True(Program.panels[4].activeSelf);
	}

	[Fact]
	public void mission_text_and_android_links()
	{
		launch();
		Assert.Contains(Program.mission.mission_text.text, Program.mission.texts);
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", links.rate_us_link);
		Assert.StartsWith("https://play.google.com/store/apps/dev?id=", links.more_games_link);
	}

	[Fact]
	public void amazon_links_and_iphone_overriding_both()
	{
		launch();
		// build sets plate_form before the new object's Awake runs.
		build<links>(l => l.plate_form = links.game_for.amazon);
		Assert.StartsWith("amzn://apps/android?p=", links.rate_us_link);
		Application.platform = RuntimePlatform.IPhonePlayer;
		foreach (links.game_for platform in new[] { links.game_for.android, links.game_for.amazon })
		{
			build<links>(l => l.plate_form = platform);
			Assert.Equal("itms-apps://itunes.apple.com/app/id0000000000", links.rate_us_link);
			Assert.Equal("itms-apps://itunes.apple.com/app/id0000000000", links.more_games_link1);
		}
	}

	[Fact]
	public void release_date_sets_dev_release_and_the_dev_ad_at_the_level_start()
	{
		// A far-future date must leave the flag false; today's date must set it, since the
		// comparison is on or after.
		foreach (string date in new[] { "2999-01-01", DateTime.Today.ToString("yyyy-MM-dd") })
		{
			read_date.dev_release = false;
			build<read_date>(r => r.release_date = date);
			Assert.Equal(date != "2999-01-01", read_date.dev_release);
		}
		launch();
		// The scene's release date is in the past, so the first frame is expected to show one dev
		// interstitial.
		Assert.Equal(1, count("unity_ads_calling shows an interstitial"));
		Program.load(1);
		// The flag is cleared after load, whose read_date Awake has set it again, and before the
		// frame in which Start runs.
		read_date.dev_release = false;
		log.GetStringBuilder().Clear();
		Engine.Frame(0.1f);
		Assert.DoesNotContain("shows", log.ToString());
	}
}
