// The start: plays the host's part that the Unity engine would. It builds the "menu" and "load_level"
// scenes in code from the real scripts, runs frames, feeds touches and keys read from standard input,
// loads the level a script asks for, and prints the engine's log and each change of the screen.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Seconds of game time per frame; Run and Hold turn a duration into a frame count by dividing
    /// by it, so 1 second is 20 frames.
    /// </summary>
    public const float Step = 0.05f;
    /// <summary>
    /// Starts as TextWriter.Null, so Load, Frame and the input helpers print nothing until Main
    /// points this at the console.
    /// </summary>
    public static TextWriter output = TextWriter.Null;
    /// <summary>
    /// The number of Engine.log entries already written or skipped; Print writes from here to the
    /// end, and Load moves it past what building a scene logs.
    /// </summary>
    static int printed;
    /// <summary>
    /// The screen text last written, so a screen line is printed only when what OnGUI drew or the
    /// set of shown GUITextures changes.
    /// </summary>
    static string shown = "";

    public static void Main(string[] args)
    {
        output = Console.Out;
        // A fixed seed, so the same input gives the same log on every run.
        UnityEngine.Random.seed = 1;
        // The first argument picks the scene; the string "0" or "load_level", or any word but
        // "menu", builds the level.
        Load(args.Length > 0 ? args[0] : "menu");
        // One frame before any input, so each script's Start runs and the first screen is printed.
        Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Commands are words split on spaces; a blank line gives no words and is skipped
            // below.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Numbers are read with the invariant culture, so "0.5" parses the same on any
            // machine; F is only called inside a branch, after the length check.
            float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
            if (w.Length == 0) continue;
            else if (w[0] == "tap") Tap(F(1), F(2));
            else if (w[0] == "hold") Hold(F(1), F(2), F(3));
            else if (w[0] == "key") Key(w[1]);
            else if (w[0] == "wait") Run(F(1));
            else if (w[0] == "goto") GameObject.Find("Player").transform.position = new Vector3(F(1), F(2), F(3));
            else if (w[0] == "send") GameObject.Find(w[1])?.SendMessage(w[2], w.Length > 3 ? Value(w[3]) : null);
            else output.WriteLine("unknown command: " + line);
            // Each Frame already prints, but goto and send run no frame, so this prints what a
            // sent message logs or changes at once.
            Print();
        }
    }

    /// <summary>
    /// int is tried before float, so "3" passes an int and "3.5" a float; "true" and "false" become
    /// bools, "red" and "green" Colors, and any other word stays a string. Engine.Call logs an
    /// error when the type does not fit the receiving method.
    /// </summary>
    static object Value(string word) =>
        int.TryParse(word, out int i) ? i
        : float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f
        : word == "true" || word == "false" ? word == "true"
        : word == "red" ? Color.red : word == "green" ? Color.green : (object)word;

    static void Print()
    {
        // Writes only the entries added since the last call.
        for (; printed < Engine.log.Count; printed++) output.WriteLine(Engine.log[printed]);
        string screen = string.Join("  ", Engine.screen);
        // Stamped with the game time; after 25 frames of 0.05 seconds it reads 1.25.
        if (screen != shown) output.WriteLine($"{Time.time:0.00} screen: {screen}");
        shown = screen;
    }

    // Builds a scene by name or index: "menu" (0), else the level "load_level" (1).
    public static void Load(object level)
    {
        // Writes what the old scene logged first, because setting printed below would skip any
        // entry still unwritten.
        Print();
        Engine.Clear();
        // Dropping the request here keeps Frame from building the same level again after the next
        // frame.
        Application.levelToLoad = null;
        // The pattern tests the boxed value, so the int 0 and the string "menu" match, but the
        // string "0" does not.
        Application.loadedLevel = level is "menu" or 0 ? 0 : 1;
        if (Application.loadedLevel == 0) Menu();
        else Level();
        printed = Engine.log.Count; // what building the scene logs is not shown
    }

    // One frame, then the level that a script asked for is loaded.
    public static void Frame()
    {
        Engine.Frame(Step);
        // A LoadLevel call only records the level, so the whole frame still runs in the old scene
        // before the new one is built here.
        if (Application.levelToLoad != null) Load(Application.levelToLoad);
        Print();
    }

    public static void Run(float seconds)
    {
        // The duration is rounded to whole steps: wait 1 runs 20 frames, wait 0.02 runs none.
        for (int i = 0; i < Math.Round(seconds / Step); i++) Frame();
    }

    static void Touch(float x, float y, TouchPhase phase)
    {
        Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
        Frame();
        // The touch lasts exactly one frame; later frames see no touch.
        Input.touches = new Touch[0];
    }

    public static void Tap(float x, float y)
    {
        Touch(x, y, TouchPhase.Began);
        // GUI.Button reacts only to Began, and Player_Fire fires on any phase but Ended or
        // Canceled, so a tap on Fire can shoot only in its first frame.
        Touch(x, y, TouchPhase.Ended);
    }

    public static void Hold(float x, float y, float seconds)
    {
        Touch(x, y, TouchPhase.Began);
        // Starts at 1 because the Began frame counts: hold for 1 second gives one Began, 19
        // Stationary and one Ended frame, 21 in all.
        for (int i = 1; i < Math.Round(seconds / Step); i++) Touch(x, y, TouchPhase.Stationary);
        Touch(x, y, TouchPhase.Ended);
    }

    public static void Key(string name)
    {
        Input.keys.Add(name);
        Frame();
        // The key is down for exactly one frame, the only one in which Input.GetKey sees it.
        Input.keys.Clear();
    }

    static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        GameObject g = new GameObject(name) { tag = tag };
        // The parent is set before the position, so x, y and z are local to the parent when one is
        // given.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static GameObject Prefab(GameObject g)
    {
        // The object stays out of the scene, so only copies made by Instantiate run its scripts.
        Engine.Prefab(g);
        return g;
    }

    static SphereCollider Sphere(GameObject g, float radius, bool trigger = false)
    {
        SphereCollider c = g.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// Every clip lasts one second, so AudioSource.isPlaying stays true for one second after Play.
    /// </summary>
    static AudioClip Sound(string name) => new AudioClip(name, 1);

    static AudioClip[] Sounds(string name) => new[] { Sound(name) };

    /// <summary>
    /// With no name the source has a null clip, and its Play does nothing until a script assigns
    /// one.
    /// </summary>
    static void Audio(GameObject g, string clip = null) => g.AddComponent<AudioSource>().clip = clip == null ? null : Sound(clip);

    static void Clips(GameObject g, params string[] names)
    {
        Animation a = g.AddComponent<Animation>();
        // Each clip lasts 0.5 seconds and is stored under its own name, the name scripts pass to
        // CrossFade or the indexer.
        foreach (string name in names) a.AddClip(new AnimationClip(name, 0.5f), name);
    }

    static Renderer Shape(string name, GameObject parent = null, bool shown = true)
    {
        Renderer r = Make(name, parent: parent).AddComponent<Renderer>();
        // Hiding logs a "hidden" entry, which Load skips when it builds the scene.
        r.enabled = shown;
        return r;
    }

    // A blood splash, spark or stain that cleans itself up.
    static GameObject Effect(string name)
    {
        GameObject g = Prefab(Make(name));
        g.AddComponent<Destroy_RD>();
        return g;
    }

    static void Menu()
    {
        GameObject camera = Make("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        Audio(camera);
        camera.AddComponent<shoot_ray>();
        string[] items = { "newgame", "help", "resume", "quit" };
        // Four spheres of radius 0.8, ten units ahead of the camera, at y 3, 1, -1 and -3.
        for (int i = 0; i < items.Length; i++) Sphere(Make(items[i], y: 3 - 2 * i, z: 10), 0.8f);
    }

    static void Level()
    {
        GameObject player = Make("Player", "Player");
        player.AddComponent<AnimationController_1>();
        player.AddComponent<my_MSP>();
        Sphere(player, 0.5f);

        // A child of the player, so goto moves the camera with it.
        GameObject camera = Make("Main Camera", "MainCamera", 0, 0.3f, 0, player);
        camera.AddComponent<Camera>();
        camera.AddComponent<PauseMenu>();
        camera.AddComponent<game_GUI>();
        camera.AddComponent<quit_script>();
        Audio(camera);
        camera.AddComponent<shoot_ray>().ammo_sound = Sound("ammo");
        camera.AddComponent<Crosshair>().crosshairTexture = new Texture2D(32, 32) { name = "crosshair" };
        Make("weapon_camera", parent: camera);
        Sphere(Make("weapon_indicator", "weapon_indicator", 0.4f, 0.2f, 1, camera), 0.1f);

        GameObject weapon = Make("WEAPON", parent: camera);
        weapon.AddComponent<Player_Fire>();
        // One sparks and one blood prefab, shared by all four guns.
        GameObject sparks = Effect("sparks"), blood = Effect("blood");
        // Child order gives the index that Player_Fire.SelectWeapon counts: machinegun 0, 1_pistol
        // 1, ingram_full 2, shortgun 3.
        foreach (string name in new[] { "machinegun", "1_pistol", "ingram_full", "shortgun" })
        {
            GameObject g = Make(name, "gun", parent: weapon);
            Clips(g, "fire", "reload", "select", "putaway", "cock");
            Audio(g, "shooting");
            MachineGun gun = g.AddComponent<MachineGun>();
            gun.pistol = name == "1_pistol";
            gun.shotgun = name == "shortgun";
            gun.sparks = sparks;
            gun.blood = blood;
            gun.fire = Sound("fire");
            gun.cock = Sound("cock");
            gun.reload = Sound("reload");
            gun.dry_fire = Sound("dry_fire");
            gun.wall_ric = Sound("wall_ric");
            gun.barrel_ric = Sound("barrel_ric");
            gun.muzzleFlash = Shape("muzzle_flash", g, false);
        }

        // In bottom-left pixels from x 680 to 780 and y 20 to 120, so a hold at 700 50 is on the
        // Fire button.
        Make("Fire").AddComponent<GUITexture>().pixelInset = new Rect(680, 20, 100, 100);
        GameObject action = Make("Action_button");
        action.AddComponent<GUITexture>().pixelInset = new Rect(20, 20, 100, 100);
        action.AddComponent<action_button>();
        Sphere(Make("ammo", "ammo", 0.8f, 0.3f, 2.5f), 0.3f);

        GameObject ragdoll = Prefab(Make("ragdoll"));
        Audio(ragdoll);
        Destroy_RD corpse = ragdoll.AddComponent<Destroy_RD>();
        corpse.is_rd = true;
        corpse.die_sound = Sounds("zombie_die");
        corpse.blood_floor = Effect("blood_floor").transform;
        corpse.position_blood = Make("position_blood", parent: ragdoll).transform;

        GameObject zombie = Prefab(Make("zombie", "zombie"));
        Sphere(zombie, 0.6f);
        Audio(zombie);
        Clips(zombie, "walk_fast", "walk_slow", "run1", "crawl", "stand", "zombie_hit", "idle", "running");
        AI_script ai = zombie.AddComponent<AI_script>();
        ai.attackRate = 1;
        ai.die_zombie = ragdoll.transform;
        ai.zombie_hit = Sounds("zombie_hit");
        ai.run_audio = Sounds("zombie_run");
        ai.walk_audio = Sounds("zombie_walk");
        zombie.AddComponent<AIFollow>();
        zombie.AddComponent<zombie_hit>();
        Make("mixamorig:Spine", parent: Make("mixamorig:Hips", y: 0.9f, parent: zombie));
        Sphere(Make("head", "head", 0, 1.5f, 0, zombie), 0.25f);
        // Engine.Copy remaps only references inside the copied tree, so every climbing clone still
        // points at the zombie prefab itself.
        GameObject climbing = Prefab(Make("zombie_climb"));
        climbing.AddComponent<zombie_climb>().zombie = zombie.transform;

        GameObject finish = Make("trigger_finish", z: -10);
        // Starts off; ac.On_off turns it on when the door opens.
        Sphere(finish, 1, true).enabled = false;
        finish.AddComponent<ac>();
        GameObject ai_main = Make("ai_main");
        ai_main.AddComponent<AI_MAIN>();
        // Spawn points at x -3, 0 and 3, eight units ahead.
        foreach (float x in new[] { -3f, 0, 3 })
            Make("spawn", "instantZombie", x, 0, 8).AddComponent<instant_zombie>().zombie = climbing.transform;

        // Three switches in a row and a decoy; the door opens the finish.
        GameObject main_trigger = Make("main_trigger", x: 10, z: -10);
        Audio(main_trigger);
        main_trigger_js door = main_trigger.AddComponent<main_trigger_js>();
        door.open_door_sound = Sound("open_door");
        door.trigger_finish = finish.transform;
        for (int i = 1; i <= 4; i++)
        {
            // Children are 3 units apart under main_trigger at x 10, so switch_1 to switch_3 sit
            // at world x 13, 16 and 19, and the decoy at 22.
            GameObject s = Make(i < 4 ? "switch_" + i : "decoy", "powbox", 3 * i, 0, 0, main_trigger);
            Sphere(s, 1, true);
            Audio(s);
            s.AddComponent<trigger_quest_object>();
            on_off_script sw = s.AddComponent<on_off_script>();
            sw.index = i;
            // Only the decoy gets fake_on.
            sw.fake_on = i == 4;
            sw.on_off_sound = Sound("switch");
            Shape("blood_int", s, false);
            Shape("lamp", s).gameObject.AddComponent<set_main_color>();
        }

        GameObject panel = Make("player_quest_object");
        panel.AddComponent<player_quest_script>().is_object = true;
        Shape("quest_key", panel, false);
        // Its tag is what main_quest_script counts; the switches wake only once no object with
        // this tag is left.
        GameObject key = Make("quest_key", "quest_object", -10);
        Sphere(key, 1, true);
        key.AddComponent<trigger_quest_object>();
        GameObject main_quest = Make("main_quest", x: -10, z: -10);
        Sphere(main_quest, 1, true);
        main_quest.AddComponent<trigger_quest_object>();
        main_quest.AddComponent<main_quest_script>();

        GameObject barrel = Make("barrel", "barrel", -20, 0.3f, 5);
        Sphere(barrel, 0.5f);
        barrel.AddComponent<Rigidbody>();
        Sphere(Make("wall", "wall", 20, 0.3f, 5), 1);
        GameObject shell = Make("shell", y: 1);
        shell.AddComponent<Rigidbody>();
        shell.AddComponent<add_force>();

        Shape("flash", shown: false).gameObject.AddComponent<flash_gun>();
        GameObject complete = Make("level_complete");
        Audio(complete, "level_complete");
        complete.AddComponent<level_complete>();
        Shape("color_box").gameObject.AddComponent<set_color>();
        Make("audio").AddComponent<audio_script>();
    }
}
