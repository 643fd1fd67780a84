// The start: it does the Unity player's and the scene's part. load builds in code what the scene file
// would hold; Main runs the frames and takes typed commands for the buttons.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Its static fields point into the scene of the most recent load; each load replaces them, and the
/// tests reach the components through them.
/// </summary>
public class Program
{
	public static game_starter starter;
	public static InGameGUI gui;
	public static player_mover player;
	public static ads_calling ads;
	public static change_text mission;
	public static Wave_manager waves;
	/// <summary>
	/// weapons is indexed by weapon number. panels keeps a fixed order (start, tutorial, consent
	/// dialog, equip tutorial, store tutorial), and the tests index into it.
	/// </summary>
	public static GameObject[] weapons, panels;
	const string commands = "commands: start, fire, wave, show, consent N, ad, reward, equip N";

	/// <summary>
	/// The parent is set before SetActive so the active state is judged with the parent. Components
	/// added to an object made inactive stay asleep until it is activated.
	/// </summary>
	static GameObject obj(string name, string tag = "Untagged", Transform parent = null, bool active = true)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Enemies are built inactive, so they serve as spawn templates or hidden wave members.
	/// with_body adds a child tagged body one unit above, which fire aims at first.
	/// </summary>
	static GameObject enemy(string tag, Vector3 position, bool with_body)
	{
		GameObject g = obj(tag, tag, null, false);
		g.transform.position = position;
		// Health 100 against bullet_damage 100 means one hit kills: 100 - 100 = 0, and damage_is
		// destroys at zero or below.
		g.AddComponent<enemy_damage>().health = 100;
		if (with_body)
			obj("body", "body", g.transform).transform.position = position + new Vector3(0, 1, 0);
		return g;
	}

	public static void load(int level)
	{
		// Clear marks every old object destroyed, so references kept from an earlier load compare
		// equal to null.
		Engine.Clear();
		// The level is stored before any component is added, so whatever reads it while waking
		// sees the new value.
		GameManager.level_no = level;
		GameObject cam = obj("Main Camera", "MainCamera");
		cam.transform.position = new Vector3(0, 1, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		// play_click_sound looks up the AudioSource on its own object, so the camera carries both
		// components.
		cam.AddComponent<GameManager>().click_sound = new AudioClip { name = "click" };

		gui = obj("InGameGUI", "ingamegui").AddComponent<InGameGUI>();
		// The bullet template stays inactive so its mover never updates; Instantiate puts copies
		// of its components on an active clone.
		gui.bullet_prefab = obj("bullet", active: false);
		gui.bullet_prefab.AddComponent<player_bullet_mover>();
		gui.bullet_damage = 100;
		gui.reward_coins = 50;
		player = obj("Player", "Player").AddComponent<player_mover>();
		player.speed = 5;
		player.speed_step = 2;
		GameObject sound = obj("interactive_sound", "interactive_sound");
		sound.AddComponent<AudioSource>();
		interactive_sound cues = sound.AddComponent<interactive_sound>();
		cues.wave_sound = new AudioClip { name = "wave" };
		cues.kill_them_all = new AudioClip { name = "kill them all" };

		GameObject ads_obj = obj("ads_obj", "ads_obj");
		ads = ads_obj.AddComponent<ads_calling>();
		// The consent dialog starts hidden. The tests expect it open after a first launch with
		// empty prefs, and closed once consent is given.
		ads.dialog = obj("consent dialog", active: false);
		ads_obj.AddComponent<chartboost_implementation>();
		// Only Unity Ads and AdMob have fill here; the Chartboost and Facebook networks pass each
		// request on.
		ads_obj.AddComponent<unity_ads_calling>().has_ad = true;
		ads_obj.AddComponent<fb_ads_calling>();
		ads_obj.AddComponent<admob_calling>().has_ad = true;
		obj("links").AddComponent<links>().plate_form = links.game_for.android;
		mission = obj("mission").AddComponent<change_text>();
		mission.mission_text = obj("mission text").AddComponent<Text>();
		// read_date is added while its object is inactive, so release_date is set before Awake
		// parses it on activation. Added to an active object, Awake would run inside AddComponent
		// with no date set yet.
		GameObject date = obj("read_date", active: false);
		date.AddComponent<read_date>().release_date = "2020-01-01";
		date.SetActive(true);

		GameObject[] envs = new GameObject[3];
		// Slot 0 stays null so an environment's index equals its level number. Environment e gets
		// 2 + e spawn points: 3 for level 1 and 4 for level 2, ten units apart at z 30.
		for (int e = 1; e < envs.Length; e++)
		{
			envs[e] = obj("environment " + e, active: false);
			array_start_pos spawn = envs[e].AddComponent<array_start_pos>();
			spawn.array_enemy_pos = new Transform[2 + e];
			for (int i = 0; i < spawn.array_enemy_pos.Length; i++)
			{
				spawn.array_enemy_pos[i] = obj("spawn point", "Untagged", envs[e].transform).transform;
				spawn.array_enemy_pos[i].position = new Vector3(10 * i, 0, 30);
			}
			spawn.level_elements = e == 1 ? new[] { 0, 1, 0, 0 } : new[] { 1, 0, 0, 1, 0 };
		}
		// The starter stays inactive until the end of load, so its fields and the rest of the
		// scene exist before it wakes.
		GameObject start = obj("game_starter", active: false);
		starter = start.AddComponent<game_starter>();
		starter.prefabs_enemy_objs = new[] { enemy("enemy_soldier", Vector3.zero, false), enemy("Enemy", Vector3.zero, false) };
		starter.env_array = envs;
		// The ?. keeps slot 0 null instead of throwing on the empty environment.
		starter.env_array_pos = envs.Select(e => e?.transform).ToArray();
		starter.start_panel = obj("start panel");
		starter.tutorial_panel = obj("tutorial panel", active: false);
		starter.start_objs = new[] { obj("crosshair"), obj("fire button") };

		waves = obj("Wave_manager").AddComponent<Wave_manager>();
		// Wave enemies start inactive, and FindGameObjectWithTag skips inactive objects, so fire
		// cannot aim at them while they are hidden.
		waves.wave = new[] { enemy("enemy_soldier", new Vector3(-5, 0, 50), true), enemy("enemy_soldier", new Vector3(5, 0, 60), true) };
		// There is one gizmo per wave; the wave test expects wave w to clear can_fail_level on
		// gizmo w.
		waves.level_fail_gizmo = new[] { obj("gizmo").AddComponent<speed_giver>().gameObject, obj("gizmo").AddComponent<speed_giver>().gameObject };

		weapon_selection store = obj("store").AddComponent<weapon_selection>();
		// Both tutorial panels are shared by every weapon's buttons; the equip panel starts open
		// and the store panel closed.
		GameObject equip_tut = obj("weapon equip tutorial"), store_tut = obj("store tutorial", active: false);
		weapons = new GameObject[3];
		for (int i = 0; i < weapons.Length; i++)
		{
			weapons[i] = obj("weapon " + i, active: false);
			// The weapon number equals its index, so the N in equip N and the saved number agree.
			weapons[i].AddComponent<guns>().this_weapon_no = i;
			equip_weapon_buttons buttons = weapons[i].AddComponent<equip_weapon_buttons>();
			buttons.equip_btn_obj = obj("Equip", "Untagged", weapons[i].transform);
			buttons.equiped_btn_obj = obj("Equipped", "Untagged", weapons[i].transform);
			buttons.weapon_equip_tut_panel = equip_tut;
			buttons.store_tut_panel = store_tut;
		}
		store.weapons = weapons.Select(w => w.GetComponent<guns>()).ToArray();
		panels = new[] { starter.start_panel, starter.tutorial_panel, ads.dialog, equip_tut, store_tut };
		weapons[0].SetActive(true);
		// Activating the starter last wakes it against a complete scene.
		start.SetActive(true);
	}

	public static void run(string line)
	{
		// The second word becomes n: "equip 2" gives 2 and a bare "equip" gives 0. A word that is
		// not a number throws FormatException, which Main catches and prints.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int n = words.Length > 1 ? int.Parse(words[1]) : 0;
		// An empty line gives null here and falls to default, which prints the command list.
		switch (words.FirstOrDefault())
		{
			case "start":
				starter.start_the_game();
				break;
			case "fire":
				// Targets are tried in order: a body, then an enemy_soldier, then an Enemy. Only
				// active objects are found, so templates and hidden wave members are skipped.
				GameObject target = GameObject.FindGameObjectWithTag("body") ?? GameObject.FindGameObjectWithTag("enemy_soldier") ?? GameObject.FindGameObjectWithTag("Enemy");
				if (target == null)
					Console.WriteLine("no enemy in view");
				else
					gui.fire(target);
				break;
			case "wave":
				waves.enable_next_wave();
				break;
			case "show":
				waves.show_enemy();
				break;
			case "consent":
				ads.yes_consent(n);
				break;
			case "ad":
				// SendMessage calls start_ad on each component of the ads object that has that
				// method, and logs when none does.
				ads.SendMessage("start_ad");
				break;
			case "reward":
				if (ads.is_reward_avail())
					ads.show_reward();
				else
					Console.WriteLine("no rewarded video is ready");
				break;
			case "equip":
				// Only weapon n stays active, as if the store showed it. An n outside 0 to 2
				// throws IndexOutOfRangeException, which Main catches.
				foreach (GameObject w in weapons)
					w.SetActive(w == weapons[n]);
				weapons[n].GetComponent<equip_weapon_buttons>().btn_equip();
				break;
			default:
				Console.WriteLine(commands);
				break;
		}
	}

	public static void Main(string[] args)
	{
		// The first argument picks the level; it is 1 when none is given.
		load(args.Length > 0 ? int.Parse(args[0]) : 1);
		// One frame runs every Start before the mission text is read.
		Engine.Frame(1 / 30f);
		Console.WriteLine("mission: " + mission.mission_text.text);
		Console.WriteLine("rate us: " + links.rate_us_link + "  more games: " + links.more_games_link);
		Console.WriteLine(commands);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try
			{
				run(line);
			}
			catch (Exception e)
			{
				// As the Unity player does, a failing button logs its exception and the game goes on.
				Console.WriteLine(e.GetBaseException().Message);
			}
			// Thirty frames of 1/30 s let one second of game time pass after each command, scaled
			// by Time.timeScale.
			for (int i = 0; i < 30; i++)
				Engine.Frame(1 / 30f);
			Console.WriteLine($"time scale {Time.timeScale}, GUI mode {gui.Mode}, kills {GameManager.soldier_killed}, coins {PlayerPrefs.GetInt("coins")}, weapon {game_data.Instance.get_ist_weapon_no()}, player speed {player.speed}, waves completed {GameManager.waves_completed}, open: {string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name))}");
		}
	}
}
