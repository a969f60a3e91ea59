// The host: does Unity's part for the game on the engine stand-in. It loads the placeholder scenes, runs the
// frames and turns a player's typed commands into clicks, touches and keys (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        // The scene and its scripts are ready before the first command is read.
        Start();
        string line;

        // Reading stops at the end of input, or once Application.Quit sets quit during a frame.
        while (!Host_Loop.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }

        // Preferences reach the file only here, so a run that is killed keeps none of its
        // progress.
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        // Both hooks must be set before Load_Scene, which builds the scene at once.
        Host_Loop.build_scene = Scenes.Build;
        Resources.factory = Scenes.Load;
        Host_Loop.Load_Scene(1);
    }

    // One command, then one frame (wait: frames for that long)
    public static void Run(string line)
    {
        // Repeated spaces give no empty words, and a blank line returns before any frame runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;

        if (words.Length == 0) return;

        switch (words[0])
        {
            // slide NAME VALUE sets the value directly; a NAME with no active object throws here.
            case "slide": GameObject.Find(words[1]).GetComponent<Slider>().value = Number(words[2]); break;
            // touch X Y [DX DY]: two zeros are padded on, so "touch 100 200" becomes a touch with
            // zero delta. Extra numbers are dropped. Touches accumulate in order, and the wheel
            // takes the first one on its side.
            case "touch": Input.touches = Input.touches.Append(Finger(words.Skip(1).Select(Number).Concat(new float[] { 0, 0 }).ToArray())).ToArray(); break;
            case "release": Input.touches = new Touch[0]; break;
            // The key is cleared after the first frame, so a multi-frame wait reports the key-up
            // only once.
            case "escape": Input.keys_up.Add(KeyCode.Escape); break;
            // At 0.02 seconds a frame, wait 1 runs 50 frames and wait 0 runs none.
            case "wait": frames = (int)Math.Round(Number(words[1]) / Host_Loop.frame_time); break;
            case "show": Show(); break;
            case "add": Add(words[1]); break;
            // Any other first word is taken as a button, with an optional single argument.
            default: Click(words[0], words.Length > 1 ? words[1] : null); break;
        }

        // The loop also stops in the middle of a wait if a frame calls Application.Quit.
        for (int i = 0; i < frames && !Host_Loop.quit; i++)
        {
            Host_Loop.Frame();
            Input.keys_up.Clear();

            for (int k = 0; k < Input.touches.Length; k++)
            {
                // The delta is kept, so a held touch moves by it after every frame. With "touch
                // 100 200 5 0", x goes 100, 105, 110, and the wheel sees a delta of 5 each frame.
                Input.touches[k].position = new Vector2(Input.touches[k].position.x + Input.touches[k].deltaPosition.x, Input.touches[k].position.y + Input.touches[k].deltaPosition.y);
            }
        }
    }

    // A button click: the public method NAME of the loaded scene's scripts
    static void Click(string name, string argument)
    {
        // Only scripts on active objects that are enabled are searched, in creation order; the
        // first match wins.
        foreach (Behaviour script in Host_Loop.Scripts(true))
        {
            // DeclaredOnly skips inherited methods, so only a method written on the script's own
            // class counts.
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

            if (method != null)
            {
                ParameterInfo[] parameters = method.GetParameters();
                // An int parameter gets int.Parse of the argument. Any other type gets the word as
                // is, or null when none was typed.
                object[] arguments = parameters.Length == 0 ? null : new[] { parameters[0].ParameterType == typeof(int) ? int.Parse(argument) : (object)argument };

                try
                {
                    method.Invoke(script, arguments);
                }
                catch (TargetInvocationException error)
                {
                    // An exception inside the button is printed, and the command still runs its
                    // frame.
                    Console.Error.WriteLine(error.InnerException);
                }

                // The command stops after the first matching method, even if that method threw.
                return;
            }
        }

        Console.WriteLine("no button " + name + " in scene " + Host_Loop.scene_index);
    }

    // The editor's part: the game's script NAME on a new object NAME of the loaded scene
    static void Add(string name)
    {
        // The type is looked up by full name in the assembly that holds the game's scripts.
        Type type = typeof(FG_UIFunctions).Assembly.GetType(name);

        if (type == null || !type.IsSubclassOf(typeof(MonoBehaviour)))
        {
            Console.WriteLine("no script " + name + " in the game");
            return;
        }

        // The generic AddComponent is built for the runtime type, on a new object named after the
        // script. Start is sent in the next frame, while Awake waits for the next Awake_All.
        typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(new GameObject(name), null);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Host_Loop.scene_index);

        // Only active objects are listed, in the order they were made.
        foreach (GameObject obj in Host_Loop.Objects.Where(obj => obj.activeInHierarchy))
        {
            List<string> values = new List<string>();
            if (obj.GetComponent<Text>() is Text text) values.Add("\"" + text.text + "\"");
            if (obj.GetComponent<Image>() is Image image) values.Add(image.color.ToString());
            if (obj.GetComponent<Slider>() is Slider slider) values.Add(slider.value.ToString("0.###", CultureInfo.InvariantCulture));
            if (obj.GetComponent<Animator>() is Animator animator && animator.last_trigger != null) values.Add(animator.last_trigger);
            // Each material shows its colour and, when it has a texture, that texture's name.
            if (obj.GetComponent<MeshRenderer>() is MeshRenderer renderer) values.AddRange(renderer.materials.Select(m => m.color + (m.mainTexture ? " " + m.mainTexture.name : "")));
            string at = Numbers(obj.transform.position), turned = Numbers(obj.transform.eulerAngles);
            // The comparison is made on formatted text, so values that round to 0 at two decimals
            // are not shown.
            if (at != "(0, 0, 0)" || turned != "(0, 0, 0)") values.Add("at " + at + " turned " + turned);
            Console.WriteLine("  " + obj.name + (values.Count > 0 ? ": " + string.Join(", ", values) : ""));
        }
    }

    static string Numbers(Vector3 v)
    {
        // For example, 1.5 prints as "1.5" and 0.004 prints as "0".
        return "(" + string.Join(", ", new[] { v.x, v.y, v.z }.Select(f => f.ToString("0.##", CultureInfo.InvariantCulture))) + ")";
    }

    static Touch Finger(float[] numbers)
    {
        return new Touch { position = new Vector2(numbers[0], numbers[1]), deltaPosition = new Vector2(numbers[2], numbers[3]) };
    }

    static float Number(string word)
    {
        // Invariant culture means the decimal point is always a dot, whatever the machine's
        // locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
