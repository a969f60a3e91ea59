/*
 * Runs one parking level from spawn to result screen. Awake loads the level prefab and the saved
 * car, moves the car onto the scene's Player_Position object and rolls which ad provider to use
 * for this run. Start then resets the static gear and game_state and fills in the level number,
 * control layout, car paint and time limit. Each frame Update advances the timer while game_state
 * is 0; once game_state becomes nonzero (AutoGear sets it to 1), Update builds the end screen a
 * single time and writes unlocks, cups and cash to PlayerPrefs. OnGUI refreshes the angle and time
 * readouts, which set the cup count through cup_time and cup_success, and the button methods
 * pause, resume, skip, restart or advance by loading scene 1 or 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Advertisements;

// ========================================================================================
// FG_UIFunctions_Game
// ========================================================================================

public class FG_UIFunctions_Game : MonoBehaviour
{
    /// <summary>
    /// Car index read from PlayerPrefs in Load_Car; it builds the names "Game_Car_N" and "body_N"
    /// and the per-car color key.
    /// </summary>
    int selected_car;
    public Color[] car_colors;
    /// <summary>
    /// Per car, which slot of the body MeshRenderer's materials array receives the paint color,
    /// indexed by selected_car; for example car 1 paints material 3 and car 0 paints material 0.
    /// </summary>
    int[] color_material_position = {0, 3, 5, 0, 0, 0, 3, 0, 0, 0};
    
    bool load_ad = false;
    /// <summary>
    /// Chosen once in Awake, then read by Start to prepare the StartApp ad and by Update to show an
    /// ad when the end screen opens.
    /// </summary>
    int ad_company = 0; // ('unity' = 1, 'startapp' = 2, 'nothing' = 0)

    // ----------------------------------------------------------------------------------------
    // Ui-Elements
    // ----------------------------------------------------------------------------------------
    public GameObject ui_pause;
    public GameObject ui_game;
    public GameObject button_pause;
    public GameObject button_back;

    /// <summary>
    /// End panel; Update turns on end_completed or end_crashed inside it depending on game_state.
    /// </summary>
    public GameObject ui_end;
    public GameObject end_completed;
    public GameObject end_crashed;

    /// <summary>
    /// Applied to the time and parking readouts on the end screen: green when that target was met,
    /// red when it was missed.
    /// </summary>
    public Color green_end;
    public Color red_end;

    /// <summary>
    /// Divisor for the progress slider and percentage on the end screen, so it must not be zero.
    /// </summary>
    public int count_levels;

    public GameObject ui_loading;

    // ----------------------------------------------------------------------------------------
    // Game State ('completed' = 1, 'crashed' = 2, 'none' = 0)
    // ----------------------------------------------------------------------------------------
    public static int game_state = 0;
    /// <summary>
    /// Set after the end screen is built so the PlayerPrefs writes, sounds and ads in Update happen
    /// once per level instead of on every frame while game_state stays nonzero.
    /// </summary>
    bool end_game_process = false;

    // ----------------------------------------------------------------------------------------
    // Mechanics
    // ----------------------------------------------------------------------------------------
    float current_time = 0.0f;
    /// <summary>
    /// Whole seconds last written to the timer text; View_Current_Time skips work until
    /// (int)current_time differs from it.
    /// </summary>
    int last_viewed_time = 0;
    /// <summary>
    /// Starts at -1 so the first angle reading always differs from it and gets displayed.
    /// </summary>
    int last_viewed_angle = -1;
    /// <summary>
    /// Turns true once current_time passes the level's time limit and stays true for the rest of
    /// the run, which removes the time cup and colors the end-screen time red.
    /// </summary>
    bool time_out = false;

    // ----------------------------------------------------------------------------------------
    // Cups
    // ----------------------------------------------------------------------------------------
    int current_cup_count = 1;
    /// <summary>
    /// 1 while the parking rate is at least 90, else 0.
    /// </summary>
    int cup_success = 0;
    /// <summary>
    /// Starts at 1 and drops to 0 on timeout; current_cup_count is 1 + cup_time + cup_success, so
    /// it ranges from 1 to 3.
    /// </summary>
    int cup_time = 1;
    public Color cup_color;

    // ----------------------------------------------------------------------------------------
    // Variables specific to player
    // ----------------------------------------------------------------------------------------
    public static int gear;
    /// <summary>
    /// Shown while FG_Car_Controller.finish_state is true and hidden otherwise, checked every frame
    /// in Update.
    /// </summary>
    public GameObject ui_arrow_gear;

    // ----------------------------------------------------------------------------------------
    // Test Mode (without level-select screen)
    // ----------------------------------------------------------------------------------------
    public bool test_mode = false;
    /// <summary>
    /// Level index used instead of the menu's choice when test_mode is on.
    /// </summary>
    public int test_id = 0;

    // ========================================================================================
    // Awake
    // ========================================================================================
    private void Awake()
    {
        // Test mode overwrites the shared level index so the game scene can be started directly
        // without the level-select screen.
        if (test_mode == true)
        {
            FG_UIFunctions.current_level = test_id;
        }
        
        // Levels are loaded by zero-based index; current_level 4 loads "Parking_Levels/Level_4",
        // which Load_Level_Number shows as "Level 5".
        Instantiate(Resources.Load("Parking_Levels/Level_"+FG_UIFunctions.current_level));

        // Must run before the Find calls below, because they look the car up by the name Load_Car
        // gives it.
        Load_Car();

        // Copies the position and rotation of the object named Player_Position onto the spawned
        // car.
        GameObject.Find("Game_Car_" + selected_car).transform.position = GameObject.Find("Player_Position").transform.position;
        GameObject.Find("Game_Car_" + selected_car).transform.rotation = GameObject.Find("Player_Position").transform.rotation;

        // The integer overload of Random.Range excludes the maximum, giving 0 to 99: values 73 to
        // 99 pick provider 1, 65 to 72 pick provider 2, and 0 to 64 pick none.
        int random_number = UnityEngine.Random.Range(0, 100);

        if (random_number > 72)
        {
            ad_company = 1;
        }
        else if (random_number > 64 && random_number <= 72)
        {
            ad_company = 2;
        }
        else
        {
            ad_company = 0;
        }



        // Unity Ads is initialized when the platform supports it; otherwise only a log line is
        // written.
        if (Advertisement.isSupported)
        {
            // Initialize the advertising system.
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }
        else
        {
         
            Debug.Log("Platform not supported");
        }
    }

    // ========================================================================================
    // Start
    // ========================================================================================
    void Start ()
    {
        // Both fields are static and so survive scene loads; without this reset a finished or
        // crashed state from the previous run would open the end screen on the first frame.
        gear = 1;
        game_state = 0;
        // Pausing lowers the volume and leaving through the pause menu does not restore it, so
        // each level start sets it back to full.
        AudioListener.volume = 1.0f;

        // The StartApp ad is loaded at level start so that showAd in Update has an ad ready when
        // the level ends.
        if (ad_company == 2)
        {
            StartApp.StartAppWrapper.init();
            StartApp.StartAppWrapper.loadAd();
        }

        // Load_Color depends on selected_car, which Awake sets, so these calls rely on running
        // after Awake.
        Load_Level_Number();
        Load_Control_Game();
        Load_Color();
        Load_Level_Time();
        
	}

	// ========================================================================================
    // Update
    // ========================================================================================
    void Update ()
    {
        if (game_state == 0)
        {
            // The timer only runs before the level ends, so the end screen shows the time at
            // finish; while paused the tiny time scale keeps deltaTime close to zero.
            current_time += Time.deltaTime;
        }



        // Entered on the first frame after game_state changes; end_game_process blocks it on every
        // later frame.
        if (game_state != 0 && end_game_process == false)
        {
            ui_end.SetActive(true);
            ui_game.SetActive(false);
            button_pause.SetActive(false);
            button_back.SetActive(true);
           
            // Level Completed
            if (game_state == 1)
            {
                end_completed.SetActive(true);
                // Converts the remaining angle error into a percentage rounded up by adding 0.99
                // before truncating; an angle of 7.3 gives 92.7 + 0.99 = 93.69, which becomes 93.
                int parking_rate = (int)((100.0f - FG_Car_Controller.successful_angle) + 0.99f);

                // A value of 1 marks an unlocked, uncompleted level and 2 a completed one, as the
                // writes below set them.
                int current_level_state = PlayerPrefs.GetInt("Level_" + FG_UIFunctions.current_level, 0);
                

                int current_level_cup = PlayerPrefs.GetInt("Cup_" + FG_UIFunctions.current_level, 0);
                // Remains 0 when the cup count did not beat the stored best, and the end-screen
                // totals then show 0.
                int total_level_cash = 0;
                
                // Cup rewards are paid only for beating the stored best. With level cash 1000, 3
                // cups now and 0 stored, cup_counter rises by 3, cash by 200 × (3 − 1 − 0) = 400,
                // and the total shown is 1400.
                if (current_level_cup < current_cup_count)
                {
                    PlayerPrefs.SetInt("Cup_" + FG_UIFunctions.current_level, current_cup_count);
                    PlayerPrefs.SetInt("cup_counter",PlayerPrefs.GetInt("cup_counter",0) + current_cup_count - current_level_cup);
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash", 0) + ((FG_UIFunctions.level_cash[FG_UIFunctions.current_level] / 5) * (current_cup_count - 1 - current_level_cup)));

                    total_level_cash = FG_UIFunctions.level_cash[FG_UIFunctions.current_level] + ((FG_UIFunctions.level_cash[FG_UIFunctions.current_level] / 5) * (current_cup_count - 1 - current_level_cup));
                }
                
                // Completed Level For The First Time
                if (current_level_state == 1)
                {
                    // A first completion marks the level as done, unlocks the next index and pays
                    // the full level cash.
                    PlayerPrefs.SetInt("Level_" + FG_UIFunctions.current_level, 2);
                    PlayerPrefs.SetInt("Level_" + (FG_UIFunctions.current_level + 1), 1);
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash", 0) + FG_UIFunctions.level_cash[FG_UIFunctions.current_level]);

                    // The "0,000" format pads to at least four digits with a group separator, so
                    // 500 shows as "0,500" and 12000 as "12,000".
                    GameObject.Find("Text_Level_Cash_End").GetComponent<Text>().text = FG_UIFunctions.level_cash[FG_UIFunctions.current_level].ToString("0,000");
                    GameObject.Find("Text_Total_Level_Cash_End").GetComponent<Text>().text = total_level_cash.ToString("0,000");
                    GameObject.Find("Text_Total_Cash_End").GetComponent<Text>().text = PlayerPrefs.GetInt("cash").ToString("0,000");

                    // Progress_Level counts first-time completions and feeds the progress slider
                    // below.
                    PlayerPrefs.SetInt("Progress_Level", PlayerPrefs.GetInt("Progress_Level", 0) + 1);
                }

                // Completed An Already Finished Level
                if (current_level_state == 2)
                {
                    // A replay pays a tenth of the level cash, so a 1000-cash level pays 100, as
                    // the "-%90" label states.
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash", 0) + FG_UIFunctions.level_cash[FG_UIFunctions.current_level] / 10);

                    GameObject.Find("Text_Completed_Level_Cash_Rate").GetComponent<Text>().text = "-%90";
                    GameObject.Find("Text_Level_Cash_End").GetComponent<Text>().text = (FG_UIFunctions.level_cash[FG_UIFunctions.current_level] / 10).ToString("0,000");
                    GameObject.Find("Text_Total_Level_Cash_End").GetComponent<Text>().text = total_level_cash.ToString("0,000");
                    GameObject.Find("Text_Total_Cash_End").GetComponent<Text>().text = PlayerPrefs.GetInt("cash").ToString("0,000");
                }

                // ............................................................................
                // Progress Score
                // ............................................................................

                int get_progress_level = PlayerPrefs.GetInt("Progress_Level", 0);

                // The cast makes the slider fraction a float, while the percentage uses integer
                // division; 7 completions out of 150 levels show "%4".
                GameObject.Find("Slider_Progress").GetComponent<Slider>().value = (float)get_progress_level / count_levels;
                GameObject.Find("Text_Progress_Rate").GetComponent<Text>().text = "%" + ((get_progress_level * 100) / count_levels);
                
                // ............................................................................
                // Required Time
                // ............................................................................
                float current_viewed_minute = Mathf.Floor(current_time / 60);
                // Minutes and seconds for the result time; 125.2 seconds shows as "02:05".
                float current_viewed_second = (current_time % 60);

                GameObject.Find("Text_Time_Current_End").GetComponent<Text>().text = current_viewed_minute.ToString("00") + ":" + current_viewed_second.ToString("00");

                // ............................................................................
                // Success Time
                // ............................................................................
                float success_viewed_minute = Mathf.Floor(FG_UIFunctions.level_time[FG_UIFunctions.current_level] / 60);
                float success_viewed_second = (FG_UIFunctions.level_time[FG_UIFunctions.current_level] % 60);

                GameObject.Find("Text_Time_Required_End").GetComponent<Text>().text = success_viewed_minute.ToString("00") + ":" + success_viewed_second.ToString("00");

                if (time_out == false)
                {
                    // The time bonus text is filled in on the first in-time finish of a level, and
                    // the Level_Time flag stored here keeps it from appearing again on later runs.
                    if (PlayerPrefs.GetInt("Level_Time" + FG_UIFunctions.current_level, 0) == 0)
                    {
						GameObject.Find("Text_Time_Cash_End").GetComponent<Text>().text = "" + FG_UIFunctions.level_cash[FG_UIFunctions.current_level] / 5;
                        PlayerPrefs.SetInt("Level_Time" + FG_UIFunctions.current_level, 1);
                    }

                    GameObject.Find("Text_Time_Current_End").GetComponent<Text>().color = green_end;
                }

                else
                {
                    GameObject.Find("Text_Time_Current_End").GetComponent<Text>().color = red_end;
                }

                // ............................................................................
                // Parking Score
                // ............................................................................

                // Parking Rate
                GameObject.Find("Text_Parking_Current_End").GetComponent<Text>().text = "%" + parking_rate;

                // Uses the same 90 threshold and rounding as View_Successful_Angle, so a green
                // parking rate matches the parking cup.
                if (parking_rate >= 90)
                {
                    // Level_Parking is a per-level flag stored after the first finish with a rate
                    // of 90 or more.
                    if (PlayerPrefs.GetInt("Level_Parking" + FG_UIFunctions.current_level, 0) == 0)
                    {
						GameObject.Find("Text_Parking_Cash_End").GetComponent<Text>().text = "" + FG_UIFunctions.level_cash[FG_UIFunctions.current_level] / 5;
                        PlayerPrefs.SetInt("Level_Parking" + FG_UIFunctions.current_level, 1);
                    }

					GameObject.Find("Text_Parking_Cash_End").GetComponent<Text>().text = "" + FG_UIFunctions.level_cash[FG_UIFunctions.current_level] / 5;
                    GameObject.Find("Text_Parking_Current_End").GetComponent<Text>().color = green_end;
                }

                else
                {
                    GameObject.Find("Text_Parking_Current_End").GetComponent<Text>().color = red_end;
                }

                // ............................................................................
                // Cup Count
                // ............................................................................
                
                if (current_cup_count == 3)
                {
                    // Only cups 2 and 3 change color on the end screen; cup 1 keeps its scene
                    // color because at least one cup is earned.
                    GameObject.Find("Image_Cup_End_2").GetComponent<Image>().color = cup_color;
                    GameObject.Find("Image_Cup_End_3").GetComponent<Image>().color = cup_color;
                }

                else if (current_cup_count == 2)
                {
                    GameObject.Find("Image_Cup_End_2").GetComponent<Image>().color = cup_color;
                }

                GameObject.Find("Audio_Claps").GetComponent<AudioSource>().Play();
            }

            // Level Crashed
            else if (game_state == 2)
            {
                end_crashed.SetActive(true);

                // The skip price appears only while the next level is still locked; it equals 2500
                // + level cash + 100 × level index, so level index 4 with 1000 cash costs 3900,
                // the same formula Button_Skip_Level charges.
                if (PlayerPrefs.GetInt("Level_"+(FG_UIFunctions.current_level + 1), 0) == 0)
                {
                    GameObject.Find("Text_Skip_Level_Cash").GetComponent<Text>().text = (2500 + FG_UIFunctions.level_cash[FG_UIFunctions.current_level] + (FG_UIFunctions.current_level * 100)).ToString("0,000");
                }

                GameObject.Find("FG_Audio_Crash").GetComponent<AudioSource>().Play();
                
            }

            // Hides the steering wheel so it can't be used while the end screen is up.
            FG_Steering_Wheel.hide = true;

            
            end_game_process = true;


            // Provider 1 plays the default Unity Ads placement (null id) when one is ready; the
            // callback only logs the result.
            if (ad_company == 1 && Advertisement.IsReady())
            {
                ShowOptions options = new ShowOptions();

                options.resultCallback = (ShowResult result) =>
                {
                    Debug.Log(result.ToString());
                };

                Advertisement.Show(null, options);
            }

            if (ad_company == 2)
            {
                StartApp.StartAppWrapper.showAd();
            }
            
        }


        // Keeps the gear arrow in step with finish_state, calling SetActive only when the visible
        // state has to change.
        if (FG_Car_Controller.finish_state == true)
        {
            if (ui_arrow_gear.activeInHierarchy != true)
            {
                ui_arrow_gear.SetActive(true);
            }
        }

        else
        {
            if (ui_arrow_gear.activeInHierarchy == true)
            {
                ui_arrow_gear.SetActive(false);
            }
        }




        // The first Escape press opens the pause panel like Pause_Game but mutes audio completely;
        // a second press while the panel is open leaves for the level list in scene 1.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (ui_pause.activeInHierarchy != true)
            {
                ui_pause.SetActive(true);
                ui_game.SetActive(false);

                button_pause.SetActive(false);
                button_back.SetActive(true);

                FG_Steering_Wheel.hide = true;

                // A near-zero time scale almost freezes physics and the timer; Resume_Game sets it
                // back to 1.
                Time.timeScale = 0.0000001f;
                AudioListener.volume = 0.0f;
            }

            else
            {
                // Set before scene 1 loads, as Button_Back and Next_Level also do when returning
                // there; the time scale is restored first because it persists across scene loads.
                FG_UIFunctions.direct_load_levels = true;
                Time.timeScale = 1.0f;
                SceneManager.LoadScene(1);
            }
        }
    }


    void OnGUI()
    {
        // OnGUI can be called several times per frame; both methods rewrite their text only when
        // the integer value they show has changed.
        View_Successful_Angle();
        View_Current_Time();
    }


    // ========================================================================================
    // Basic Functions
    // ========================================================================================

    void Load_Level_Number()
    {
        // The stored index is zero-based, so it is shown plus one.
        GameObject.Find("Text_Current_Level").GetComponent<Text>().text = "Level " + (FG_UIFunctions.current_level + 1);
        GameObject.Find("Text_Cash").GetComponent<Text>().text = FG_UIFunctions.level_cash[FG_UIFunctions.current_level].ToString("0,000");
    }
    
    
	// ========================================================================================
    // Cup System 
    // ========================================================================================

    void View_Successful_Angle()
    {
        // Runs only while the car is in its finish state, and only when the integer part of the
        // angle changes.
        if ((int)FG_Car_Controller.successful_angle != last_viewed_angle && FG_Car_Controller.finish_state == true)
        {
            last_viewed_angle = (int)FG_Car_Controller.successful_angle;

            // Same rounding as the end screen's parking_rate, so both show the same percentage.
            GameObject.Find("Text_Successful_Current").GetComponent<Text>().text = "%" + (int)((100.0f - FG_Car_Controller.successful_angle) + 0.99f);

            if ((100.0f - FG_Car_Controller.successful_angle + 0.99f) >= 90.0f)
            {
                cup_success = 1;
                // For example, finishing inside the time limit with a rate of 90 or more gives 1 +
                // 1 + 1 = 3 cups, while timing out with a lower rate gives 1.
                current_cup_count = 1 + cup_time + cup_success;
            }

            else
            {
                cup_success = 0;
                current_cup_count = 1 + cup_time + cup_success;
            }

            // Redraws the in-game cups from the count just computed.
            Set_Cup_Colors();
        }
    }


    void Set_Cup_Colors()
    {
        // Cups 2 and 3 are lit with cup_color for each cup earned above the first and set to white
        // otherwise.
        if (current_cup_count == 1)
        {
            GameObject.Find("Image_Cup_2").GetComponent<Image>().color = Color.white;
            GameObject.Find("Image_Cup_3").GetComponent<Image>().color = Color.white;
        }

        if (current_cup_count == 2)
        {
            GameObject.Find("Image_Cup_2").GetComponent<Image>().color = cup_color;
            GameObject.Find("Image_Cup_3").GetComponent<Image>().color = Color.white;
        }

        if (current_cup_count == 3)
        {
            GameObject.Find("Image_Cup_2").GetComponent<Image>().color = cup_color;
            GameObject.Find("Image_Cup_3").GetComponent<Image>().color = cup_color;
        }
    }

    // ========================================================================================
    // Time Management
    // ========================================================================================
    
    void View_Current_Time()
    {
        // Gated on whole seconds, so the text and timeout check run about once per second.
        if ((int) current_time != last_viewed_time)
        {
            last_viewed_time = (int)current_time;

            float current_viewed_minute = Mathf.Floor(current_time / 60);
            float current_viewed_second = (current_time % 60);

            GameObject.Find("Text_Time_Current").GetComponent<Text>().text = current_viewed_minute.ToString("00") + ":" + current_viewed_second.ToString("00");
            
            if (time_out == false)
            {
                // Once the limit is passed, cup_time drops to 0, and View_Successful_Angle
                // includes it the next time it recomputes current_cup_count.
                if (current_time > FG_UIFunctions.level_time[FG_UIFunctions.current_level])
                {
                    // Cups
                    cup_time = 0;
                    time_out = true;
                    Set_Cup_Colors();
                }
            }
        }
    }

    /// <summary>
    /// Shows the level's time limit in the same mm:ss format as the running timer.
    /// </summary>
    void Load_Level_Time()
    {
        // Required Time
        float viewed_minute = Mathf.Floor(FG_UIFunctions.level_time[FG_UIFunctions.current_level] / 60);
        float viewed_second = (FG_UIFunctions.level_time[FG_UIFunctions.current_level] % 60);

        GameObject.Find("Text_Time").GetComponent<Text>().text = viewed_minute.ToString("00") + ":" + viewed_second.ToString("00");
    }


    // ============================================================================
    // Load Car And Customization
    // ============================================================================

    void Load_Car()
    {
        // Defaults to car 0 when no car has been saved.
        selected_car = PlayerPrefs.GetInt("selected_car", 0);
        
        Debug.Log("" + selected_car);

        // The car prefab is loaded by index, and its instance is renamed to remove the "(Clone)"
        // suffix Unity adds, so Awake's GameObject.Find("Game_Car_N") finds it.
        GameObject game_car = Instantiate(Resources.Load("Game_Cars/Game_Car_" + selected_car)) as GameObject;
        game_car.name = "Game_Car_" + selected_car;
    }

    void Hide_All_Control()
    {
        if (FG_UIFunctions.control_mode != 0)
        {
            FG_Steering_Wheel.hide = true;
        }
    }

    void Load_Control_Game()
    {
        // Mode 0 keeps the layout as built in the scene; any other mode moves the accelerate and
        // brake buttons to the bottom-left anchor and the gear slider and arrow to the left-middle
        // anchor.
        if (FG_UIFunctions.control_mode == 0)
        {

        }

        else
        {
            GameObject.Find("Button_Accelerate").GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            GameObject.Find("Button_Accelerate").GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
            GameObject.Find("Button_Accelerate").GetComponent<RectTransform>().anchoredPosition = new Vector2(155.0f, 0.0f);

            GameObject.Find("Button_Brake").GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            GameObject.Find("Button_Brake").GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
            GameObject.Find("Button_Brake").GetComponent<RectTransform>().anchoredPosition = new Vector2(49.5f, 0.0f);

            GameObject.Find("Slider_Gear").GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
            GameObject.Find("Slider_Gear").GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
            GameObject.Find("Slider_Gear").GetComponent<RectTransform>().anchoredPosition = new Vector2(49.5f, 20.0f);

            ui_arrow_gear.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
            ui_arrow_gear.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
            ui_arrow_gear.GetComponent<RectTransform>().anchoredPosition = new Vector2(130.0f, 89.0f);
            // Turns the gear arrow 180 degrees around z so it points the other way in the moved
            // layout.
            ui_arrow_gear.GetComponent<RectTransform>().eulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
        }
    }
    

    void Load_Color()
    {
        // Each car stores its own color choice, an index into car_colors that defaults to 0.
        int selected_color = PlayerPrefs.GetInt("selected_color_" + selected_car, 0);

        // Renderer.materials returns this renderer's own material instances, so the color change
        // affects only this car.
        GameObject.Find("body_" + selected_car).GetComponent<MeshRenderer>().materials[color_material_position[selected_car]].SetColor("_Color", car_colors[selected_color]);

        // Cars 5 and 2 have a separate part that gets the same paint.
        if (selected_car == 5)
        {
            GameObject.Find("parts").GetComponent<MeshRenderer>().materials[0].SetColor("_Color", car_colors[selected_color]);
        }

        if (selected_car == 2)
        {
            GameObject.Find("spoiler").GetComponent<MeshRenderer>().materials[0].SetColor("_Color", car_colors[selected_color]);
        }
    }


    // ============================================================================
    // Camera Changing & Automatic Gear Changing
    // ============================================================================
    public static int camera_state = 0;
    
    public void Button_Change_Camera()
    {
        // Cycles between 0 and 1; MouseOrbitImproved fixes the pitch at its yMaxLimit when this is
        // 1 in game.
        camera_state++;

        if (camera_state >= 2)
        {
            camera_state = 0;
        }
    }

    public void AutoGear()
    {
        // Lowest slider band while the car is in its finish state: gear goes to 0 and game_state
        // to 1, which makes Update build the completed end screen.
        if (GameObject.Find("Slider_Gear").GetComponent<Slider>().value <= 0.25f && FG_Car_Controller.finish_state == true)
        {
            GameObject.Find("Slider_Gear").GetComponent<Slider>().value = 0.125f;
            gear = 0;

            // The gear sound starts only if it isn't already playing, so quick slider moves don't
            // restart it.
            if (!GameObject.Find("FG_Audio_Gear").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("FG_Audio_Gear").GetComponent<AudioSource>().Play();
            }

            game_state = 1;
        }


        // Without the finish state the lowest band snaps to the reverse position at 0.375 with
        // gear -1.
        if (GameObject.Find("Slider_Gear").GetComponent<Slider>().value <= 0.25f && FG_Car_Controller.finish_state == false)
        {
            GameObject.Find("Slider_Gear").GetComponent<Slider>().value = 0.375f;
            gear = -1;

            if (!GameObject.Find("FG_Audio_Gear").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("FG_Audio_Gear").GetComponent<AudioSource>().Play();
            }
        }

        else if (GameObject.Find("Slider_Gear").GetComponent<Slider>().value > 0.25f && GameObject.Find("Slider_Gear").GetComponent<Slider>().value <= 0.50f)
        {
            GameObject.Find("Slider_Gear").GetComponent<Slider>().value = 0.375f;
            gear = -1;

            if (!GameObject.Find("FG_Audio_Gear").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("FG_Audio_Gear").GetComponent<AudioSource>().Play();
            }
        }

        else if (GameObject.Find("Slider_Gear").GetComponent<Slider>().value > 0.50f && GameObject.Find("Slider_Gear").GetComponent<Slider>().value <= 0.75f)
        {
            GameObject.Find("Slider_Gear").GetComponent<Slider>().value = 0.625f;
            gear = 0;

            if (!GameObject.Find("FG_Audio_Gear").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("FG_Audio_Gear").GetComponent<AudioSource>().Play();
            }
        }

        else
        {
            GameObject.Find("Slider_Gear").GetComponent<Slider>().value = 0.875f;
            gear = 1;

            if (!GameObject.Find("FG_Audio_Gear").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("FG_Audio_Gear").GetComponent<AudioSource>().Play();
            }
        }
    }

    // ============================================================================
    // Buttons Methods
    // ============================================================================

    public void Pause_Game()
    {
        // Same as the Escape pause in Update, except that volume drops to 0.1 instead of 0.
        ui_pause.SetActive(true);
        ui_game.SetActive(false);

        button_pause.SetActive(false);
        button_back.SetActive(true);
        FG_Steering_Wheel.hide = true;

        Time.timeScale = 0.0000001f;
        AudioListener.volume = 0.1f;
    }

    /// <summary>
    /// Undoes every change Pause_Game makes, including the steering wheel, time scale and volume.
    /// </summary>
    public void Resume_Game()
    {
        ui_pause.SetActive(false);
        ui_game.SetActive(true);

        button_pause.SetActive(true);
        button_back.SetActive(false);

        FG_Steering_Wheel.hide = false;

        Time.timeScale = 1.0f;
        AudioListener.volume = 1.0f;
    }

    public void Button_Back()
    {
        // The time scale is reset before loading, since a paused scale would carry into the next
        // scene.
        FG_UIFunctions.direct_load_levels = true;

        ui_pause.SetActive(false);
        ui_end.SetActive(false);
        ui_loading.SetActive(true);

        Time.timeScale = 1.0f;
        SceneManager.LoadScene(1);
    }

    public void Button_Skip_Level()
    {
        // The skip can be bought only while the next level is locked and the cash covers the same
        // price shown on the crash screen.
        int cash = PlayerPrefs.GetInt("cash", 0);
        int success_level = PlayerPrefs.GetInt("Level_" + (FG_UIFunctions.current_level + 1), 0);

        if (success_level == 0 && cash >= 2500 + FG_UIFunctions.level_cash[FG_UIFunctions.current_level] + (FG_UIFunctions.current_level * 100))
        {
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - (2500 + FG_UIFunctions.level_cash[FG_UIFunctions.current_level] + (FG_UIFunctions.current_level * 100)));

            // The skipped level is set to 1 (unlocked, not completed) instead of 2, so skipping
            // earns no completion or progress.
            PlayerPrefs.SetInt("Level_" + FG_UIFunctions.current_level, 1);
            PlayerPrefs.SetInt("Level_" + (FG_UIFunctions.current_level + 1), 1);
            
            // current_level is static, so the game scene's Awake loads the next level after the
            // reload; index 150 returns to the level list.
            FG_UIFunctions.current_level++;

            if (FG_UIFunctions.current_level != 150)
            {
                SceneManager.LoadScene(2);
            }

            else
            {
                FG_UIFunctions.direct_load_levels = true;
                SceneManager.LoadScene(1);
            }
           
        }
    }

    // ========================================================================================
    // Free Gift (Unity Ads)
    // ========================================================================================

    public void Button_Show_Video_Ad()
    {
        // The rewarded placement grants 1000 cash only when the result is Finished, so skipped or
        // failed videos pay nothing.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();

            options.resultCallback = (ShowResult result) =>
            {
                if (result == ShowResult.Finished)
                {
                    PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 1000);
                }
            };

            Advertisement.Show("rewardedVideo", options);
        }
    }

    // ========================================================================================
    // Give 5 Star
    // ========================================================================================

    string app_url = "https://play.google.com/store/apps/details?id=com.example.carparkinghd";

    public void Button_Give_5_Star()
    {
        // The 5000 reward is paid only while the 5_star flag is 0; the flag is then set, and the
        // store page opens on every press.
        if (PlayerPrefs.GetInt("5_star", 0) == 0)
        {
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash", 0) + 5000);
        }

        PlayerPrefs.SetInt("5_star", 1);

        Application.OpenURL(app_url);
    }

    public void Next_Level()
    {
        ui_end.SetActive(false);
        ui_loading.SetActive(true);
        
        // Index 150 sends the player back to the level list in scene 1 instead of loading a level.
        FG_UIFunctions.current_level++;

        if (FG_UIFunctions.current_level == 150)
        {
            FG_UIFunctions.direct_load_levels = true;
            SceneManager.LoadScene(1);
        }

        else
        {
            SceneManager.LoadScene(2);
        }
    }

    public void Restart_Level()
    {
        ui_end.SetActive(false);
        ui_loading.SetActive(true);
        
        // Reloads the game scene with the same current_level; Start then resets the static gear
        // and game_state.
        SceneManager.LoadScene(2);
    }
}
