/*
 * Builds the menu and level scenes in code and turns each typed line into input state and engine
 * frames. Start registers a builder per build index, loads index 0 and runs one frame so the new
 * behaviours get Start. Command maps a line to a case, sets or presses input, then steps
 * Engine.RunFrame once or N times. The level builder fills script fields through Set, by
 * reflection, as the inspector would.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the engine's part: builds the scenes in code and feeds typed commands to the frame loop.
Example.Start();
string line;
while ((line = Console.ReadLine()) != null) Example.Command(line);

public static class Example
{
    public static void Start()
    {
        SceneManager.Register(0, BuildMenu);
        SceneManager.Register(1, BuildLevel);
        // No frame is running here, so the menu is built at once, not at a frame's end.
        SceneManager.LoadScene(0);
        Engine.RunFrame();
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 0;
        bool counted = words.Length == 2 && int.TryParse(words[1], out frames);
        // The key is the single word, or the first word plus " N" when there are exactly two words
        // and the second parses as an int: "right 10" gives "right N" with frames 10, while "right
        // ten" or "click 3" fall to the help text.
        switch (words.Length == 1 ? words[0] : counted ? words[0] + " N" : "")
        {
            case "click":
                // With no StartButton in the scene nothing is clicked, yet the frame still runs.
                GameObject.Find("StartButton")?.GetComponent<Button>().onClick.Invoke();
                Engine.RunFrame();
                break;
            case "right N": Hold(1, frames); break;
            case "left N": Hold(-1, frames); break;
            case "wait N": Hold(0, frames); break;
            case "jump":
                // Input.NextFrame at the start of the next frame makes the press down for that
                // frame only.
                Input.PressButton("Jump");
                Engine.RunFrame();
                break;
            case "look":
                foreach (var o in SceneManager.GetActiveScene().GetRootGameObjects())
                    Console.WriteLine(FormattableString.Invariant($"{o.name} {o.transform.position.x:F2} {o.transform.position.y:F2}"));
                break;
            default:
                Console.WriteLine("Commands: click, right N, left N, wait N, jump, look");
                break;
        }
    }

    static void Hold(float axis, int frames)
    {
        // An N of 0 or less runs no frame; the axis is back at 0 either way.
        Input.SetAxisRaw("Horizontal", axis);
        for (int i = 0; i < frames; i++) Engine.RunFrame();
        Input.SetAxisRaw("Horizontal", 0);
    }

    static void BuildMenu()
    {
        var startButton = new GameObject("StartButton");
        var menu = startButton.AddComponent<Menu>();
        menu.startButton = startButton.AddComponent<Button>();
        menu.levelToLoad = 1;
    }

    static void BuildLevel()
    {
        var manager = new GameObject("Manager").AddComponent<Manager>();
        // The 1 × 1 box centred at y 0.5 has its bottom at 0, which is the top of the Ground box
        // centred at y −0.5, so the player starts standing.
        var player = Seen(new GameObject("Player"), 0, 0.5f);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        var controller = player.AddComponent<PlayerController>();
        Set(controller, "speed", 5f);
        Set(controller, "jumpForce", 8f);
        Set(controller, "raycastDistance", 0.1f);
        // Ground is index 1 in the stub's layer list, so the mask value is 1 << 1 = 2.
        Set(controller, "raycastLayerMask", new LayerMask { value = 1 << LayerMask.NameToLayer("Ground") });
        controller.playerJump = new AudioClip { name = "jump" };
        controller.playerWalk = new AudioClip { name = "walk" };
        Seen(new GameObject("Ground"), 10, -0.5f, "Ground", 30);
        manager.wBehavior = Kinematic(Seen(new GameObject("Water"), 10, -8, "Obstacle", 40, 2)).AddComponent<WaterBehavior>();
        manager.wBehavior.speed = 1;
        Set(Kinematic(Seen(new GameObject("UpDownBlock"), -3, 0, "Ground")).AddComponent<UpDownBlock>(), "speed", 1f);
        Set(Kinematic(Seen(new GameObject("LeftRightBlock"), 0, 3, "Ground")).AddComponent<LeftRightBlock>(), "speed", 1f);
        var spawn = new GameObject("MissileSpawn").AddComponent<MissileSpawn>();
        spawn.transform.position = new Vector3(-12, 0.5f, 0);
        spawn.spawnDelay = 2;
        spawn.spawnPoint = spawn.transform;
        // A prefab gets no messages or contacts; its Instantiate copies, named Missile(Clone), do.
        spawn.missileGO = Kinematic(Seen(GameObject.CreatePrefab("Missile"), 0, 0, "Obstacle", 0.5f, 0.2f));
        spawn.missileGO.AddComponent<Missile>().speed = 10;
        Trap<EnemyTrigger>("Trap", 4, Enemy("Enemy0", 0, 6));
        Trap<EnemyTrigger1>("Trap1", 6, Enemy("Enemy1", 3, 20));
        Trap<EnemyTrigger2>("Trap2", 8, Enemy("Enemy2", 3, 10));
        Seen(new GameObject("Gate"), 10, 0.5f).AddComponent<DestroyItSelf>().destroyGO = Seen(new GameObject("Bridge"), 10, 3, "Ground");
        Seen(new GameObject("Exit"), 14, 0.5f).AddComponent<LoadScene>().levelToLoad = 0;
    }

    // An object that a player sees: a blank sprite, and a box centred on it.
    static GameObject Seen(GameObject o, float x, float y, string layer = "Default", float width = 1, float height = 1)
    {
        o.transform.position = new Vector3(x, y, 0);
        o.layer = LayerMask.NameToLayer(layer);
        o.AddComponent<SpriteRenderer>();
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return o;
    }

    /// <summary>
    /// A kinematic body does not fall, but having a body lets the box get contact messages, which
    /// Physics2D.Step skips when neither side has one.
    /// </summary>
    static GameObject Kinematic(GameObject o)
    {
        o.AddComponent<Rigidbody2D>().isKinematic = true;
        return o;
    }

    static GameObject Enemy(string name, float x, float y)
    {
        var enemy = Seen(new GameObject(name), x, y);
        enemy.tag = "Enemy";
        return enemy;
    }

    static void Trap<T>(string name, float x, GameObject enemy) where T : Component, new()
    {
        var trap = new GameObject(name);
        trap.transform.position = new Vector3(x, 0.5f, 0);
        trap.AddComponent<BoxCollider2D>().isTrigger = true;
        // GetField looks for a field named Enemy on T, so each trigger type needs one; a missing
        // field makes GetField return null and this call throw.
        Set(trap.AddComponent<T>(), "Enemy", enemy);
    }

    // Fills a serialized field, as the inspector does.
    static void Set(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
}
