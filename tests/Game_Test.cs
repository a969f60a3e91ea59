using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's statics mean the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as a player does: new preferences, scene 1 from the host in example/.
public abstract class Game_Test
{
    protected StringWriter output = new StringWriter();

    protected Game_Test()
    {
        // Statics outlive a test in this process, so each one is put back to its first-start value
        // here.
        PlayerPrefs.DeleteAll();
        FG_UIFunctions.direct_load_levels = false;
        FG_UIFunctions.current_level = 0;
        FG_UIFunctions_Game.camera_state = 0;
        Time.timeScale = 1.0f;
        Input.touches = new Touch[0];
        Host_Loop.quit = false;
        // Output is captured before the host starts, so tests can also see what startup prints.
        Console.SetOut(output);
        Host.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    // Drives straight from the start into the level's parking spot and shifts to P
    protected static void Park()
    {
        // The wait and gear slide only park the car in level 0, where the spot lies straight
        // ahead.
        Run("touch 900 300", "wait 2", "release", "slide Slider_Gear 0.1", "AutoGear");
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    protected static string Trigger(string name) { return Find(name).GetComponent<Animator>().last_trigger; }
    protected static int Cash { get { return PlayerPrefs.GetInt("cash"); } }
}
