/*
 * Builds the level in code and runs scripted rounds on it, printing what the characters, doors,
 * timer and board do. Build creates the objects and fills the static fields, setting script fields
 * through reflection as the inspector would. Load registers Build, so every load of the scene
 * rebuilds the objects, a restart included. Play, Hold and Touch drive frames, keys and trigger
 * messages. server must be set before Load, as Build hands it to the leaderboard.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

// Does the engine's part: lays out the level and plays a round for each name given.
public static class Level
{
    /// <summary>
    /// One frame's time, so 64 frames make a second.
    /// </summary>
    public const float step = 1 / 64f;
    public static string server;
    /// <summary>
    /// Reassigned by every load, so references taken before a reload point at destroyed objects.
    /// </summary>
    public static GameObject peepee, body, poopoo, coin, lastCoin, hazard, goal, lever, door, trapdoor, follower, nameEntry;
    public static TMP_Text time, board;
    public static TimeWizard wizard;
    public static Leaderboards leaderboards;

    // Sets a field as the inspector does.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);

    static GameObject Make(float x, float y, string tag = null)
    {
        var made = new GameObject { tag = tag };
        made.transform.position = new Vector3(x, y);
        made.AddComponent<BoxCollider2D>();
        return made;
    }

    /// <summary>
    /// Adds a body, a Collector keyed to the coin and hazard tags that Build uses, and the movement
    /// script T; the mask 1 &lt;&lt; 6 = 64 selects layer 6, which is the ground's layer.
    /// </summary>
    static T Character<T>(GameObject character) where T : MonoBehaviour, new()
    {
        character.AddComponent<Rigidbody2D>();
        var collector = character.AddComponent<Collector>();
        collector.collectTag = "coin";
        collector.badTag = "bad";
        var movement = character.AddComponent<T>();
        Set(movement, "hopForce", 5f);
        Set(movement, "gaund", new LayerMask { value = 1 << 6 });
        return movement;
    }

    static void Build()
    {
        var ground = Make(0, 0);
        ground.layer = 6;
        ground.GetComponent<BoxCollider2D>().size = new Vector2(40, 1);
        peepee = Make(0, 1);
        peepee.AddComponent<Animator>();
        Character<peepeeMovement>(peepee).peespeed = 10;
        // poopoo's Animator is on its parent body, which is where the hazard round reads it.
        body = new GameObject();
        body.AddComponent<Animator>();
        poopoo = new GameObject();
        poopoo.transform.position = new Vector3(3, 1);
        poopoo.transform.parent = body.transform;
        poopoo.AddComponent<CapsuleCollider2D>();
        Character<poopooMovement>(poopoo).poopspeed = 8;

        coin = Make(6, 1, "coin");
        lastCoin = Make(9, 1, "coin");
        hazard = Make(12, 1, "bad");
        goal = Make(15, 1, "anal");
        lever = Make(4, 1);
        lever.AddComponent<HingeJoint2D>();
        door = Make(5, 2);
        door.transform.localScale = new Vector3(1, 4, 1);
        lever.AddComponent<pikachu>().door = door.AddComponent<HledaSeDory>();
        trapdoor = Make(8, 3);
        trapdoor.transform.localScale = new Vector3(4, 1, 1);
        // Marked horizontal, the trapdoor shrinks along x where the door shrinks along y.
        trapdoor.AddComponent<HledaSeDory>().horizontal = true;
        follower = Make(-5, 5);
        follower.AddComponent<Attract>();

        time = new GameObject().AddComponent<TMP_Text>();
        nameEntry = new GameObject();
        nameEntry.AddComponent<TMP_InputField>();
        nameEntry.SetActive(false);
        wizard = new GameObject().AddComponent<TimeWizard>();
        Set(wizard, "txt", time);
        wizard.UI = nameEntry;
        leaderboards = new GameObject().AddComponent<Leaderboards>();
        leaderboards.txt = board = new GameObject().AddComponent<TMP_Text>();
        leaderboards.server = server;
    }

    public static void Load()
    {
        SceneManager.Register("Level", Build);
        SceneManager.LoadScene("Level");
    }

    public static void Play(int frames)
    {
        for (int i = 0; i < frames; i++) MonoBehaviour.Frame(step);
    }

    /// <summary>
    /// The press at once fires the performed event of each enabled action bound to that key, while
    /// a key read each frame counts only during the frames played; with frames 0, as for hops, only
    /// the event sees it.
    /// </summary>
    public static void Hold(string key, int frames = 0)
    {
        InputAction.Press("<Keyboard>/" + key);
        Play(frames);
        InputAction.Release("<Keyboard>/" + key);
    }

    /// <summary>
    /// Sends the message with no overlap test, passing the other object's first Collider2D.
    /// </summary>
    public static void Touch(GameObject character, GameObject other, string message = "OnTriggerEnter2D") =>
        character.SendMessage(message, other.GetComponent<Collider2D>());

    public static Vector2 Velocity(GameObject character) => character.GetComponent<Rigidbody2D>().velocity;

    public static void Main(string[] names)
    {
        server = new LeaderboardServer().address;
        Load();
        // The scene loads once; each later round starts from the state the previous ConfirmName
        // left.
        foreach (var name in names)
        {
            Console.WriteLine($"-- round of \"{name}\"");
            Play(1);
            Hold("d", 8);
            Hold("leftArrow", 8);
            Hold("w");
            Hold("upArrow");
            Console.WriteLine($"run, hop: peepee {Velocity(peepee)}, poopoo {Velocity(poopoo)}");
            // At y 4, peepee is far above the floor's top at 0.5, so this press tests a hop in the
            // air.
            peepee.transform.position = new Vector3(0, 4);
            Hold("w");
            Console.WriteLine($"hop in the air: peepee {Velocity(peepee)}");
            Play(32);
            Console.WriteLine($"follower at {follower.transform.position}, peepee at {peepee.transform.position}");
            lever.GetComponent<HingeJoint2D>().jointAngle = 75;
            trapdoor.GetComponent<HledaSeDory>().SwitchOpen();
            Play(128);
            Console.WriteLine($"lever: door {door.transform.position} {door.transform.localScale}, trapdoor {trapdoor.transform.position} {trapdoor.transform.localScale}");
            Touch(peepee, hazard);
            Touch(poopoo, hazard);
            Console.WriteLine($"hazard: triggers {peepee.GetComponent<Animator>().trigger}, {body.GetComponent<Animator>().trigger}");
            peepee.GetComponent<Collector>().Restart();
            Play(128);
            Console.WriteLine($"Restart: trigger {peepee.GetComponent<Animator>().trigger ?? "none"}, timer {time.text}");
            // After the first coin one is left, and the goal leaves peepee shown; after the last,
            // both are at the goal.
            foreach (var taken in new[] { coin, lastCoin })
            {
                Touch(peepee, taken);
                Touch(peepee, goal, "OnTriggerStay2D");
                Touch(poopoo, goal, "OnTriggerStay2D");
                Console.WriteLine($"{GameObject.FindGameObjectsWithTag("coin").Length} coins left, goal: peepee shown {peepee.activeSelf}, poopoo {poopoo.activeSelf}, timer {time.text}, name entry {nameEntry.activeSelf}");
            }
            // The board changes only as frames play, hence one frame before printing it.
            Play(1);
            Console.WriteLine("board a frame later:\n\t" + board.text);
            nameEntry.GetComponent<TMP_InputField>().text = name;
            wizard.ConfirmName(nameEntry.GetComponent<TMP_InputField>());
        }
    }
}
