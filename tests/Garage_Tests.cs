/*
 * Garage-scene tests press named buttons through host commands, starting from the fresh
 * preferences and scene 1 set up by Game_Test. They then read texts, animator triggers, colors and
 * PlayerPrefs keys to pin down shop prices, locks, saved selections, link rewards and back-key
 * behaviour. Cash is read from the saved "cash" key, so each purchase is checked by what it leaves
 * behind.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Garage_Tests : Game_Test
{
    [Fact]
    public void First_start_gives_cash_and_level_1()
    {
        // The first-start grant of 1000 shows with a thousands separator in Text_Cash, but as
        // plain "1000" in Cash_0.
        Assert.Equal("1,000", Text("Text_Cash"));
        Assert.Equal("0/450", Text("Text_Cup_Count"));
        Assert.Equal("Level 1/150", Text("Text_Current_Level"));
        Assert.Equal("1/10", Text("Text_Car_Count"));
        Assert.Equal("042,500", Text("Text_Car_2"));
        Assert.NotNull(Find("Image_Play_0"));
        Assert.Null(Find("Image_Locked_0"));
        Assert.NotNull(Find("Image_Locked_1"));
        Assert.Equal("1000", Text("Cash_0"));
    }

    [Fact]
    public void Back_closes_the_open_panel_then_quits()
    {
        Run("Open_And_Close_Panel_Paint");
        Assert.Equal("BACK", Text("Text_Back_Quit"));

        // While a panel is open, Back closes that panel, brings the bottom panel back and relabels
        // the button QUIT without quitting; only the final escape, with nothing open, sets
        // Host_Loop.quit.
        Run("Button_Back_Quit");
        Assert.Equal("close_panel_paint", Trigger("Panel_Paint"));
        Assert.Equal("open_panel_bottom", Trigger("Panel_Bottom"));
        Assert.Equal("QUIT", Text("Text_Back_Quit"));
        Assert.False(Host_Loop.quit);

        Run("Open_And_Close_Panel_Options", "escape");
        Assert.Equal("close_panel_options", Trigger("Panel_Options"));
        Assert.Equal(" QUIT", Text("Text_Back_Quit"));

        Run("escape");
        Assert.True(Host_Loop.quit);
    }

    [Fact]
    public void Options_save_and_highlight_the_control_mode()
    {
        Run("Open_And_Close_Panel_Options", "Button_Right");
        Assert.Equal(1, PlayerPrefs.GetInt("control_mode"));
        // Right after the click, the unselected button is black. After the restart below it is
        // white, so the two states are set by different paths.
        Assert.Equal(new Color(0, 0, 0), Find("Button_Left").GetComponent<Image>().color);

        // Restarting the host reloads the garage, which proves the choice is read back from the
        // saved control_mode key rather than kept only in the scene.
        Host.Start();
        Run("Open_And_Close_Panel_Options");
        Assert.Equal(new Color(0, 0.5f, 1), Find("Button_Right").GetComponent<Image>().color);
        Assert.Equal(Color.white, Find("Button_Left").GetComponent<Image>().color);
        Assert.Equal(1, FG_UIFunctions.control_mode);
    }

    [Fact]
    public void Level_list_starts_only_unlocked_levels()
    {
        Run("Button_Levels");
        Assert.NotNull(Find("UI_Levels"));
        Assert.False(Find("Car_0").GetComponent<FG_Object_Rotating>().enabled);

        // Level index 1 is still locked, so the scene stays at 1. Index 0 loads scene 2 and is
        // labelled one higher, as "Level 1".
        Run("Start_Level 1");
        Assert.Equal(1, Host_Loop.scene_index);

        Run("Start_Level 0");
        Assert.Equal(2, Host_Loop.scene_index);
        Assert.Equal("Level 1", Text("Text_Current_Level"));
    }

    [Fact]
    public void Paint_is_bought_saved_and_locked_when_poor()
    {
        // Paint 3 costs the whole 1000, so cash falls to 0. The choice is saved under a key
        // suffixed with car 0, and the 0 cash leaves colour 7 locked, so the later press does not
        // change the saved colour.
        Run("Open_And_Close_Panel_Paint", "Button_Paint 3");
        Assert.Equal(0, Cash);
        Assert.Equal(3, PlayerPrefs.GetInt("selected_color_0"));
        Assert.Equal(new Color(0.15f, 0.85f, 0.5f), Find("body_0").GetComponent<MeshRenderer>().materials[0].color);
        Assert.NotNull(Find("Color_Locked_7"));
        Assert.Null(Find("Color_Purchase_7"));

        Run("Button_Paint 7");
        Assert.Equal(3, PlayerPrefs.GetInt("selected_color_0"));
    }

    [Fact]
    public void Rims_are_bought_then_selected_on_all_four_wheels()
    {
        Run("Open_And_Close_Panel_Rims");
        Assert.NotNull(Find("Rim_Purchase_1"));
        Assert.NotNull(Find("Rim_Locked_2"));

        // Rim 1 costs 850 (1000 to 150), and its texture goes on all four wheels of car 0.
        Run("Button_Rim 1");
        Assert.Equal(150, Cash);
        Assert.Equal("Saved...", Text("Rim_Text_1"));
        foreach (string wheel in new[] { "Whl_FL_0", "Whl_FR_0", "Whl_RL_0", "Whl_RR_0" })
        {
            Assert.Equal("wheel_t_1", Find(wheel).GetComponent<MeshRenderer>().materials[0].mainTexture.name);
        }

        // Going back to rim 0 and then to rim 1 again leaves cash at 150, so an owned rim is
        // selected for free.
        Run("Button_Rim 0", "Open_And_Close_Panel_Rims", "Open_And_Close_Panel_Rims", "Button_Rim 1");
        Assert.Equal(150, Cash);
        Assert.Equal("wheel_t_1", Find("Whl_RR_0").GetComponent<MeshRenderer>().materials[0].mainTexture.name);
        Assert.Equal(1, PlayerPrefs.GetInt("selected_wheel_0"));
    }

    [Fact]
    public void Cars_browse_round_and_are_bought_in_any_order()
    {
        // Left from the first car wraps to the last, car 9. Three presses right then go 9, 0, 1,
        // 2, so car 2 is bought while car 1 is still locked.
        Run("Button_Car_Left");
        Assert.NotNull(Find("Car_9"));
        Assert.Null(Find("Car_0"));
        Assert.NotNull(Find("image_locked_cars"));

        PlayerPrefs.SetInt("cash", 40000);
        Run("Button_Car_Right", "Button_Car_Right", "Button_Car_Right");
        Assert.NotNull(Find("Car_2"));
        Assert.NotNull(Find("button_purchase_car"));

        Run("Button_Purchase_Car");
        Assert.Equal(3000, Cash);
        Assert.Equal("2/10", Text("Text_Car_Count"));
        Assert.Equal("", Text("Text_Car_3"));
        Assert.Equal(2, PlayerPrefs.GetInt("selected_car"));
    }

    [Fact]
    public void Upgrades_are_bought_locked_when_poor_and_max_at_10()
    {
        Run("Open_And_Close_Panel_Upgrade");
        Assert.Equal("^ 1,000", Text("Text_Upgrade_Price_1"));

        // The first level costs 1000 and raises the saved power by 3% (170 times 1.03). The next
        // price label reads 1,125, and with cash at 0 the second purchase is refused.
        Run("Button_Purchase_Upgrade");
        Assert.Equal(0, Cash);
        Assert.Equal(1, PlayerPrefs.GetInt("upgrade_state_0"));
        Assert.Equal(170 * 1.03f, PlayerPrefs.GetFloat("upgrade_power_0"), 3);
        Assert.Equal("^ 1,125", Text("Text_Upgrade_Price_2"));

        Run("Button_Purchase_Upgrade");
        Assert.Equal(1, PlayerPrefs.GetInt("upgrade_state_0"));
        Assert.NotNull(Find("image_locked_upgrades"));

        PlayerPrefs.SetInt("upgrade_state_0", 10);
        PlayerPrefs.SetInt("cash", 100000);
        // The panel toggle is sent twice so that it is shown again with the values set directly
        // above. At state 10 the price reads Max and the purchase takes nothing.
        Run("Open_And_Close_Panel_Upgrade", "Open_And_Close_Panel_Upgrade", "Button_Purchase_Upgrade");
        Assert.Equal("Max", Text("Text_Upgrade_Price_3"));
        Assert.Equal(100000, Cash);
    }

    [Fact]
    public void Free_games_and_links_open_their_addresses()
    {
        Run("Open_And_Close_Panel_Free_Games", "Go_Free_Game http://example.com", "Button_Go_Facebook", "Button_Rate");
        Assert.Equal("open_panel_free_games", Trigger("Panel_Free_Games"));
        // Links are checked in the captured console output, where the host prints OpenURL lines.
        Assert.Contains("OpenURL http://example.com", output.ToString());
        Assert.Contains("OpenURL https://www.facebook.com/example.games", output.ToString());
        // The trailing newline keeps this from also matching the longer store id that the level
        // test expects.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.carparking\n", output.ToString());
    }

    [Fact]
    public void Bonus_pays_for_a_video_and_once_for_each_link()
    {
        Run("Open_And_Close_Panel_Bonus", "Show_Video_Ad");
        Assert.Equal("open_panel_bonus", Trigger("Panel_Bonus"));
        // The stub ad reports Finished at once, so the video reward of 1000 is paid straight away,
        // giving 2,000.
        Assert.Contains("Ad shown: rewardedVideo", output.ToString());
        Assert.Equal("2,000", Text("Text_Cash"));

        Run("Button_Give_5_Star", "Button_Give_5_Star", "Button_Like_Fb", "Button_Like_Fb", "Button_Go_Market", "Button_Go_Market");
        // Each link pays 1000 only on its first press: 2000 plus 3 times 1000 is 5000.
        Assert.Equal(5000, Cash);
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=0000000000000000000", output.ToString());
    }

    [Fact]
    public void Coming_back_from_a_level_opens_the_level_list()
    {
        // Returning from a level reloads scene 1 with the level list already open, the bottom
        // panel closing and car rotation paused. Escape then closes the list and restarts
        // rotation.
        Run("Start_Level 0", "Button_Back");
        Assert.Equal(1, Host_Loop.scene_index);
        Assert.NotNull(Find("UI_Levels"));
        Assert.Equal("BACK", Text("Text_Back_Quit"));
        Assert.Equal("close_panel_bottom", Trigger("Panel_Bottom"));
        Assert.False(Find("Car_0").GetComponent<FG_Object_Rotating>().enabled);

        Run("escape");
        Assert.Null(Find("UI_Levels"));
        Assert.True(Find("Car_0").GetComponent<FG_Object_Rotating>().enabled);
    }
}
