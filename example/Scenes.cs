// The host's placeholder scenes and resources (not Unity's scenes or prefabs): blank objects holding just
// the names, components and inspector values that the game's scripts look up.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Twenty colours run from (0, 1, 0.5) at i = 0 through (0.5, 0.5, 0.5) at 10 to (0.95, 0.05,
    /// 0.5) at 19. Both scenes get the same array.
    /// </summary>
    static Color[] car_colors = Enumerable.Range(0, 20).Select(i => new Color(i / 20.0f, 1 - i / 20.0f, 0.5f)).ToArray();
    static Color cup_color = new Color(1, 0.8f, 0);

    public static void Build(int index)
    {
        // Index 1 builds the garage; every other index builds a parking level.
        if (index == 1) Build_Garage(); else Build_Level();
    }

    // Scene 1: the garage menu
    static void Build_Garage()
    {
        // Fields are filled straight after AddComponent, and Load_Scene sends Awake and Start only
        // after the build, so the scripts see them as inspector values.
        FG_UIFunctions ui = Add<FG_UIFunctions>("FG_UIFunctions");
        ui.count_levels = 150;
        ui.car_count = 10;
        ui.car_colors = car_colors;
        // This gives twenty colour objects, Color_Purchase_0 to Color_Purchase_19, one for each
        // car colour; the rim arrays below hold six each.
        ui.Color_Purchase = Plains("Color_Purchase_", 20);
        ui.Color_Locked = Plains("Color_Locked_", 20);
        ui.Rim_Purchase = Plains("Rim_Purchase_", 6);
        ui.Rim_Locked = Plains("Rim_Locked_", 6);
        ui.Rim_Select = Plains("Rim_Select_", 6);
        ui.color_black = new Color(0, 0, 0);
        ui.color_blue_selected = new Color(0, 0.5f, 1);
        ui.cup_color = cup_color;
        ui.ui_levels = Plain("UI_Levels");
        // Objects made inactive cannot be found by GameObject.Find, so the script can reach them
        // only through these fields until they are shown.
        ui.ui_loading = Plain("UI_Loading", false);
        ui.panel_options = Plain("panel_options", false);
        ui.panel_paint = Plain("panel_paint", false);
        ui.panel_rims = Plain("panel_rims", false);
        ui.panel_cars = Plain("panel_cars", false);
        ui.panel_upgrades = Plain("panel_upgrades", false);
        ui.button_purchase_car = Plain("button_purchase_car", false);
        ui.image_saved_cars = Plain("image_saved_cars", false);
        ui.image_locked_cars = Plain("image_locked_cars", false);
        ui.button_car_left = Plain("button_car_left");
        ui.button_car_right = Plain("button_car_right");
        ui.button_purchase_upgrades = Plain("button_purchase_upgrades", false);
        ui.image_locked_upgrades = Plain("image_locked_upgrades", false);

        // These objects carry only a component, for the scripts to find by name and for show to
        // print.
        Each<Text>("Text_Cash", "Text_Cup_Count", "Text_Back_Quit", "Text_Current_Level", "Text_Car_Count");
        // This adds Text_Car_1 to Text_Car_10, Rim_Text_0 to Rim_Text_5, Text_Upgrade_Price_1 to
        // Text_Upgrade_Price_3, and Cash_0 to Cash_149.
        Each<Text>(Names("Text_Car_", 1, 10).Concat(Names("Rim_Text_", 0, 6)).Concat(Names("Text_Upgrade_Price_", 1, 3)).Concat(Names("Cash_", 0, 150)).ToArray());
        Each<Slider>("Slider_Progress", "Cars_Slider_Power", "Cars_Slider_Torque", "Cars_Slider_Brake");
        // This gives a Last and an End slider for each of Power, Torque and Brake.
        Each<Slider>(new[] { "Power", "Torque", "Brake" }.SelectMany(s => new[] { "Upgrades_Slider_" + s + "_Last", "Upgrades_Slider_" + s + "_End" }).ToArray());
        // Besides the two buttons, this adds 450 images, Cup_1_0 through Cup_3_149.
        Each<Image>(new[] { "Button_Left", "Button_Right" }.Concat(Enumerable.Range(1, 3).SelectMany(k => Names("Cup_" + k + "_", 0, 150))).ToArray());
        // The Animators record their last trigger, which show prints.
        Each<Animator>("Panel_Bottom", "Panel_Options", "Panel_Paint", "Panel_Cars", "Panel_Upgrades", "Panel_Free_Games", "Panel_Bonus");

        // This adds 450 level images, Image_Play_0 through Image_Completed_149, plus the scroll
        // content.
        foreach (string name in new[] { "Image_Play_", "Image_Locked_", "Image_Completed_" }.SelectMany(s => Names(s, 0, 150)).Append("Scroll_Content"))
        {
            Plain(name);
        }

        // The camera orbits the turntable object, which has no components of its own.
        Add<MouseOrbitImproved>("Main_Camera").target = Plain("FG_Garage_Turntable").transform;
    }

    // Scene 2: a parking level
    static void Build_Level()
    {
        FG_UIFunctions_Game game = Add<FG_UIFunctions_Game>("FG_UIFunctions_Game");
        game.car_colors = car_colors;
        game.count_levels = 150;
        game.ui_pause = Plain("UI_Pause", false);
        game.ui_game = Plain("UI_Game");
        game.button_pause = Plain("Button_Pause");
        game.button_back = Plain("Button_Back", false);
        game.ui_end = Plain("UI_End", false);
        game.end_completed = Plain("End_Completed", false);
        game.end_crashed = Plain("End_Crashed", false);
        game.ui_loading = Plain("UI_Loading", false);
        game.ui_arrow_gear = Plain("UI_Arrow_Gear", false);
        game.green_end = new Color(0, 1, 0);
        game.red_end = new Color(1, 0, 0);
        game.cup_color = cup_color;

        Each<Text>("Text_Current_Level", "Text_Cash", "Text_Time", "Text_Time_Current", "Text_Successful_Current", "Text_Level_Cash_End",
            "Text_Total_Level_Cash_End", "Text_Total_Cash_End", "Text_Completed_Level_Cash_Rate", "Text_Progress_Rate", "Text_Time_Current_End",
            "Text_Time_Required_End", "Text_Time_Cash_End", "Text_Parking_Current_End", "Text_Parking_Cash_End", "Text_Skip_Level_Cash");
        Each<Image>("Image_Cup_2", "Image_Cup_3", "Image_Cup_End_2", "Image_Cup_End_3");
        Each<Slider>("Slider_Progress", "Slider_Gear");
        // Find works here only because Each made the slider active.
        GameObject.Find("Slider_Gear").GetComponent<Slider>().value = 0.875f;
        Each<AudioSource>("Audio_Claps", "FG_Audio_Crash", "FG_Audio_Gear");
        Plain("Button_Accelerate");
        Plain("Button_Brake");

        // FG_Steering_Wheel.Update calls GetComponent<Image>() every frame, so without this Image
        // it would throw.
        Add<FG_Steering_Wheel>("FG_Steering_Wheel").gameObject.AddComponent<Image>();
        MouseOrbitImproved orbit = Add<MouseOrbitImproved>("Main_Camera");
        orbit.inGame = true;
        // This sets the arrows object that the in-game camera is given.
        orbit.free_camera_arrows = Plain("Free_Camera_Arrows");
    }

    // Resources: each load makes a fresh object
    public static Object Load(string path)
    {
        // The path must be FOLDER/NAME_N with a number after the last underscore:
        // "Menu_Cars/Car_3" gives name "Car_3" and n 3. The number is parsed before the folder is
        // checked, so textures need one too.
        string name = path.Split('/')[1];
        int n = int.Parse(name.Substring(name.LastIndexOf('_') + 1));

        // A texture is just a named object; show prints its name on a material.
        if (path.StartsWith("Wheel_Textures/")) return new Texture { name = name };
        if (path.StartsWith("Parking_Levels/")) return Level(name);

        // Every other folder makes a car: a root with a body of six materials, plus parts for car
        // 5 and a spoiler for car 2.
        GameObject car = Plain(name);
        Child(car, "body_" + n).AddComponent<MeshRenderer>().materials = Materials(6);
        if (n == 5) Child(car, "parts").AddComponent<MeshRenderer>().materials = Materials(1);
        if (n == 2) Child(car, "spoiler").AddComponent<MeshRenderer>().materials = Materials(1);
        car.AddComponent<FG_Object_Rotating>();

        if (path.StartsWith("Menu_Cars/"))
        {
            // Menu cars also get four wheel children with one material each.
            foreach (string wheel in new[] { "Whl_FL_", "Whl_FR_", "Whl_RL_", "Whl_RR_" })
            {
                Child(car, wheel + n).AddComponent<MeshRenderer>().materials = Materials(1);
            }
        }
        else
        {
            // Driven cars get the controller and a sphere of radius 1 for the contact test. The
            // tag lets FindWithTag return this car.
            car.AddComponent<FG_Car_Controller>();
            car.AddComponent<SphereCollider>().radius = 1;
            car.tag = "FreeCameraTarget";
        }

        return car;
    }

    // A level: the start, the parking spot a few car lengths ahead facing the same way, an obstacle beyond it
    static GameObject Level(string name)
    {
        // Player_Position stays at the origin, facing +z. For a radius-1 car on the z axis, the
        // spot's trigger is entered past z 6.5. The car counts as parked between z 8.5 and 11.5.
        // It hits the obstacle past z 14.
        GameObject level = Plain(name);
        Child(level, "Player_Position");

        SphereCollider spot = Child(level, "Parking_Spot").AddComponent<SphereCollider>();
        spot.isTrigger = true;
        spot.radius = 2.5f;
        spot.transform.position = new Vector3(0, 0, 10);

        SphereCollider obstacle = Child(level, "Obstacle").AddComponent<SphereCollider>();
        obstacle.radius = 1;
        obstacle.transform.position = new Vector3(0, 0, 16);
        return level;
    }

    static GameObject Plain(string name, bool active = true)
    {
        GameObject obj = new GameObject(name);
        // An inactive object is skipped by Find and by the frame's scripts and contacts, along
        // with its children.
        obj.SetActive(active);
        return obj;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject obj = new GameObject(name);
        // Parenting makes the child's activeInHierarchy follow the parent's. Positions stay
        // exactly as set.
        obj.transform.parent = parent.transform;
        return obj;
    }

    static T Add<T>(string name) where T : Component, new()
    {
        // The new object is active.
        return new GameObject(name).AddComponent<T>();
    }

    static void Each<T>(params string[] names) where T : Component, new()
    {
        foreach (string name in names) Add<T>(name);
    }

    static GameObject[] Plains(string prefix, int count)
    {
        // The objects are named prefix0 to prefix(count - 1), all active.
        return Names(prefix, 0, count).Select(name => Plain(name)).ToArray();
    }

    static string[] Names(string prefix, int first, int count)
    {
        // count names starting at first: Names("Cash_", 0, 150) gives Cash_0 to Cash_149.
        return Enumerable.Range(first, count).Select(i => prefix + i).ToArray();
    }

    static Material[] Materials(int count)
    {
        // Each material is new and starts white with no texture.
        return Enumerable.Range(0, count).Select(i => new Material()).ToArray();
    }
}
