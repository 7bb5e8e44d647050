// The start: the host's part that Unity plays, with the scenes made in code and stdin as the keyboard.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Originals that the spawner is given in each Level. After the first load they are no longer
    /// in Engine.objects, so they get no Awake, Start, Update or trigger messages themselves; only
    /// their clones do.
    /// </summary>
    static GameObject[] pool;
    /// <summary>
    /// The last screen text printed. Step compares against it so it prints only when the text
    /// changes.
    /// </summary>
    static string shown;

    public static void Main()
    {
        Start();
        // Each stdin line is one Step. The loop ends when ReadLine returns null at the end of
        // input.
        for (string line; (line = Console.ReadLine()) != null;)
            Step(line);
    }

    public static void Start()
    {
        // Removes objects left from an earlier Start, so each call, as each test makes, begins
        // with an empty world.
        Engine.objects.Clear();
        // The array index is the build index: LoadScene(0) runs Menu and LoadScene(1) runs Level.
        Engine.scenes = new Action[] { Menu, Level };
        // These statics may be left changed by an earlier run, so they are reset here.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        // Made before the first load, which takes them out of the scene: a key item and a plain one.
        pool = new[] { Make("McGuffin", 0, typeof(Collider2D)), Make("Coin", 0, typeof(Collider2D)) };
        pool[0].AddComponent<Collectable>().mcGuffin = true;
        pool[1].AddComponent<Collectable>();
        // LoadScene only sets Engine.pending. The following Step("") runs one frame, so the menu
        // is built, awoken and started before Start returns.
        SceneManager.LoadScene(0);
        Step("");
    }

    // The words of a frame's keys, and a number at the end to repeat it.
    public static void Step(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // If the last word parses as an int it is the frame count; otherwise the count is 1.
        // "right 30" holds right for 30 frames, and " 110" gives words ["110"], so 110 frames with
        // no keys. A count of 0 or below runs no frame at all.
        for (int i = int.TryParse(words.LastOrDefault(), out int frames) ? frames : 1; i > 0; i--)
        {
            foreach (var word in words)
            {
                // Frame clears Input after every frame, so the keys are set again in each repeated
                // frame. "right up" sets both Horizontal and Vertical to 1, while "left" or "down"
                // gives -1.
                if (word is "left" or "right" or "up" or "down")
                    Input.axes[word is "left" or "right" ? "Horizontal" : "Vertical"] = word is "left" or "down" ? -1 : 1;
                if (word == "esc")
                    Input.keys.Add(KeyCode.Escape);
                // Calls SwitchScene(1) on the first active ChangeScene. It does nothing when none
                // is active, as in the Level.
                if (word == "play")
                    Object.FindObjectsOfType<ChangeScene>().FirstOrDefault()?.SwitchScene(1);
                // Acts only while a GameManager exists and its pauseCanvas is active.
                if (word == "continue" && Object.FindObjectsOfType<GameManager>().FirstOrDefault() is GameManager gm && gm.pauseCanvas.activeSelf)
                    gm.ContinueGame();
            }
            Engine.Frame();
            // Reads the screen after the frame, so what is printed reflects that frame's Update.
            if (Screen() != shown)
                Console.WriteLine(shown = Screen());
        }
    }

    /// <summary>
    /// Active Text components in creation order, with blank ones left out. The fresh menu gives
    /// "Play", and after a game it gives e.g. "Last score: 13 | High score: 13 | Play".
    /// </summary>
    public static string Screen() => string.Join(" | ", Object.FindObjectsOfType<Text>().Select(t => t.text).Where(t => !string.IsNullOrWhiteSpace(t)));

    /// <summary>
    /// The constructor adds the object to Engine.objects. Components are added in order with no
    /// Awake, which Frame sends once the whole scene is built.
    /// </summary>
    static GameObject Make(string name, float x, params Type[] components)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, 0);
        Array.ForEach(components, type => o.AddComponent(type));
        return o;
    }

    /// <summary>
    /// Parenting matters: Destroy and the kept-across-load check both go by Under, so labels follow
    /// their parent.
    /// </summary>
    static Text Label(string text, Transform parent = null)
    {
        var label = Make(text, 0).AddComponent<Text>();
        label.text = text;
        label.transform.parent = parent;
        return label;
    }

    static void Menu()
    {
        var gm = Make("GameController", 0).AddComponent<GameManager>();
        gm.gameObject.tag = "GameController";
        gm.scores = new List<int>();
        // A single space counts as blank, so Screen hides these labels until their text is set.
        gm.scoreText = Label(" ", gm.transform);
        gm.mcGuffinsText = Label(" ", gm.transform);
        gm.pauseCanvas = Label("Paused", gm.transform).gameObject;
        foreach (var entry in new[] { "Last score: ", "High score: " })
        {
            var ui = Label(entry).gameObject.AddComponent<ScoreMenuUI>();
            ui.text = ui.GetComponent<Text>();
            // True only for the "High score: " entry.
            ui.highScore = entry.StartsWith("High");
        }
        Label("Play").gameObject.AddComponent<ChangeScene>();
    }

    // On a line: holding right takes the items, passes the lock and reaches the exit.
    static void Level()
    {
        // Positions on the x line: player 0, spawn points 2, 3 and 4, lock 5, exit 7, enemy -5.
        var levelLock = Make("Lock", 5, typeof(Collider2D)).AddComponent<LevelLock>();
        levelLock.sfx = Make("Unlock", 0).AddComponent<AudioSource>();
        levelLock.sfx.clip = new AudioClip { name = "unlock" };
        var spawner = Make("Spawner", 0).AddComponent<ObjectSpawner>();
        // The spawn points are one apart, and trigger range is distance < 1, so a player standing
        // on one item is not touching its neighbours.
        spawner.spawnPoints = new[] { 2, 3, 4 }.Select(x => Make("Spawn point", x).transform).ToArray();
        spawner.objectPool = pool;
        Make("Exit", 7, typeof(LevelExit), typeof(Collider2D));
        // The player is the only Rigidbody2D in the Level. Engine.Triggers needs one in a pair, so
        // only pairs with the player can trigger.
        var player = Make("Player", 0, typeof(Rigidbody2D), typeof(Collider2D), typeof(Collect), typeof(GetCaught));
        // Inspector-like values can be set here because Awake comes after the whole scene function
        // has run.
        player.AddComponent<Move>().speed = 20;
        var follow = Make("Enemy", -5, typeof(Collider2D)).AddComponent<FollowTarget>();
        (follow.follow, follow.speed, follow.target) = (true, 2, player.transform);
        var music = Make("Music", 0, typeof(AudioSource)).AddComponent<RandomizeAudio>();
        music.AS = music.GetComponent<AudioSource>();
        music.Audios = new[] { new AudioClip { name = "theme A" }, new AudioClip { name = "theme B" } };
    }
}
