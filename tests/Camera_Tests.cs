/*
 * Checks the orbit camera by sending touch commands to the host and reading the main camera's
 * Euler angles: a drag in the garage turns it, an open level list or a level's steering finger
 * does not, and pitch stops at its limit. A second class checks the back-key ad plugin.
 */
using UnityEngine;
using Xunit;

public class Camera_Tests : Game_Test
{
    static Vector3 Camera_Angles { get { return Find("Main_Camera").transform.eulerAngles; } }

    [Fact]
    public void A_drag_orbits_the_garage_car_unless_the_level_list_is_open()
    {
        Run("touch 100 100 2 0");
        Assert.Equal(24.0f, Camera_Angles.y, 2);

        Run("release", "Button_Levels", "touch 100 100 2 0", "wait 0.1");
        Assert.Equal(24.0f, Camera_Angles.y, 2);
    }

    [Fact]
    public void In_a_level_the_wheels_finger_is_left_out()
    {
        Run("Start_Level 0", "touch 300 300 5 0", "wait 0.1");
        Assert.Equal(0.0f, Camera_Angles.y, 2);

        Run("touch 900 300 1 0");
        Assert.Equal(12.0f, Camera_Angles.y, 2);
    }

    [Fact]
    public void Pitch_is_clamped()
    {
        Run("touch 100 100 0 -50");
        Assert.Equal(80.0f, Camera_Angles.x, 2);

        // Each input is one full turn of 360 away from a value inside -20..80, so the expected
        // results are -10 and 10.
        Assert.Equal(-10.0f, MouseOrbitImproved.ClampAngle(-370, -20, 80));
        Assert.Equal(10.0f, MouseOrbitImproved.ClampAngle(370, -20, 80));
    }
}

public class StartApp_Back_Tests : Game_Test
{
    [Fact]
    public void Loads_an_ad_at_start_and_the_back_key_quits()
    {
        Run("Start_Level 0");
        int before = output.ToString().Length;
        Run("add StartAppBackPlugin");
        Assert.Contains("StartApp: ad loaded", output.ToString().Substring(before));
        Assert.False(Host_Loop.quit);

        // The stub onBackPressed returns false, so escape goes on to quit.
        Run("escape");
        Assert.True(Host_Loop.quit);
    }
}
