// The builders of the two scenes that the scripts assume: the objects, tags,
// components and references that the scripts use, as Unity's scene files would hold them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder clears Buttons and then creates its objects. The GameObject constructor adds every
/// object to the loaded scene, and SceneManager.Frame empties that scene just before it calls the
/// registered builder.
/// </summary>
public static class Scenes
{
    /// <summary>The buttons of the loaded scene: each handler, its button's object and the object whose script has it.</summary>
    public static readonly List<(string handler, GameObject button, GameObject target)> Buttons = new List<(string, GameObject, GameObject)>();

    /// <summary>
    /// Index n - 2 gives level n's word: level 2 uses Ordinals[0], "Second", and level 12 uses
    /// Ordinals[10], "Twelfth".
    /// </summary>
    static readonly string[] Ordinals = { "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh", "Eighth", "Ninth", "Tenth", "Eleventh", "Twelfth" };

    /// <summary>
    /// The parent is set before the position, so x and z are local to the parent: a zone at z 6
    /// under a stop at z 50 lands at world z 56. Only this object's own flag is set, so an object
    /// made active under an inactive parent is still off in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float z = 0, params Type[] types)
    {
        var obj = new GameObject(name, types) { tag = tag };
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = new Vector3(x, 0, z);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>A button named after its handlers, such as "RaceBtnDown/RaceBtnUp".</summary>
    static GameObject Button(GameObject parent, string handlers, GameObject target, bool active = true)
    {
        GameObject button = Make(handlers, parent, active, types: typeof(RectTransform));
        // A slash joins several handlers on one button: "RaceBtnDown/RaceBtnUp" adds two entries
        // with the same button and target, so a click on either name finds it.
        foreach (string handler in handlers.Split('/')) Buttons.Add((handler, button, target));
        return button;
    }

    static T Add<T>(GameObject obj) where T : Component, new() => obj.AddComponent<T>();

    /// <summary>Scene 0, the main menu.</summary>
    public static void Menu()
    {
        // Emptied first so that no handler of the previous scene stays listed for the click
        // command.
        Buttons.Clear();
        GameObject canvas = Make("Canvas");
        Add<Animator>(canvas);
        GameObject menu = Make("Menu");
        var main = Add<MainMenuManager>(menu);
        Add<AudioSource>(menu);
        main.CanvasMain = canvas;
        main.tick = new AudioClip { name = "tick" };
        main.soundOn = Button(canvas, "soundOnM", menu);
        main.soundOff = Button(canvas, "soundOffM", menu);
        main.QuitDialog = Make("QuitDialog", canvas);
        Button(main.QuitDialog, "Yes", menu);
        Button(main.QuitDialog, "No", menu);
        main.HelpDialog = Make("HelpDialog", canvas);
        Button(main.HelpDialog, "backHelp", menu);
        // Unlike the level buttons made below, these start on, so click can reach them from the
        // first frame.
        foreach (string handler in new[] { "play", "backLevels", "help", "more", "TryThis", "Level1" }) Button(canvas, handler, menu);
        // Levels 2 to 12 each get a button that starts off and a lock object that starts on.
        for (int n = 2; n <= 12; n++)
        {
            // Unity's serializer fills the script's fields by name; SecondUnlock is Level2's button.
            typeof(MainMenuManager).GetField(Ordinals[n - 2] + "Unlock").SetValue(main, Button(canvas, "Level" + n, menu, false));
            typeof(MainMenuManager).GetField(Ordinals[n - 2] + "Lock").SetValue(main, Make("Level" + n + "Lock", canvas));
        }
        Add<AdmobInterstitial>(Make("Ads"));
    }

    /// <summary>
    /// Named after the stop and side, such as "Pickup1.Front". The BoxCollider lets the enter and
    /// exit commands reach the zone, since they need an enabled Collider on the object.
    /// </summary>
    static GameObject Zone(GameObject stop, string side, string tag, float x, float z)
    {
        GameObject zone = Make(stop.name + "." + side, stop, tag: tag, x: x, z: z);
        Add<BoxCollider>(zone);
        return zone;
    }

    /// <summary>A stop: its trigger, its front zone and its four boundary zones.</summary>
    static GameObject Stop(string name, GameObject group, bool active, float x, float z)
    {
        GameObject stop = Make(name, group, active, x: x, z: z);
        // The trigger zone sits at the stop itself with the default tag. The tagged zones are
        // offset from it: front 6 ahead, backward 10 behind, forward 12 ahead, left and right 4 to
        // each side.
        Add<BusTrig>(Zone(stop, "Trigger", "Untagged", 0, 0));
        Add<trig>(Zone(stop, "Front", "colFront", 0, 6));
        Add<trig>(Zone(stop, "Backward", "Backward", 0, -10));
        Add<trig>(Zone(stop, "Forward", "Forward", 0, 12));
        Add<trig>(Zone(stop, "Left", "left", -4, 0));
        Add<trig>(Zone(stop, "Right", "right", 4, 0));
        return stop;
    }

    /// <summary>Scene 1, a level: the one that the saved "LoadLevel" names is turned on by LevelsManager.</summary>
    public static void Level()
    {
        Buttons.Clear();
        GameObject canvas = Make("Canvas");
        GameObject controls = Make("Controls", canvas);
        GameObject wheel = Make("SteeringWheel", canvas);
        Add<Image>(wheel);
        GameObject slider = Make("ParkSlider", canvas, false);
        Add<Image>(Make("ParkFill", slider));
        GameObject brakePrompt = Make("BrakePrompt", canvas, false);
        var timer = Add<Text>(Make("Timer", canvas));
        GameObject pause = Make("PauseDialog", canvas, false);
        GameObject fail = Make("LevelFail", canvas, false);
        GameObject complete = Make("LevelComplete", canvas, false);

        // Tagged "Bus" so that the enter and exit commands find it by tag.
        GameObject bus = Make("Bus", tag: "Bus");
        var drive = Add<Buscontrol>(bus);
        Add<Rigidbody>(bus);
        Add<Animator>(bus);
        Add<Animation>(bus);
        Add<AudioSource>(bus);
        Add<BoxCollider>(bus);
        drive.axleInfos = new List<AxleInfo>();
        // The front axle, at z 3, steers and the rear one, at z -3, drives. The wheels sit 1 to
        // each side, and each has a mesh object as a child of its collider's object.
        foreach (var (axle, z) in new[] { ("Front", 3f), ("Rear", -3f) })
        {
            var info = new AxleInfo { steering = axle == "Front", motor = axle == "Rear" };
            info.leftWheel = Add<WheelCollider>(Make(axle + "LeftWheel", bus, x: -1, z: z));
            info.rightWheel = Add<WheelCollider>(Make(axle + "RightWheel", bus, x: 1, z: z));
            Make(axle + "LeftWheelMesh", info.leftWheel.gameObject);
            Make(axle + "RightWheelMesh", info.rightWheel.gameObject);
            drive.axleInfos.Add(info);
        }
        Add<Camera>(Make("BusCamera", bus)).enabled = false;
        // Carries the same colFront tag as each stop's front zone, 5 ahead of the bus.
        Add<BoxCollider>(Make("BusFront", bus, tag: "colFront", z: 5));
        drive.BrakeLights = Make("BrakeLights", bus, false);
        drive.ReverseLights = Make("ReverseLights", bus, false);
        drive.ForwardLights = Make("ForwardLights", bus, false);
        drive.maxMotorTorque = 400;
        drive.maxSteeringAngle = 30;
        drive.COM = new Vector3(0, -0.5f, 0);
        drive.Passengers = new GameObject[4];
        drive.UiControls = controls;
        drive.steeringTex = wheel;
        drive.parkSlider = slider;
        drive.brakeBtnPress = brakePrompt;
        drive.MainCam = Make("MainCam");
        Add<Camera>(drive.MainCam);
        drive.InnerViewCam = Make("InnerViewCam");
        // Like BusCamera, this camera starts disabled, which leaves MainCam as the enabled one.
        Add<Camera>(drive.InnerViewCam).enabled = false;
        drive.ShowBoard = Make("Board", active: false);
        drive.D = new Sprite { name = "D" };
        drive.R = new Sprite { name = "R" };
        drive.gearBtn = Button(controls, "GearBtn", bus);
        ((RectTransform)drive.gearBtn.transform).anchoredPosition = new Vector2(0, 20);
        Add<Image>(drive.gearBtn).sprite = drive.D;
        foreach (string handler in new[] { "RaceBtnDown/RaceBtnUp", "BrakeBtnDown/BrakeBtnUp", "CamViews", "OpenDoor", "CloseDoor" }) Button(controls, handler, bus);

        GameObject levels = Make("LevelManager");
        var level = Add<LevelsManager>(levels);
        drive.LevelManager = levels;
        // The per-level arrays hold 12 entries, with level n at index n - 1.
        level.LevelPassengers = new GameObject[12];
        level.LevelStops = new GameObject[12];
        level.timerValues = new float[12];
        for (int n = 1; n <= 12; n++)
        {
            level.LevelPassengers[n - 1] = Make("Passengers" + n, levels, false);
            level.LevelStops[n - 1] = Make("Stops" + n, active: false);
            // Level n's pickup stop is at x 100n, z 50 and starts on; its drop-off is at z 250 and
            // starts off. For example, level 3's pickup is at (300, 0, 50). Both stay off in the
            // hierarchy while their Stops group is off.
            GameObject pickup = Stop("Pickup" + n, level.LevelStops[n - 1], true, 100 * n, 50);
            Stop("Dropoff" + n, level.LevelStops[n - 1], false, 100 * n, 250);
            // Level n has 2 to 4 passengers, a few metres from its pickup stop.
            for (int i = 0; i < 2 + n % 3; i++)
            {
                // The count 2 + n % 3 gives 3 passengers for level 1, 4 for level 2 and 2 for
                // level 3.
                GameObject passenger = Make("Passenger" + n + "." + (i + 1), level.LevelPassengers[n - 1], tag: "Passenger");
                // This is a world position, set after parenting: level 1's first passenger stands
                // at (103, 0, 55).
                passenger.transform.position = pickup.transform.position + new Vector3(3, 0, 5 + i);
                Add<PickUpPasngr>(passenger);
            }
            // Level 1 gets 120 and level 12 gets 340.
            level.timerValues[n - 1] = 100 + 20 * n;
        }

        GameObject game = Make("GameManager");
        var timing = Add<manager>(game);
        level.GManTimer = timing;
        timing.pauseDialog = pause;
        timing.levelFail = fail;
        timing.levelComplete = complete;
        timing.steeringTex = wheel;
        timing.UIControls = controls;
        timing.timer = timer;
        Button(controls, "Pause", game);
        foreach (string handler in new[] { "Resume", "Restart", "MainMenu" }) Button(pause, handler, game);
        // Restart and MainMenu each exist on both the pause and the fail dialog; click uses the
        // first listed entry whose button is on screen.
        Button(fail, "Restart", game);
        Button(fail, "MainMenu", game);
        Button(complete, "NextLevel", game);

        level.tutorial = Make("Tutorial", active: false);
        var tutorial = Add<TutorialCol>(level.tutorial);
        tutorial.Bus = bus;
        tutorial.Helptxt = Make("HelpText", canvas, false);
        tutorial.RaceBtnPressIns = Make("RacePrompt", canvas, false);
        level.tutorialArrow2 = Make("TutorialArrow2", active: false);
        // Placed near level 1's pickup stop at x 100. As a child of the inactive tutorial, it
        // stays off until the tutorial is turned on.
        GameObject brakeZone = Make("BrakeZone", level.tutorial, x: 100, z: 20);
        Add<BoxCollider>(brakeZone);
        var brakeTip = Add<brakePress>(brakeZone);
        brakeTip.BrakePressImg = brakePrompt;
        brakeTip.UseMapTxt = Make("UseMapText", canvas, false);
        brakeTip.tutorialArrow1 = Make("TutorialArrow1", level.tutorial);

        // GetChild(0) of Stops1 is Pickup1, its first child, so the pointer on the bus aims at
        // level 1's pickup stop.
        Add<lookAtTarg>(Make("Pointer", bus, z: 2)).target = level.LevelStops[0].transform.GetChild(0).gameObject;
    }
}
