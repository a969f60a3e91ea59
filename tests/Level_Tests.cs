/*
 * Level-scene tests start level 0 from the garage and drive the car with touch, wait and slider
 * commands, using Park for a straight run into the spot. They check the car's start, the end
 * screens, the three cups, cash rewards and the saved progress keys. Level_End_Tests covers
 * time-out, crashes, skipping, pause and the back key, next and restart, the camera toggle and the
 * in-level rating reward.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Level_Tests : Game_Test
{
    static Transform Car { get { return Find("Game_Car_0").transform; } }

    [Fact]
    public void Level_start_places_the_car_and_shows_the_level()
    {
        // Button_Right picks control mode 1, and the anchored positions below are the layout
        // expected in that mode.
        Run("Button_Right", "Button_Car_Right", "Button_Levels", "Start_Level 0");
        Assert.Equal(Find("Player_Position").transform.position, Car.position);
        Assert.Equal(new Color(0.15f, 0.85f, 0.5f), Find("body_0").GetComponent<MeshRenderer>().materials[0].color);
        Assert.Equal("Level 1", Text("Text_Current_Level"));
        Assert.Equal("1,000", Text("Text_Cash"));
        Assert.Equal("00:15", Text("Text_Time"));
        Assert.Equal(new Vector2(155.0f, 0.0f), ((RectTransform)Find("Button_Accelerate").transform).anchoredPosition);
        Assert.Equal(new Vector2(49.5f, 20.0f), ((RectTransform)Find("Slider_Gear").transform).anchoredPosition);
        Assert.False(FG_Car_Controller.finish_state);

        // After half a second of touch, the car is still at its start point.
        Run("touch 900 300", "wait 0.5");
        Assert.Equal(0, FG_Steering_Wheel.touch_id);
        Assert.Equal(Find("Player_Position").transform.position, Car.position);
    }

    [Fact]
    public void Parking_in_P_completes_the_level_with_its_rewards()
    {
        Run("Start_Level 0");
        Park();
        Assert.Equal(1, FG_UIFunctions_Game.game_state);
        Assert.NotNull(Find("End_Completed"));
        // A completed level saves 2 for itself and 1 for the next level, and the three cups take
        // cash from 1000 to 2400, a reward of 1400.
        Assert.Equal(2, PlayerPrefs.GetInt("Level_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_1"));
        Assert.Equal(3, PlayerPrefs.GetInt("Cup_0"));
        Assert.Equal(2400, Cash);
        Assert.Equal("1,400", Text("Text_Total_Level_Cash_End"));
        Assert.Equal("%100", Text("Text_Parking_Current_End"));
        Assert.Equal(new Color(1, 0.8f, 0), Find("Image_Cup_End_3").GetComponent<Image>().color);
        Assert.True(Find("Audio_Claps").GetComponent<AudioSource>().isPlaying);

        // A repeated completion adds only 100, and cup_counter stays 3, so cups already won are
        // not counted again.
        Run("Restart_Level");
        Park();
        Assert.Equal(2500, Cash);
        Assert.Equal("-%90", Text("Text_Completed_Level_Cash_Rate"));
        Assert.Equal(3, PlayerPrefs.GetInt("cup_counter"));
    }

    [Fact]
    public void Steering_turns_the_car_and_an_angled_park_loses_the_parking_cup()
    {
        // The touch at 300 300 steers the car, which turns it past 10 degrees. The angled stop
        // still ends the level but loses the parking cup and its cash.
        Run("Start_Level 0", "touch 300 300 1 0", "touch 900 300");
        Assert.Equal(0, FG_Steering_Wheel.touch_id);
        Run("wait 2");
        Assert.True(Car.eulerAngles.y > 10);
        Run("release", "slide Slider_Gear 0.1", "AutoGear");
        Assert.Equal(1, FG_UIFunctions_Game.game_state);
        Assert.Equal(2, PlayerPrefs.GetInt("Cup_0"));
        Assert.Equal(new Color(1, 0, 0), Find("Text_Parking_Current_End").GetComponent<Text>().color);
        Assert.Equal("", Text("Text_Parking_Cash_End"));
    }
}

public class Level_End_Tests : Game_Test
{
    [Fact]
    public void Time_out_loses_the_time_cup()
    {
        // Waiting 16 seconds runs past the 00:15 clock, so the time cup turns white. Parking then
        // pays 1200 (cash 2200), 200 less than a full run.
        Run("Start_Level 0", "wait 16");
        Assert.Equal(Color.white, Find("Image_Cup_2").GetComponent<Image>().color);

        Park();
        Assert.Equal(2, PlayerPrefs.GetInt("Cup_0"));
        Assert.Equal(2200, Cash);
        Assert.Equal(new Color(1, 0, 0), Find("Text_Time_Current_End").GetComponent<Text>().color);
        Assert.Equal("", Text("Text_Time_Cash_End"));
    }

    [Fact]
    public void A_crash_offers_a_skip_that_is_refused_when_poor()
    {
        // Accelerating for 4 seconds crashes the car. The skip costs 3500, more than the 1000
        // held, so it is refused.
        Run("Start_Level 0", "touch 900 300", "wait 4");
        Assert.Equal(2, FG_UIFunctions_Game.game_state);
        Assert.NotNull(Find("End_Crashed"));
        Assert.Equal("3,500", Text("Text_Skip_Level_Cash"));
        Assert.True(Find("FG_Audio_Crash").GetComponent<AudioSource>().isPlaying);

        Run("release", "Button_Skip_Level");
        Assert.Equal(0, FG_UIFunctions.current_level);
        Assert.NotNull(Find("End_Crashed"));

        // Three videos bring cash to 4000, and the skip then costs 3500, leaving 500. It unlocks
        // level index 1, loads it and sets game_state back to 0.
        Run("Button_Show_Video_Ad", "Button_Show_Video_Ad", "Button_Show_Video_Ad", "Button_Skip_Level");
        Assert.Equal(500, Cash);
        Assert.Equal(1, PlayerPrefs.GetInt("Level_1"));
        Assert.Equal("Level 2", Text("Text_Current_Level"));
        Assert.Equal(0, FG_UIFunctions_Game.game_state);
    }

    [Fact]
    public void Pause_resume_and_the_back_key()
    {
        Run("Start_Level 0", "Pause_Game");
        Assert.NotNull(Find("UI_Pause"));
        Assert.Null(Find("UI_Game"));
        Assert.False(Find("FG_Steering_Wheel").GetComponent<Image>().enabled);
        Assert.True(Time.timeScale < 0.001f);

        Run("Resume_Game");
        Assert.Null(Find("UI_Pause"));
        Assert.True(Find("FG_Steering_Wheel").GetComponent<Image>().enabled);
        Assert.Equal(1.0f, Time.timeScale);

        // Escape in a running level pauses it and mutes the listener. A second escape goes back to
        // the garage with direct_load_levels set, so the level list opens there.
        Run("escape");
        Assert.NotNull(Find("UI_Pause"));
        Assert.Equal(0.0f, AudioListener.volume);

        Run("escape");
        Assert.Equal(1, Host_Loop.scene_index);
        Assert.True(FG_UIFunctions.direct_load_levels);
    }

    [Fact]
    public void Next_and_restart_load_their_levels_and_the_last_returns_to_the_garage()
    {
        Run("Start_Level 0");
        Park();
        Run("Next_Level");
        Assert.Equal("Level 2", Text("Text_Current_Level"));
        Assert.Null(Find("UI_End"));
        Assert.False(FG_Car_Controller.finish_state);

        Run("Restart_Level");
        Assert.Equal("Level 2", Text("Text_Current_Level"));

        // Index 149 is the last of the 150 levels, so Next_Level returns to the garage's level
        // list instead of loading a level.
        FG_UIFunctions.current_level = 149;
        Run("Next_Level");
        Assert.Equal(1, Host_Loop.scene_index);
        Assert.NotNull(Find("UI_Levels"));
    }

    [Fact]
    public void Change_camera_looks_down_on_the_car_and_back()
    {
        Run("Start_Level 0", "Button_Change_Camera");
        Transform camera = Find("Main_Camera").transform;
        Assert.Equal(80.0f, camera.eulerAngles.x, 2);

        Run("Button_Change_Camera");
        Assert.Equal(0.0f, camera.eulerAngles.x, 2);
    }

    [Fact]
    public void Five_stars_in_the_level_pay_once()
    {
        // In a level, the rating link pays 5000 once: 1000 plus 5000 is 6000.
        Run("Start_Level 0", "Button_Give_5_Star", "Button_Give_5_Star");
        Assert.Equal(6000, Cash);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.carparkinghd", output.ToString());
    }
}
