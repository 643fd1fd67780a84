/*
 * Runs enemy waves in order: enable_next_wave signals the sound and player and disarms one fail
 * gizmo, then show_enemy activates that wave and advances the index.
 */
using UnityEngine;

public class Wave_manager : MonoBehaviour {
    int gizmo_counter;
    int wave_count;
    public GameObject[] wave = new GameObject[0];
    public GameObject[] level_fail_gizmo = new GameObject[0];
	bool have_wave = true;
    void Start() {
    }
    void Update() {
    }
    public void enable_next_wave() {
        // Past the last wave, or with none, it flags all waves done instead of indexing.
        if (wave.Length == 0 || wave.Length <= wave_count) {
            GameManager.waves_completed = true;
            return;
        }
        else if (wave[wave_count] != null && have_wave==true){
			// Cleared here and set again in show_enemy, so repeated calls do nothing until the
			// wave is shown.
			have_wave = false;
            if (GameObject.FindGameObjectWithTag("interactive_sound") != null) {
                GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_wave_sound");
            }
            if (gizmo_counter < level_fail_gizmo.Length) {
                level_fail_gizmo[gizmo_counter].GetComponent<speed_giver>().can_fail_level = false;
            }
            gizmo_counter = gizmo_counter + 1;
			GameObject.FindGameObjectWithTag("Player").SendMessage("increase_speed");
        }
    }
    public void show_enemy() {
        wave[wave_count].SetActive(true);
        wave_count = wave_count + 1;
        have_wave = true;
    }
}
