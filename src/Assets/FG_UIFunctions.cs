/*
 * Runs the garage main menu. It seeds first-run defaults in PlayerPrefs, shows the saved car on a
 * turntable, and lets the player browse and buy cars, paint colors, rims and stat upgrades, pick a
 * control mode, claim one-time cash bonuses and start unlocked levels. PlayerPrefs holds all
 * persistent state, above all the shared "cash" balance; each purchase handler deducts from it and
 * then calls Load_Cash to refresh the label. Awake instantiates the selected car before Start
 * runs, because Start's loaders need that car object. Open panels are tracked by boolean flags,
 * and Back or Escape closes them through Close_All_UI_Panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// The static fields outlive this component when SceneManager.LoadScene replaces the menu scene, so
/// they can still be read after Start_Level leaves the menu.
/// </summary>
public class FG_UIFunctions : MonoBehaviour
{
    //Variables
    public static bool                  direct_load_levels = false;
    /// <summary>
    /// Used with color_blue_selected to mark which control-mode button is active. Button_Left and
    /// Button_Right give one button each color.
    /// </summary>
    public Color 			            color_black;
    public Color 			            color_blue_selected;
    public GameObject		            ui_menu;
    public GameObject   	            ui_levels;
    public GameObject   	            ui_loading;
        
   //Variables

    private string                      app_url = "https://play.google.com/store/apps/details?id=com.example.carparking";
    private string                      dev_url = "https://play.google.com/store/apps/dev?id=0000000000000000000";
    private string                      fb_url = "https://www.facebook.com/example.games";
    private bool                        load_levels;
    /// <summary>
    /// Tint applied in Load_Levels to each earned cup image of a completed level.
    /// </summary>
    public Color                        cup_color;
    /// <summary>
    /// Number of level slots the menu handles. It also sets the cup total shown by Load_Cup (three
    /// per level). It must not exceed level_cash's 151 entries, because Load_Levels indexes
    /// level_cash by level id.
    /// </summary>
    public int                          count_levels = 10;
    /// <summary>
    /// Indexed by level id. Each step adds 50, so level i shows 1000 + 50·i. For example, level 10
    /// shows 1500 and level 150 shows 8500.
    /// </summary>
    public static int[]                 level_cash = {
        1000, 1050, 1100, 1150, 1200, 1250, 1300, 1350, 1400, 1450, 1500, 1550, 1600, 1650, 1700, 1750, 1800, 1850, 1900, 1950,
        2000, 2050, 2100, 2150, 2200, 2250, 2300, 2350, 2400, 2450, 2500, 2550, 2600, 2650, 2700, 2750, 2800, 2850, 2900, 2950,
        3000, 3050, 3100, 3150, 3200, 3250, 3300, 3350, 3400, 3450, 3500, 3550, 3600, 3650, 3700, 3750, 3800, 3850, 3900, 3950,
        4000, 4050, 4100, 4150, 4200, 4250, 4300, 4350, 4400, 4450, 4500, 4550, 4600, 4650, 4700, 4750, 4800, 4850, 4900, 4950,
        5000, 5050, 5100, 5150, 5200, 5250, 5300, 5350, 5400, 5450, 5500, 5550, 5600, 5650, 5700, 5750, 5800, 5850, 5900, 5950,
        6000, 6050, 6100, 6150, 6200, 6250, 6300, 6350, 6400, 6450, 6500, 6550, 6600, 6650, 6700, 6750, 6800, 6850, 6900, 6950,
        7000, 7050, 7100, 7150, 7200, 7250, 7300, 7350, 7400, 7450, 7500, 7550, 7600, 7650, 7700, 7750, 7800, 7850, 7900, 7950,
        8000, 8050, 8100, 8150, 8200, 8250, 8300, 8350, 8400, 8450, 8500
    };
    /// <summary>
    /// Indexed by level id like level_cash, and public static so it can be read without an instance
    /// of this class.
    /// </summary>
    public static int[]                  level_time = {
        15, 16, 15, 25, 15, 25, 20, 27, 15, 18, 10, 15, 16, 25, 20, 25, 25, 35, 13, 15, 25, 15, 40, 15, 15, 15, 20, 25, 15, 18,
        20, 15, 30, 30, 20, 17, 15, 25, 65, 55, 40, 40, 20, 40, 25, 25, 26, 16, 12, 55, 30, 35, 26, 25, 40, 45, 40, 20, 90, 13,
        70, 70, 30, 40, 45, 40, 20, 22, 70, 70, 60, 40, 42, 25, 26, 30, 90, 90, 70, 120, 60, 35, 60, 90, 85, 30, 87, 60, 70, 95,
        60, 50, 20, 50, 65, 65, 90, 55, 55, 40, 15, 35, 55, 47, 40, 70, 75, 110, 40, 90, 35, 22, 42, 40, 75, 40, 35, 32, 30, 60,
        50, 65, 70, 90, 40, 100, 95, 52, 115, 45, 105, 75, 40, 35, 60, 100, 26, 65, 35, 42, 110, 105, 75, 100, 120, 100, 100, 
        100, 100, 100
    };
    /// <summary>
    /// True when no panel is open. Back and Escape read it to choose between closing panels and
    /// quitting. Every panel opener sets it false, and only the back paths set it true again.
    /// </summary>
    private bool                        panel_bottom_opened = true;   
    /// <summary>
    /// Each panel flag is set by its Open_And_Close_* method and cleared by its Close_* method.
    /// Close_All_UI_Panels reads the flags so that only panels that are actually open get a close
    /// trigger.
    /// </summary>
    private bool                        panel_options_open_close_state;
    private bool                        panel_paint_open_close_state;
    private bool                        panel_free_games_open_close_state;
    private bool                        panel_bonus_open_close_state;

    //Variables

    public static bool          service_login = false;

    //Variables

    public static int           control_mode = 0;

    //Variables
    
    public GameObject 		    ui_select_control;
    public GameObject 		    panel_options;
    /// <summary>
    /// Index into car_colors for the car on the turntable. It is read from
    /// "selected_color_&lt;car&gt;".
    /// </summary>
    private int                 selected_color;
    public GameObject[]         Color_Purchase;
    public GameObject[]         Color_Locked;
    public Color[]              car_colors;
    /// <summary>
    /// Indexed by color id. Paint_Shop_Load reads one entry per car_colors element, so car_colors,
    /// Color_Locked and Color_Purchase must not be longer than these 20 prices.
    /// </summary>
    private int[]               color_prices = { 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000 };
    /// <summary>
    /// Per car id, the material slot on "body_&lt;car&gt;" that receives paint. For example, car 1
    /// paints materials[3] and car 2 paints materials[5].
    /// </summary>
    private int[]               color_material_position = { 0, 3, 5, 0, 0, 0, 3, 0, 0, 0 };
    private int[]               color_process_state = new int[16];

    //Variables

    public GameObject           panel_paint;


    //Variables

    private int                 selected_wheel;
    public GameObject[]         Rim_Purchase;
    public GameObject[]         Rim_Locked;
    public GameObject[]         Rim_Select;
    public GameObject 		    panel_rims;
    /// <summary>
    /// Price per rim id. Rim 0 costs nothing and is always owned through Load_Wheel_Purchase_State.
    /// </summary>
    private int[]               wheel_prices = { 0, 850, 1100, 1550, 2325, 2500 };
    /// <summary>
    /// Ownership per rim id, 1 meaning bought. The prefs key has no car id, so a rim bought once
    /// counts for every car.
    /// </summary>
    private int[]               wheel_purchase_state = new int[10];
    /// <summary>
    /// Filled by Rim_Shop_Load: 0 means locked (not owned and unaffordable), 1 means affordable but
    /// not owned, 2 means owned. Button_Rim acts on these codes, so the shop must load before a rim
    /// button is pressed.
    /// </summary>
    private int[]               rim_process_state = new int[6];
    private int 	            wheel_count = 6;
    private bool                panel_rims_open_close_state;

    // Car Control Variables

    public int                  car_count = 10;
    /// <summary>
    /// Cache of instantiated turntable cars indexed by car id. An entry is only valid where
    /// car_load_state is 1.
    /// </summary>
    public GameObject[]         Cars = new GameObject[11];

    //Variables

    public GameObject           button_purchase_car;
    public GameObject           image_saved_cars;
    public GameObject           image_locked_cars;
    /// <summary>
    /// Price per car id, with car 0 free. Load_Car_Price formats these with "000,000", so 42500
    /// shows as "042,500".
    /// </summary>
    private int[]               car_prices = { 0,42500, 37000, 39500, 64500, 57500, 105000, 138000, 175000, 275000 };
    private int[]               car_purchase_state = new int[16];
    /// <summary>
    /// The car currently shown. While browsing it can be an unowned car, whereas the "selected_car"
    /// pref is only written for owned cars.
    /// </summary>
    public static int           selected_car = 0;

    //Variables
    private int[]               car_load_state = new int[15];


    //Variables

    private bool                panel_car_open_close_state;
    public GameObject           panel_cars;
    public GameObject           button_car_left;
    public GameObject           button_car_right;

    //Variables

    public GameObject           button_purchase_upgrades;
    public GameObject           image_locked_upgrades;
    /// <summary>
    /// Index n is the price of reaching upgrade level n. Level 0 is free, level 1 costs 1000, and
    /// level 10 is the highest one that can be bought.
    /// </summary>
    private int[]               upgrade_prices = { 0, 1000, 1125, 1375, 1750, 2250, 2875, 3625, 4500, 5500, 6625, 7875 };
    private int                 upgrade_state;
    /// <summary>
    /// Factory stats per car id. Only the first car_count entries are copied into prefs on first
    /// load.
    /// </summary>
    private float[]             upgrade_power_default = { 170, 185, 165, 175, 190, 155, 160, 200, 225, 270, 0, 0, 0 };
    private float[]             upgrade_torque_default = { 175, 180, 177, 185, 196, 176, 179, 210, 230, 300, 0, 0, 0 };
    private float[]             upgrade_handling_default = { 24, 30, 40, 35, 33, 40, 35, 50, 40, 37, 0, 0, 0, 0 };

    private bool                panel_upgrade_open_close_state;

    /// <summary>
    /// Stats of the car on the turntable, read from prefs by Get_Current_Car_Upgrade.
    /// Button_Purchase_Upgrade scales these cached values, so they must be loaded for the current
    /// car first.
    /// </summary>
    private float               current_upgrade_power;
    private float               current_upgrade_torque;
    private float               current_upgrade_handling;
    public GameObject           panel_upgrades;

    //Variables

    public GameObject           image_cash_upgrades;

    //OTHERS

    //LEVEL SELECT

    //Variables
    public static int           current_level = 0;

    //Variable
    private bool                panel_levels_opened;

    #region UNITY FUNCTIONS

    //UNITY FUNCTIONS

    void Awake()
    {
        // Must come first. Load_Levels, Load_Color and the "Car_<n>" lookups in Start all need the
        // turntable car to exist.
        Load_Selected_Car();

        // GameObject.Find only returns active objects, so the level images are filled here while
        // ui_levels is still active, and ui_levels is hidden afterwards.
        if(direct_load_levels == false)
        {
            Load_Levels();
        }

        ui_levels.SetActive(false);

        // Ads are only initialized where the platform reports support. Elsewhere a log message is
        // written and Show_Video_Ad's readiness check stays false.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_GAME_ID");
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }

    void Start()
    {

        // Keeps the screen awake while the menu is open. Any exception is swallowed so that a
        // platform refusing the setting does not stop the rest of Start.
        try
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        catch 
        {

        }

        // First run only: seeds 1000 cash and a starting color index per car. The values are
        // indexes into car_colors, so that array must hold at least 18 colors, since index 17 is
        // used.
        if (PlayerPrefs.GetInt("first_cash_load", 0) == 0)
        {
            PlayerPrefs.SetInt("cash", 1000);
            PlayerPrefs.SetInt("first_cash_load", 1);

            PlayerPrefs.SetInt("selected_color_0", 3);
            PlayerPrefs.SetInt("selected_color_1", 4);
            PlayerPrefs.SetInt("selected_color_2", 16);
            PlayerPrefs.SetInt("selected_color_3", 1);
            PlayerPrefs.SetInt("selected_color_4", 0);
            PlayerPrefs.SetInt("selected_color_5", 0);
            PlayerPrefs.SetInt("selected_color_6", 17);
            PlayerPrefs.SetInt("selected_color_7", 2);
            PlayerPrefs.SetInt("selected_color_8", 3);
            PlayerPrefs.SetInt("selected_color_9", 5);
        }

        // Level 0 is made playable (state 1) once. Load_Levels repeats this guard because Awake
        // can call it before this point.
        if(PlayerPrefs.GetInt("levels_set", 0) == 0)
        {
            PlayerPrefs.SetInt("Level_0", 1); 
            PlayerPrefs.SetInt("levels_set", 1);
        }
      
        // Order matters here. Load_Car_Price reads car_purchase_state, which
        // Load_Car_Purchase_State fills. Load_Color paints the car that Awake instantiated.
        Load_Progress();
        Load_Cash();
        Load_Cup();

        Load_Car_Purchase_State();
        Load_Car_Price();
        Load_Color();
        Paint_Shop_Load();

        // Only reads the stored mode. The button highlight is applied later by Load_Control when
        // the options panel opens.
        Load_Control_First();
        Load_First_Car_Features();

        // Opens the level list directly: the bottom bar slides away, the back label changes, the
        // list is activated, and only then is it filled, because Find needs its children active.
        // The car's rotation is stopped while the list is shown.
        if (direct_load_levels == true)
        {
            panel_levels_opened = true;
            GameObject.Find("Panel_Bottom").GetComponent<Animator>().SetTrigger("close_panel_bottom");
            GameObject.Find("Text_Back_Quit").GetComponent<Text>().text = "BACK";
            panel_bottom_opened = false;
            ui_levels.SetActive(true);
            GameObject.Find("Car_" + selected_car).GetComponent<FG_Object_Rotating>().enabled = false;
            Load_Levels();
        }
    }

    void Update()
    {
        // Escape follows the same rule as Button_Back_Quit. If a panel is open it returns to the
        // bottom bar and closes every panel; otherwise the app quits.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (panel_bottom_opened == false)
            {
                GameObject.Find("Panel_Bottom").GetComponent<Animator>().SetTrigger("open_panel_bottom");
                Close_All_UI_Panels();
                GameObject.Find("Text_Back_Quit").GetComponent<Text>().text = " QUIT";
                panel_bottom_opened = true;
            }
            else
            {
                Application.Quit();
            }
        }
    }

    #endregion


    #region CASH
    void Load_Cash()
    {
        // "0,000" forces four digits with the culture's group separator. For example, 1000 shows
        // as "1,000" and 500 as "0,500".
        GameObject.Find("Text_Cash").GetComponent<Text>().text = (PlayerPrefs.GetInt("cash", 0)).ToString("0,000");

    }

    #endregion

    #region CUP
    void Load_Cup()
    {
        // Shows earned cups against the maximum. For example, 7 cups with 10 levels reads "7/30".
        GameObject.Find("Text_Cup_Count").GetComponent<Text>().text = PlayerPrefs.GetInt("cup_counter", 0) + "/" + (count_levels * 3);
    }

    #endregion
    
    #region CLOSE UI PANELS
    /// <summary>
    /// Calls only the Close_* methods whose flags are set, so no close animation fires for a panel
    /// that is already closed.
    /// </summary>
    void Close_All_UI_Panels()
    {
        if(panel_options_open_close_state == true)
        {
            Close_Panel_Options();
        }

        if(panel_paint_open_close_state == true)
        {
            Close_Panel_Paint();
        }

        if (panel_car_open_close_state == true)
        {
            Close_Panel_Car();
        }

        if (panel_upgrade_open_close_state == true)
        {
            Close_Panel_Upgrade();
        }

        if (panel_free_games_open_close_state == true)
        {
            Close_Panel_Free_Games();
        }

        if(panel_bonus_open_close_state == true)
        {
            Close_Panel_Bonus();
        }

        if(panel_rims_open_close_state == true)
        {
            Close_Panel_Rims();
        }

        // The level list has no animator. It is hidden directly, and the turntable car's rotation
        // script is re-enabled.
        if (panel_levels_opened == true)
        {
            GameObject.Find("Car_" + selected_car).GetComponent<FG_Object_Rotating>().enabled = true;
            panel_levels_opened = false;
            ui_levels.SetActive(false);
        }
    }

    #endregion

    #region TEXT EFFECT
    /// <summary>
    /// Clears the text, then prepends one dot every 0.045 s for ten steps (i = 0..9), about 0.45 s
    /// in total, and finally shows the message.
    /// </summary>
    IEnumerator Text_Effect(Text txt, string message)
    {
        txt.text = string.Empty;

        for (int i = 0; i <= 9; i++)
        {
            yield return new WaitForSeconds(0.045f);
            txt.text = "." + txt.text;
        }

        txt.text = message;

    }

    #endregion

    #region OPTIONS
    /// <summary>
    /// A second press while the panel is open closes it. The panel object is activated before
    /// Load_Control because Load_Control looks its buttons up by name.
    /// </summary>
    public void Open_And_Close_Panel_Options()
    {
        if(panel_options_open_close_state == false)
        {
            panel_bottom_opened = false;

            GameObject.Find("Panel_Options").GetComponent<Animator>().SetTrigger("open_panel_options");
            GameObject.Find("Panel_Bottom").GetComponent<Animator>().SetTrigger("close_panel_bottom");
            GameObject.Find("Text_Back_Quit").GetComponent<Text>().text = "BACK";
            panel_options.SetActive(true);
            Load_Control();

            panel_options_open_close_state = true;
        }
        else
        {
            Close_Panel_Options();
        }
    }

    void Close_Panel_Options()
    {
        GameObject.Find("Panel_Options").GetComponent<Animator>().SetTrigger("close_panel_options");
        panel_options_open_close_state = false;
    }

    #endregion

    #region NEW LEVEL PACK

    public void Button_New_Level_Pack()
    {
        string new_level_pack_url = string.Empty;
        Application.OpenURL(new_level_pack_url);
    }
    
    #endregion

    #region LEVELS
    /// <summary>
    /// The first level whose state is 1 (playable) sets the progress position, index + 1. For
    /// example, if Level_0 and Level_1 are 2 and Level_2 is 1, check_point is 3 and the slider
    /// shows 0.3 of 10 levels as "Level 3/10".
    /// </summary>
    void Load_Progress()
    {
        int check_point = 0;

        for(int i = 0; i < count_levels; i++)
        {
            check_point++;

            // Without a default, a missing key reads as 0, so locked and unset levels are skipped
            // alike. If no level is playable, check_point ends at count_levels and
            // "Progress_Level" is not written.
            if(PlayerPrefs.GetInt("Level_"+i) == 1)
            {
                PlayerPrefs.SetInt("Progress_Level", check_point);
                break;
            }
        }

        GameObject.Find("Slider_Progress").GetComponent<Slider>().value = (float)check_point / count_levels;
        GameObject.Find("Text_Current_Level").GetComponent<Text>().text = "Level " + check_point + "/" + count_levels;
    }




    /// <summary>
    /// Shows the level list over the menu and stops the turntable car's rotation. It does not
    /// refill the list; the list was filled in Awake or Start.
    /// </summary>
    public void Button_Levels()
    {
        panel_bottom_opened = false;
        panel_levels_opened = true;
        GameObject.Find("Panel_Bottom").GetComponent<Animator>().SetTrigger("close_panel_bottom");
        GameObject.Find("Text_Back_Quit").GetComponent<Text>().text = "BACK";

        ui_levels.SetActive(true);

        if (load_levels == false)
        {
            load_levels = true;
        }
        GameObject.Find("Car_" + selected_car).GetComponent<FG_Object_Rotating>().enabled = false;
    }

    /// <summary>
    /// For each level slot, the "Level_&lt;i&gt;" value decides which of three images stays
    /// visible: 0 keeps Image_Locked, 1 keeps Image_Play and 2 keeps Image_Completed. The other two
    /// images are deactivated.
    /// </summary>
    void Load_Levels()
    {
        // Loading first ensures the persisted car is the one on the turntable when the list opens.
        Load_Current_Car();

        if (PlayerPrefs.GetInt("levels_set", 0) == 0)
        {
            PlayerPrefs.SetInt("Level_0", 1);
            PlayerPrefs.SetInt("levels_set", 1);
        }

        int what_level_is_coming = 0;
        
        for (int i = 0; i < count_levels; i++)
        {
            //Image Play
            if (PlayerPrefs.GetInt("Level_" + i, 0) == 0)
            {
                GameObject.Find("Image_Play_" + i).SetActive(false);
                GameObject.Find("Image_Completed_" + i).SetActive(false);
            }

            //Image Locked
            if (PlayerPrefs.GetInt("Level_" + i, 0) == 1)
            {
                GameObject.Find("Image_Locked_" + i).SetActive(false);
                GameObject.Find("Image_Completed_" + i).SetActive(false);
            }

            //Image Completed
            if (PlayerPrefs.GetInt("Level_" + i, 0) == 2)
            {
                GameObject.Find("Image_Play_" + i).SetActive(false);
                GameObject.Find("Image_Locked_" + i).SetActive(false);

                // Colors as many cup images as the level's "Cup_<i>" count. For example, 2 cups
                // tint Cup_1_<i> and Cup_2_<i>.
                for (int k = 0; k < PlayerPrefs.GetInt("Cup_" + i, 0); k++)
                {
                    Debug.Log(PlayerPrefs.GetInt("Cup_" + i, 0));
                    GameObject.Find("Cup_" + (k + 1) + "_" + i).GetComponent<Image>().color = cup_color;
                }

                // Counts completed levels (state 2) to pick the scroll position below.
                what_level_is_coming++;
            }

            //Cash
            GameObject.Find("Cash_" + i).GetComponent<Text>().text = level_cash[i].ToString();
        }


        // The checks run in order and each one that passes overwrites the position, so the highest
        // passed threshold wins. For example, 50 completed levels pass >23 and >47 and end at y =
        // 732.
        if (what_level_is_coming > 23)
        {
            GameObject.Find("Scroll_Content").GetComponent<RectTransform>().anchoredPosition =  new Vector2(400, 366);
        }

        if (what_level_is_coming > 47)
        {
            GameObject.Find("Scroll_Content").GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 732);
        }

        if (what_level_is_coming > 71)
        {
            GameObject.Find("Scroll_Content").GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 1098);
        }

        if (what_level_is_coming > 95)
        {
            GameObject.Find("Scroll_Content").GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 1464);
        }

        if (what_level_is_coming > 119)
        {
            GameObject.Find("Scroll_Content").GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 1830);
        }

        if (what_level_is_coming > 143)
        {
            GameObject.Find("Scroll_Content").GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 2296);
        }

        if (what_level_is_coming > 177)
        {
            GameObject.Find("Scroll_Content").GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 2562);
        }
    }

    /// <summary>
    /// Only starts a level whose state is not 0, meaning playable or completed. It stores the id in
    /// current_level before switching scenes.
    /// </summary>
    public void Start_Level(int level_id)
    {

        if(PlayerPrefs.GetInt("Level_" + level_id, 0) != 0)
        {
            current_level = level_id;
            ui_loading.SetActive(true);
            // Loads the scene at build index 2. The loading overlay was activated just before so
            // it shows during the switch.
            SceneManager.LoadScene(2);
        }
    }
    #endregion

    #region CONTROL

    /// <summary>
    /// Only highlights the stored mode's button and leaves the other button's color unchanged. A
    /// mode outside 0 or 1 highlights neither.
    /// </summary>
    void Load_Control()
    {
        control_mode = PlayerPrefs.GetInt("control_mode", 0);
        

        if (control_mode == 0)
        {
            GameObject.Find("Button_Left").GetComponent<Image>().color = color_blue_selected;
        }

       
        if (control_mode == 1)
        {
            GameObject.Find("Button_Right").GetComponent<Image>().color = color_blue_selected;
        }
    }

    void Load_Control_First()
    {
        control_mode = PlayerPrefs.GetInt("control_mode", 0);
    }

    /// <summary>
    /// Persists mode 0, updates the static copy, and swaps the two button colors. Button_Right
    /// mirrors this for mode 1.
    /// </summary>
    public void Button_Left()
    {
        PlayerPrefs.SetInt("control_mode", 0);
        control_mode = 0;
        GameObject.Find("Button_Left").GetComponent<Image>().color = color_blue_selected;
        GameObject.Find("Button_Right").GetComponent<Image>().color = color_black;

    }

    public void Button_Right()
    {
        PlayerPrefs.SetInt("control_mode",1);
        control_mode = 1;
        GameObject.Find("Button_Left").GetComponent<Image>().color = color_black;
        GameObject.Find("Button_Right").GetComponent<Image>().color = color_blue_selected;

    }
    #endregion


    #region COLOR
    /// <summary>
    /// Applies the stored color of the turntable car to its body material slot. Cars 5 and 2 also
    /// carry a second part ("parts" or "spoiler") that gets the same color.
    /// </summary>
    void Load_Color()
    {
        selected_color = PlayerPrefs.GetInt("selected_color_"+selected_car , 0);
       
           GameObject.Find("body_" + selected_car).GetComponent<MeshRenderer>().materials[color_material_position[selected_car]].SetColor("_Color", car_colors[selected_color]);

        if(selected_car == 5)
        {
            GameObject.Find("parts").GetComponent<MeshRenderer>().materials[0].SetColor("_Color", car_colors[selected_color]);
        }

        if(selected_car == 2)
        {
            GameObject.Find("spoiler").GetComponent<MeshRenderer>().materials[0].SetColor("_Color", car_colors[selected_color]);
        }
    }

    /// <summary>
    /// Each color costs 1000 here, so a paint goes through whenever cash is at least 1000. For
    /// example, 2500 cash becomes 1500. The new color is stored per car and applied at once.
    /// </summary>
    public void Button_Paint(int color_id)
    {
        if (PlayerPrefs.GetInt("cash") >= color_prices[selected_color])
        {
            selected_color = color_id;
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - color_prices[selected_color]);
            PlayerPrefs.SetInt("selected_color_" + selected_car, selected_color);

            GameObject.Find("body_" + selected_car).GetComponent<MeshRenderer>().materials[color_material_position[selected_car]].SetColor("_Color", car_colors[selected_color]);

            if (selected_car == 5)
            {
                GameObject.Find("parts").GetComponent<MeshRenderer>().materials[0].SetColor("_Color", car_colors[selected_color]);
            }

            if (selected_car == 2)
            {
                GameObject.Find("spoiler").GetComponent<MeshRenderer>().materials[0].SetColor("_Color", car_colors[selected_color]);
            }

            // The shop is refreshed before the cash label because colors may now have become
            // unaffordable.
            Paint_Shop_Load();
            Load_Cash();
        }
    }

    /// <summary>
    /// A color is shown as locked when cash is below its price, and as purchasable otherwise. There
    /// is no owned state, so every repaint is charged again.
    /// </summary>
    void Paint_Shop_Load()
    {
        int current_cash = PlayerPrefs.GetInt("cash", 0);

        for (int i = 0; i < car_colors.Length; i++)
        {
            if (current_cash < color_prices[i])
            {
                Color_Locked[i].SetActive(true);
                Color_Purchase[i].SetActive(false);
            }
            else
            {
                Color_Locked[i].SetActive(false);
                Color_Purchase[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Refreshes the lock icons on every open so they reflect cash earned since the last visit.
    /// </summary>
    public void Open_And_Close_Panel_Paint()
    {
        if(panel_paint_open_close_state == false)
        {
            panel_bottom_opened = false;

            GameObject.Find("Panel_Paint").GetComponent<Animator>().SetTrigger("open_panel_paint");
            GameObject.Find("Panel_Bottom").GetComponent<Animator>().SetTrigger("close_panel_bottom");
            GameObject.Find("Text_Back_Quit").GetComponent<Text>().text = "BACK";

            Paint_Shop_Load();

            panel_paint_open_close_state = true;
        }
        else
        {
            Close_Panel_Paint();
        }
    }

    void Close_Panel_Paint()
    {
        GameObject.Find("Panel_Paint").GetComponent<Animator>().SetTrigger("close_panel_paint");
        panel_paint_open_close_state = false;
    }


    #endregion

    #region RIMS

    /// <summary>
    /// Reads the global rim ownership. Rim 0 is then forced to owned, whatever its pref says.
    /// </summary>
    void Load_Wheel_Purchase_State()
    {
        for (int i = 0; i < wheel_count; i++)
        {
            wheel_purchase_state[i] = PlayerPrefs.GetInt("wheel_purchase_state_" + i, 0);
        }

        wheel_purchase_state[0] = 1;
    }

    /// <summary>
    /// Loads "Wheel_Textures/wheel_t_&lt;id&gt;" from Resources for the car's stored rim and
    /// applies it to all four wheel objects named with the car id.
    /// </summary>
    void Load_Wheel()
    {
        selected_wheel = PlayerPrefs.GetInt("selected_wheel_"+selected_car, 0);

        GameObject.Find("Whl_FL_" + selected_car).GetComponent<MeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Wheel_Textures/wheel_t_" + selected_wheel);

        GameObject.Find("Whl_FR_" + selected_car).GetComponent<MeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Wheel_Textures/wheel_t_" + selected_wheel);
        GameObject.Find("Whl_RL_" + selected_car).GetComponent<MeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Wheel_Textures/wheel_t_" + selected_wheel);
        GameObject.Find("Whl_RR_" + selected_car).GetComponent<MeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Wheel_Textures/wheel_t_" + selected_wheel);
    }

    /// <summary>
    /// A single press on an affordable rim buys it and equips it. The first block charges the price
    /// and sets the state to 2, so the second block runs in the same call. Rims in state 0 only
    /// refresh the cash label.
    /// </summary>
    public void Button_Rim(int rim_id)
    {
        if (rim_process_state[rim_id] == 1)
        {
            selected_wheel = rim_id;
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - wheel_prices[selected_wheel]);
            PlayerPrefs.SetInt("wheel_purchase_state_" + selected_wheel, 1);
            PlayerPrefs.SetInt("selected_wheel_" + selected_car, selected_wheel);
            Load_Wheel_Purchase_State();
            rim_process_state[rim_id] = 2;
        }

        // Equips an owned rim for the current car only. Rim_Shop_Load runs before the coroutine so
        // its "Select.." label does not overwrite the "Saved..." effect.
        if (rim_process_state[rim_id] == 2)
        {
            selected_wheel = rim_id;
            PlayerPrefs.SetInt("selected_wheel_" + selected_car, selected_wheel);
            GameObject.Find("Whl_FL_" + selected_car).GetComponent<MeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Wheel_Textures/wheel_t_" + selected_wheel);
            GameObject.Find("Whl_FR_" + selected_car).GetComponent<MeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Wheel_Textures/wheel_t_" + selected_wheel);
            GameObject.Find("Whl_RL_" + selected_car).GetComponent<MeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Wheel_Textures/wheel_t_" + selected_wheel);
            GameObject.Find("Whl_RR_" + selected_car).GetComponent<MeshRenderer>().materials[0].mainTexture = Resources.Load<Texture>("Wheel_Textures/wheel_t_" + selected_wheel);

            Rim_Shop_Load();

            StartCoroutine(Text_Effect(GameObject.Find("Rim_Text_" + rim_id).GetComponent<Text>(), "Saved..."));
        }

        Load_Cash();
    }

    /// <summary>
    /// Rebuilds rim_process_state from current cash and ownership. An owned rim always lands in
    /// state 2, even when cash is below its price.
    /// </summary>
    void Rim_Shop_Load()
    {
        int current_cash = PlayerPrefs.GetInt("cash", 0);
        Load_Wheel_Purchase_State();

        for (int i = 0; i < wheel_count; i++)
        {
            if (current_cash < wheel_prices[i] && wheel_purchase_state[i] == 0)
            {
                Rim_Locked[i].SetActive(true);
                Rim_Select[i].SetActive(false);
                Rim_Purchase[i].SetActive(false);
                rim_process_state[i] = 0;
            }
            else if (current_cash >= wheel_prices[i] && wheel_purchase_state[i] == 0)
            {
                Rim_Locked[i].SetActive(false);
                Rim_Select[i].SetActive(false);
                Rim_Purchase[i].SetActive(true);
                rim_process_state[i] = 1;
            }
            else
            {
                Rim_Locked[i].SetActive(false);
                Rim_Select[i].SetActive(true);
                Rim_Purchase[i].SetActive(false);
                rim_process_state[i] = 2;
                GameObject.Find("Rim_Text_" + i).GetComponent<Text>().text = "Select..";
            }
        }
    }

    /// <summary>
    /// Opening only activates the panel and reloads the shop. Closing goes through
    /// Close_Panel_Rims.
    /// </summary>
    public void Open_And_Close_Panel_Rims()
    {
        if (panel_rims_open_close_state == false)
        {
            panel_rims.SetActive(true);
            panel_rims_open_close_state = true;

            Rim_Shop_Load();
        }
        else
        {
            Close_Panel_Rims();
        }
    }

    /// <summary>
    /// Load_Wheel reapplies the stored rim. The left and right car arrows are then shown again.
    /// </summary>
    void Close_Panel_Rims()
    {
            panel_rims.SetActive(false);
            panel_rims_open_close_state = false;
            Load_Wheel();
            button_car_left.SetActive(true);
            button_car_right.SetActive(true);
    }

    /// <summary>
    /// Seeds default stats for every car once, using the same "first_load_upgrade" guard as
    /// Load_First_Car_Features and Get_Current_Car_Upgrade, so whichever runs first does the
    /// seeding.
    /// </summary>
    void Get_Current_Car_Features()
    {
        if (PlayerPrefs.GetInt("first_load_upgrade", 0) == 0)
        {
            for (int i = 0; i < car_count; i++)
            {
                PlayerPrefs.SetFloat("upgrade_power_" + i, upgrade_power_default[i]);
                PlayerPrefs.SetFloat("upgrade_torque_" + i, upgrade_torque_default[i]);
                PlayerPrefs.SetFloat("upgrade_handling_" + i, upgrade_handling_default[i]);
            }
            PlayerPrefs.SetInt("first_load_upgrade", 1);
        }

        // Power and torque are scaled against 300. For example, car 0's default 170 power gives
        // 0.567.
        GameObject.Find("Cars_Slider_Power").GetComponent<Slider>().value = PlayerPrefs.GetFloat("upgrade_power_" + selected_car) / 300;
        GameObject.Find("Cars_Slider_Torque").GetComponent<Slider>().value = PlayerPrefs.GetFloat("upgrade_torque_" + selected_car) / 300;
        // Handling is divided by 100 and offset by 0.2. For example, 24 gives 0.44.
        GameObject.Find("Cars_Slider_Brake").GetComponent<Slider>().value = PlayerPrefs.GetFloat("upgrade_handling_" + selected_car) / 100 + 0.2f;

    }

    void Load_First_Car_Features()
    {
        if (PlayerPrefs.GetInt("first_load_upgrade", 0) == 0)
        {
            for (int i = 0; i < car_count; i++)
            {
                PlayerPrefs.SetFloat("upgrade_power_" + i, upgrade_power_default[i]);
                PlayerPrefs.SetFloat("upgrade_torque_" + i, upgrade_torque_default[i]);
                PlayerPrefs.SetFloat("upgrade_handling_" + i, upgrade_handling_default[i]);
            }
            PlayerPrefs.SetInt("first_load_upgrade", 1);
        }
    }

    #endregion

    #region CAR

    /// <summary>
    /// Car 0 is forced to owned. The count then includes every owned car. For example, owning cars
    /// 0 and 3 with car_count 10 shows "2/10". car_count must not exceed the 10 entries of
    /// car_prices.
    /// </summary>
    void Load_Car_Purchase_State()
    {
        for (int i = 0; i < car_count; i++)
        {
            car_purchase_state[i] = PlayerPrefs.GetInt("car_purchase_state_" + i, 0);
        }

        car_purchase_state[0] = 1;

        int check_point = 0;

        for (int i = 0; i < car_count; i++)
        {
            if(car_purchase_state[i] == 0)
            {
                continue;
            }

            check_point++;
        }

        GameObject.Find("Text_Car_Count").GetComponent<Text>().text = check_point + "/" + car_count;
    }

    /// <summary>
    /// Instantiates the stored car from "Menu_Cars/Car_&lt;n&gt;" under the turntable. It is
    /// renamed "Car_&lt;n&gt;" so the later GameObject.Find("Car_" + selected_car) calls locate it,
    /// and it is recorded in Cars and car_load_state so that it is reused.
    /// </summary>
    void Load_Selected_Car()
    {
        selected_car = PlayerPrefs.GetInt("selected_car", 0);

        GameObject obj = Instantiate(Resources.Load("Menu_Cars/Car_" + selected_car) as GameObject);
        obj.name = "Car_" + selected_car;
        obj.transform.parent = GameObject.Find("FG_Garage_Turntable").transform;
        obj.transform.localRotation = Quaternion.identity;

        Cars[selected_car] = obj;
        car_load_state[selected_car] = 1;
    }

    /// <summary>
    /// Re-reads the persisted selection, so any unowned car shown while browsing is replaced by the
    /// last saved car. It then hides every cached car and shows or creates the chosen one.
    /// </summary>
    void Load_Current_Car()
    {
        selected_car = PlayerPrefs.GetInt("selected_car", 0);

        for (int i = 0; i < car_count; i++)
        {
            if(car_load_state[i] == 1)
            {
                Cars[i].SetActive(false);
            }
        }


        if (car_load_state[selected_car] == 0)
        {
            GameObject obj = Instantiate(Resources.Load("Menu_Cars/Car_" + selected_car) as GameObject);
            obj.name = "Car_" + selected_car;
            obj.transform.parent = GameObject.Find("FG_Garage_Turntable").transform;
            obj.transform.localRotation = Quaternion.identity;
            Debug.Log(selected_car);

            Cars[selected_car] = obj;
            car_load_state[selected_car] = 1;
        }
        else
        {
            Cars[selected_car].SetActive(true);
        } 
    }

    /// <summary>
    /// Same show/hide logic as Load_Current_Car, but it uses the in-memory selected_car so browsing
    /// can show unowned cars.
    /// </summary>
    void Load_Car()
    {
        for (int i = 0; i < car_count; i++)
        {
            if (car_load_state[i] == 1)
            {
                Cars[i].SetActive(false);
            }
        }


        if (car_load_state[selected_car] == 0)
        {
            GameObject obj = Instantiate(Resources.Load("Menu_Cars/Car_" + selected_car) as GameObject);
            obj.name = "Car_" + selected_car;
            obj.transform.parent = GameObject.Find("FG_Garage_Turntable").transform;
            obj.transform.localRotation = Quaternion.identity;
            Debug.Log(selected_car);

            Cars[selected_car] = obj;
            car_load_state[selected_car] = 1;
        }
        else
        {
            Cars[selected_car].SetActive(true);
        }
        
    }

    /// <summary>
    /// Text_Car_ labels are numbered from 1, so car i writes to Text_Car_&lt;i+1&gt;. Owned cars
    /// get an empty label and unowned ones get their price.
    /// </summary>
    void Load_Car_Price()
    {
        for(int i = 0; i < car_count; i++)
        {
            if(car_purchase_state[i] == 0)
            {
                GameObject.Find("Text_Car_" + (i+1)).GetComponent<Text>().text = car_prices[i].ToString("000,000");

            }
            else
            {
                GameObject.Find("Text_Car_" + (i+1)).GetComponent<Text>().text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Shows one of three states for the chosen car: locked (unowned and unaffordable), purchase
    /// button (unowned and affordable), or saved (owned). Only an owned car is written to the
    /// "selected_car" pref.
    /// </summary>
    public void Button_Select_Car(int car_id)
    {
        selected_car = car_id;

        Load_Car();

        int current_cash = PlayerPrefs.GetInt("cash", 0);

        if (current_cash < car_prices[selected_car] && car_purchase_state[selected_car] == 0 )
        {
            button_purchase_car.SetActive(false);
            image_locked_cars.SetActive(true);
            image_saved_cars.SetActive(false);
        }
        else if (current_cash >= car_prices[selected_car] && car_purchase_state[selected_car] == 0)
        {
            button_purchase_car.SetActive(true);
            image_locked_cars.SetActive(false);
            image_saved_cars.SetActive(false);
        }
        else
        {
            button_purchase_car.SetActive(false);

            if(car_purchase_state[selected_car] == 1)
            {
                PlayerPrefs.SetInt("selected_car", selected_car);
            }
            
            image_locked_cars.SetActive(false);
            image_saved_cars.SetActive(true);
        }

        Get_Current_Car_Features();
    }

    /// <summary>
    /// Opens the car panel if needed, then steps forward with wraparound. For example, with
    /// car_count 10, car 9 becomes 10 and wraps to 0. The state logic then matches
    /// Button_Select_Car.
    /// </summary>
    public void Button_Car_Right()
    {
        if(panel_cars.activeInHierarchy == false)
        {
            Close_All_UI_Panels();

            panel_cars.SetActive(true);
            panel_car_open_close_state = true;
        }

        selected_car++;

        if (selected_car == car_count)
        {
            selected_car = 0;
        }

        Load_Car();

        int current_cash = PlayerPrefs.GetInt("cash", 0);

        if (current_cash < car_prices[selected_car] && car_purchase_state[selected_car] == 0)
        {
            button_purchase_car.SetActive(false);
            image_locked_cars.SetActive(true);
            image_saved_cars.SetActive(false);
        }
        else if (current_cash >= car_prices[selected_car] && car_purchase_state[selected_car] == 0)
        {
            button_purchase_car.SetActive(true);
            image_locked_cars.SetActive(false);
            image_saved_cars.SetActive(false);
        }
        else
        {
            button_purchase_car.SetActive(false);

            if (car_purchase_state[selected_car] == 1)
            {
                PlayerPrefs.SetInt("selected_car", selected_car);
            }
            
            image_locked_cars.SetActive(false);
            image_saved_cars.SetActive(true);
        }

        Get_Current_Car_Features();
    }

    /// <summary>
    /// Steps backward with wraparound. For example, car 0 becomes -1 and wraps to car_count - 1,
    /// which is 9.
    /// </summary>
    public void Button_Car_Left()
    {

        if (panel_cars.activeInHierarchy == false)
        {
            Close_All_UI_Panels();

            panel_cars.SetActive(true);
            panel_car_open_close_state = true;
        }
        selected_car--;

        if (selected_car == -1)
        {
            selected_car = car_count - 1;
        }

        Load_Car();

        int current_cash = PlayerPrefs.GetInt("cash", 0);

        if (current_cash < car_prices[selected_car] && car_purchase_state[selected_car] == 0)
        {
            button_purchase_car.SetActive(false);
            image_locked_cars.SetActive(true);
            image_saved_cars.SetActive(false);
        }
        else if (current_cash >= car_prices[selected_car] && car_purchase_state[selected_car] == 0)
        {
            button_purchase_car.SetActive(true);
            image_locked_cars.SetActive(false);
            image_saved_cars.SetActive(false);
        }
        else
        {
            button_purchase_car.SetActive(false);

            if (car_purchase_state[selected_car] == 1)
            {
                PlayerPrefs.SetInt("selected_car", selected_car);
            }
            
            image_locked_cars.SetActive(false);
            image_saved_cars.SetActive(true);
        }

        Get_Current_Car_Features();
    }

    /// <summary>
    /// Deducts the shown car's price, marks it owned and makes it the saved selection. It is
    /// reached through button_purchase_car, which the browse methods only show when cash covers the
    /// price.
    /// </summary>
    public void Button_Purchase_Car()
    {
        PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - car_prices[selected_car]);
        PlayerPrefs.SetInt("car_purchase_state_" + selected_car, 1);
        PlayerPrefs.SetInt("selected_car", selected_car);
        button_purchase_car.SetActive(false);
        image_locked_cars.SetActive(false);
        image_saved_cars.SetActive(true);

        // Refreshes the owned count, the balance and the price labels; the new car's label is now
        // cleared.
        Load_Car_Purchase_State();
        Load_Cash();
        Load_Car_Price();
    }

    public void Open_And_Close_Panel_Car()
    {
        if(panel_car_open_close_state == false)
        {
            panel_bottom_opened = false;

            GameObject.Find("Panel_Cars").GetComponent<Animator>().SetTrigger("open_panel_car");
            GameObject.Find("Panel_Bottom").GetComponent<Animator>().SetTrigger("close_panel_bottom");
            GameObject.Find("Text_Back_Quit").GetComponent<Text>().text = "BACK";

            panel_cars.SetActive(true);
            panel_car_open_close_state = true;
            Get_Current_Car_Features();
        }
        else
        {
            Close_Panel_Car();
        }
    }

    /// <summary>
    /// Hides the purchase and locked widgets. Load_Current_Car then puts the last saved owned car
    /// back on the turntable.
    /// </summary>
    void Close_Panel_Car()
    {
        GameObject.Find("Panel_Cars").GetComponent<Animator>().SetTrigger("close_panel_car");
        panel_car_open_close_state = false;

        button_purchase_car.SetActive(false);
        image_locked_cars.SetActive(false);

        // Leaving the panel reverts any browsed car that was not bought.
        Load_Current_Car();
    }
    #endregion


    #region UPGRADE

    /// <summary>
    /// At level 10 nothing happens. Otherwise the next level's price is charged, and power and
    /// torque grow by 3 % while handling gains 3. For example, 170 power becomes 175.1 and 24
    /// handling becomes 27. Without enough cash, only the locked image is shown.
    /// </summary>
    public void Button_Purchase_Upgrade()
    {
        if (upgrade_state != 10)
        {
            if (PlayerPrefs.GetInt("cash", 0) >= upgrade_prices[upgrade_state + 1])
            {
                
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - upgrade_prices[upgrade_state + 1]);
                PlayerPrefs.SetInt("upgrade_state_" + selected_car, upgrade_state + 1);

                PlayerPrefs.SetFloat("upgrade_power_" + selected_car, current_upgrade_power * 1.03f); 
                PlayerPrefs.SetFloat("upgrade_torque_" + selected_car, current_upgrade_torque * 1.03f ); 
                PlayerPrefs.SetFloat("upgrade_handling_" + selected_car, current_upgrade_handling + 3);

                Get_Current_Car_Upgrade();
                Load_Cash();
            }
            else
            {
                image_locked_upgrades.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Reads the car's upgrade level and stats, seeding defaults first if no earlier loader has
    /// done so. It then fills the "Last" sliders with current stats and the "End" sliders with the
    /// stats after one more upgrade.
    /// </summary>
    void Get_Current_Car_Upgrade()
    {
        upgrade_state = PlayerPrefs.GetInt("upgrade_state_" + selected_car, 0);

        if (PlayerPrefs.GetInt("first_load_upgrade" , 0) == 0)
        {
            for (int i = 0; i < car_count; i++)
            {
                PlayerPrefs.SetFloat("upgrade_power_" + i, upgrade_power_default[i]);
                PlayerPrefs.SetFloat("upgrade_torque_" + i, upgrade_torque_default[i]);
                PlayerPrefs.SetFloat("upgrade_handling_" + i, upgrade_handling_default[i]);
            }

            current_upgrade_power = upgrade_power_default[selected_car];
            current_upgrade_torque = upgrade_torque_default[selected_car];
            current_upgrade_handling = upgrade_handling_default[selected_car];

            PlayerPrefs.SetInt("first_load_upgrade", 1);
        }


        current_upgrade_power = PlayerPrefs.GetFloat("upgrade_power_" + selected_car);
        current_upgrade_torque = PlayerPrefs.GetFloat("upgrade_torque_" + selected_car);
        current_upgrade_handling = PlayerPrefs.GetFloat("upgrade_handling_" + selected_car);

        GameObject.Find("Upgrades_Slider_Power_Last").GetComponent<Slider>().value = current_upgrade_power / 300f;
        GameObject.Find("Upgrades_Slider_Torque_Last").GetComponent<Slider>().value = current_upgrade_torque / 300f;
        GameObject.Find("Upgrades_Slider_Brake_Last").GetComponent<Slider>().value = current_upgrade_handling / 100 + 0.2f;

        // Uses the same formula as Button_Purchase_Upgrade, so the preview matches what a purchase
        // stores.
        GameObject.Find("Upgrades_Slider_Power_End").GetComponent<Slider>().value = (current_upgrade_power * 1.03f) / 300f;
        GameObject.Find("Upgrades_Slider_Torque_End").GetComponent<Slider>().value = (current_upgrade_torque * 1.03f) / 300f;
        GameObject.Find("Upgrades_Slider_Brake_End").GetComponent<Slider>().value = (current_upgrade_handling + 3) / 100 + 0.2f;

       

        // Below level 10 all three price labels show the next level's cost. For example, level 0
        // shows "^ 1,000". At level 10 they read "Max".
        if (upgrade_state != 10)
        {
            GameObject.Find("Text_Upgrade_Price_1").GetComponent<Text>().text = "^ " + upgrade_prices[upgrade_state + 1].ToString("0,000");
            GameObject.Find("Text_Upgrade_Price_2").GetComponent<Text>().text = "^ " + upgrade_prices[upgrade_state + 1].ToString("0,000");
            GameObject.Find("Text_Upgrade_Price_3").GetComponent<Text>().text = "^ " + upgrade_prices[upgrade_state + 1].ToString("0,000");
        }
        else
        {
            GameObject.Find("Text_Upgrade_Price_1").GetComponent<Text>().text = "Max";
            GameObject.Find("Text_Upgrade_Price_2").GetComponent<Text>().text = "Max";
            GameObject.Find("Text_Upgrade_Price_3").GetComponent<Text>().text = "Max";
        }
    }

    /// <summary>
    /// Get_Current_Car_Upgrade runs first because the purchase check below reads upgrade_state.
    /// </summary>
    public void Open_And_Close_Panel_Upgrade()
    {
        if(panel_upgrade_open_close_state == false)
        {
            Get_Current_Car_Upgrade();
            panel_bottom_opened = false;
            GameObject.Find("Panel_Upgrades").GetComponent<Animator>().SetTrigger("open_panel_upgrade");
            GameObject.Find("Panel_Bottom").GetComponent<Animator>().SetTrigger("close_panel_bottom");
            GameObject.Find("Text_Back_Quit").GetComponent<Text>().text = "BACK";

            // At level 10 this reads upgrade_prices[11], which exists. Whether the purchase button
            // or the locked image shows depends on cash against that price.
            if (PlayerPrefs.GetInt("cash", 0) >= upgrade_prices[upgrade_state + 1])
            {
                button_purchase_upgrades.SetActive(true);
                image_locked_upgrades.SetActive(false);
            }
            else
            {
                button_purchase_upgrades.SetActive(false);
                image_locked_upgrades.SetActive(true);
            }

            panel_upgrade_open_close_state = true;
        }
        else
        {
            Close_Panel_Upgrade();
        }
    }

    void Close_Panel_Upgrade()
    {
        GameObject.Find("Panel_Upgrades").GetComponent<Animator>().SetTrigger("close_panel_upgrade");
        panel_upgrade_open_close_state = false;
    }
    #endregion

    #region FREE GAMES

    /// <summary>
    /// Opens whatever URL string the UI button passes in.
    /// </summary>
    public void Go_Free_Game(string package_name)
    {
        Application.OpenURL(package_name);
    }

    public void Open_And_Close_Panel_Free_Games()
    {
        if(panel_free_games_open_close_state == false)
        {
            panel_bottom_opened = false;

            GameObject.Find("Panel_Free_Games").GetComponent<Animator>().SetTrigger("open_panel_free_games");
            GameObject.Find("Panel_Bottom").GetComponent<Animator>().SetTrigger("close_panel_bottom");
            GameObject.Find("Text_Back_Quit").GetComponent<Text>().text = "BACK";

            panel_free_games_open_close_state = true;
        }
        else
        {
            Close_Panel_Free_Games();
        }
    }

    void Close_Panel_Free_Games()
    {
        GameObject.Find("Panel_Free_Games").GetComponent<Animator>().SetTrigger("close_panel_free_games");

        panel_free_games_open_close_state = false;
    }


    #endregion

    #region BONUS

    /// <summary>
    /// Only opens the panel. How the current view is cleared depends on the source: from the bottom
    /// bar it slides away, from the level list the list is hidden directly, and otherwise all other
    /// panels are closed first.
    /// </summary>
    public void Open_And_Close_Panel_Bonus()
    {
        if(panel_bonus_open_close_state == false)

        {

            // From the bottom bar, only this path changes the back label and clears
            // panel_bottom_opened.
            if (panel_bottom_opened == true)
            {
                panel_bottom_opened = false;

                GameObject.Find("Panel_Bonus").GetComponent<Animator>().SetTrigger("open_panel_bonus");
                GameObject.Find("Panel_Bottom").GetComponent<Animator>().SetTrigger("close_panel_bottom");
                GameObject.Find("Text_Back_Quit").GetComponent<Text>().text = "BACK";
            }
            else if(panel_levels_opened == true)
            {
                panel_levels_opened = false;
                ui_levels.SetActive(false);
                GameObject.Find("Panel_Bonus").GetComponent<Animator>().SetTrigger("open_panel_bonus");
                GameObject.Find("Text_Back_Quit").GetComponent<Text>().text = "BACK";
            }

            else
            {
                Debug.Log("zzz");
                // In this branch panel_bottom_opened is already false, so closing the other panels
                // here keeps the back button in its BACK role.
                Close_All_UI_Panels();
                GameObject.Find("Panel_Bonus").GetComponent<Animator>().SetTrigger("open_panel_bonus");
            }

            panel_bonus_open_close_state = true;
        }
    }

    void Close_Panel_Bonus()
    {
        GameObject.Find("Panel_Bonus").GetComponent<Animator>().SetTrigger("close_panel_bonus");

        panel_bonus_open_close_state = false;
    }

    /// <summary>
    /// Shows the "rewardedVideo" placement only when it is ready, so a press while no ad is loaded
    /// does nothing.
    /// </summary>
    public void Show_Video_Ad()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();

            options.resultCallback = (ShowResult result) =>
            {
                // Only a finished view pays 1000 cash; skipped or failed results give nothing.
                // Load_Cash refreshes the label from inside the callback.
                if (result == ShowResult.Finished)
                {
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 1000);
                    Load_Cash();
                }
            };

            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// The reward is paid only while the "5_star" flag is 0. The flag is then set, so later presses
    /// only open the store link. Button_Like_Fb and Button_Go_Market follow the same pattern with
    /// their own flags.
    /// </summary>
    public void Button_Give_5_Star()
    {
        if (PlayerPrefs.GetInt("5_star",0) == 0)
        {
            PlayerPrefs.SetInt("cash",  PlayerPrefs.GetInt("cash",0) + 1000);
        }

        PlayerPrefs.SetInt("5_star", 1);
        Load_Cash();

        Application.OpenURL(app_url);
    }

    public void Button_Rate()
    {
        Application.OpenURL(app_url);
    }

    public void Button_Ad()
    {
        Application.OpenURL(app_url);
    }

    public void Button_Like_Fb()
    {
        if (PlayerPrefs.GetInt("like_fb", 0) == 0)
        {
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash", 0) + 1000);
        }

        PlayerPrefs.SetInt("like_fb", 1);
        Load_Cash();

        Application.OpenURL(fb_url);
    }

    public void Button_Go_Facebook()
    {
        Application.OpenURL(fb_url);
    }

    public void Button_Go_Market()
    {
        if (PlayerPrefs.GetInt("visit_fg", 0) == 0)
        {
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash", 0) + 1000);
        }

        PlayerPrefs.SetInt("visit_fg", 1);
        Load_Cash();

        Application.OpenURL(dev_url);
    }

    public void Button_Go_Current_App()
    {
        Application.OpenURL(app_url);
    }

    #endregion

    #region BACK_QUIT
    /// <summary>
    /// If a panel is open, it restores the bottom bar, closes every panel and relabels the button
    /// QUIT. Otherwise it quits the application.
    /// </summary>
    public void Button_Back_Quit()
    {
        if(panel_bottom_opened == false)
        {
            GameObject.Find("Panel_Bottom").GetComponent<Animator>().SetTrigger("open_panel_bottom");
            Close_All_UI_Panels();
            GameObject.Find("Text_Back_Quit").GetComponent<Text>().text = "QUIT";
            panel_bottom_opened = true;
        }
        else
        {
            Application.Quit();
        }
    }
    #endregion
}
