/*
 * Loads the level's environment prefab and places its enemies, then holds the game frozen behind a
 * start panel until start_the_game is called. Awake picks a level number from GameManager,
 * instantiates that environment and walks its enemy list across the spawn points. OnEnable and
 * Start set the GUI to mode -1, pause time once, hide start_objs and may request a development ad.
 * start_the_game runs once: it resumes time, switches the GUI to mode 0, starts tutorials, sounds
 * and firing, shows start_objs and then disables this component.
 */
using UnityEngine;

public class game_starter : MonoBehaviour {
	
	private bool is_game_started;
	private int level_no;
	private InGameGUI gui_script;
	bool once_called;



	

	GameObject ads_obj;
	public bool play_it_is = false;


	public GUISkin skin;
	public GameObject[] prefabs_enemy_objs;
	
	public GameObject[] env_array;
	public Transform[] env_array_pos;

	public GameObject start_panel;
	public GameObject tutorial_panel;
	
	public GameObject[] start_objs;
	float native_width = 1280;
	float native_height = 800;
	void Awake()
	{


		// When play_it_is is set, Awake returns here and no level or enemies are built.
		if(play_it_is)
		{
			
			GameManager manager_obj = Camera.main.GetComponent<GameManager>();
			return;
		}
		
		level_no = GameManager.level_no;
		// Level 0 and any level past the last env_array index both fall back to 1, so env_array[0]
		// is never instantiated here.
		if(level_no==0)
		{
			level_no = 1;
			GameManager.level_no = level_no;
		}
		
		if(level_no>=env_array.Length)
		{
			Debug.Log("level number is greater than what we have made");
			level_no = 1;
			GameManager.level_no = level_no;
		}
		
		GameManager.level_no = level_no;
		
		if(env_array[level_no]!=null)
		{
			GameObject env_obj = Instantiate(env_array[level_no],env_array_pos[level_no].position,env_array_pos[level_no].rotation) as GameObject;
			
			array_start_pos array_start_script = env_obj.GetComponent<array_start_pos>();
			
			int current_enemy_start = 0;
			
			// Enemies fill consecutive spawn points from a random start and wrap around. With 3
			// points, a start of 2 and level_elements {0,1,0}, they spawn at points 2, 0 and 1.
			current_enemy_start = Random.Range(0,array_start_script.array_enemy_pos.Length);
			
			
			
			foreach(int enemy_choice_no in array_start_script.level_elements)
			{
				
				if(enemy_choice_no >= 0 && enemy_choice_no < prefabs_enemy_objs.Length)
				{
					GameObject enemy_obj = Instantiate(prefabs_enemy_objs[enemy_choice_no],
					                                   array_start_script.array_enemy_pos[current_enemy_start].position,
					                                   Quaternion.identity) as GameObject;
					
					// Only prefab 0 is told which spawn point index it used.
					if(enemy_choice_no == 0)
					{
						enemy_obj.SendMessage("my_spawn_id",current_enemy_start);
					}
					
					current_enemy_start ++;
					if(current_enemy_start>=array_start_script.array_enemy_pos.Length)
					{
						current_enemy_start = 0;
					}	
				}
				else
				{
					Debug.Log("see your input regarding generation of the enemies");
				}
			}
		}
		
	}
	// Use this for initialization
	void OnEnable() {
	
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		gui_script.Mode = -1;
		
		// is_game_started stays true, so if the component is re-enabled after start_the_game, time
		// is not frozen again.
		if(!is_game_started)
		{
			is_game_started = true;
			Time.timeScale = 0;	
		}
		
		
	}
	
	void Start () {
	

		if(GameObject.FindGameObjectWithTag("ads_obj")!=null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		gui_script.Mode = -1;
		GameManager.soldier_killed = 0;
		
		
		
		foreach(GameObject obj in start_objs)
		{
			if(obj!=null)
			
				obj.SetActive(false);
		}
		
		// once_called is still false here unless start_the_game ran before Start.
		if(read_date.dev_release && !once_called)
		{
			
			show_ads();
		}
		
		
	}
	
	public void show_ads()
	{
		
		if(ads_obj!=null)
		{
			ads_obj.SendMessage("start_ad_dev");
		}
	}
	
	
	void Update () {
	
	}
	public void start_the_game()
	{
		// once_called guards against a second call replaying the sounds and resetting the panels.
		if(once_called)
		{
			return;
		}
		once_called = true;
		
		Time.timeScale = 1;
		gui_script.Mode = 0;
		
		if(GameObject.FindGameObjectWithTag("tut_manager"))
		{
			GameObject.FindGameObjectWithTag("tut_manager").SendMessage("custom_start");
		}else
		{
			print("tut_manager not found");
		}
		
		StartCoroutine(gui_script.permit_to_fire());
		
		if(GameObject.FindGameObjectWithTag("interactive_sound")!=null)
		{
			// The voice line always plays on level 1 and on about half of starts otherwise.
			if(Random.Range(0,2)==0 || level_no == 1)
			{
			GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_kill_them_all");
			}
		}
		
		
		
		foreach(GameObject obj in start_objs)
		{
			if(obj!=null)
			
				obj.SetActive(true);
		}
		
		start_panel.SetActive(false);
		
		// The tutorial panel is skipped only when the "tut" preference equals 3.
		if(PlayerPrefs.GetInt("tut")!=3)
		{
		tutorial_panel.SetActive(true);
		}
		
		enabled = false;
		
		Camera.main.SendMessage("play_click_sound");
		
		
		
		
		
	}
	
	
}
