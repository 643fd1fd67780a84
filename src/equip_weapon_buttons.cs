/*
 * Shows either the equip button or the equipped button for this weapon, by comparing the weapon
 * number stored in game_data with the number on this object's guns component. The check runs on
 * Start, on each OnEnable and after an equip click, which first has weapon_selection write the
 * choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class equip_weapon_buttons : MonoBehaviour
{
    public GameObject equip_btn_obj;
    public GameObject equiped_btn_obj;
    public GameObject weapon_equip_tut_panel;
    public GameObject store_tut_panel;
   
    private int weapon_no;
    private int my_weapon_no = -1;
    // Use this for initialization
    void Start()
    {
        activate_equip_btn();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
        activate_equip_btn();
    }

    public void activate_equip_btn()
    {
        get_weapons_number();
        // A match means this weapon is the equipped one.
        if (weapon_no == my_weapon_no)
        {
            equiped_btn_obj.SetActive(true);
            equip_btn_obj.SetActive(false);
        }
        else
        {
            equip_btn_obj.SetActive(true);
            equiped_btn_obj.SetActive(false);
        }
    }
    public void btn_equip()
    {
        // The data is written first so that activate_equip_btn reads the new number and switches
        // to the equipped button.
        set_data_values();
        activate_equip_btn();
   
        Camera.main.SendMessage("Click");

        // When this tutorial flag is 1, the tutorial moves from the equip panel on to the store
        // panel.
        if (PlayerPrefs.GetInt("main_menu_tutorial") == 1)
        {
            weapon_equip_tut_panel.SetActive(false);
            store_tut_panel.SetActive(true);
        }
    }
    public void set_data_values()
    {
        weapon_selection scr = FindObjectOfType(typeof(weapon_selection)) as weapon_selection;
        scr.SendMessage("set_game_data_values");

    }
    public void get_weapons_number()
    {
        weapon_no = game_data.Instance.get_ist_weapon_no();
        my_weapon_no = GetComponent<guns>().this_weapon_no;

    }
}
