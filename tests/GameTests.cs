using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so that the tests, sharing the stand-in's static state, run one at a time.
public class GameTests
{
    /// <summary>
    /// Collects "sound: ..." lines from AudioSource.Play as well as the screen lines Step prints.
    /// </summary>
    StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Program.Start();
    }

    static T[] All<T>() => UnityEngine.Object.FindObjectsOfType<T>();
    static T Find<T>() => All<T>().First();
    /// <summary>
    /// Move is added only to the player in Level, so this finds the player there.
    /// </summary>
    static Transform Player => Find<Move>().transform;

    /// <summary>
    /// The distance becomes 0 &lt; 1, so the next frame's Triggers fires, but only while timeScale
    /// &gt; 0.
    /// </summary>
    static void Touch(Component thing)
    {
        Player.position = thing.transform.position;
        Program.Step("");
    }

    // More of a scene's set-up, after the example's own and before Awake.
    static void AfterScene(int scene, Action more)
    {
        // The original is captured first so the wrapper does not call itself. Program.Start
        // rebuilds Engine.scenes, so the change lasts only until the next test.
        var made = Engine.scenes[scene];
        Engine.scenes[scene] = () => { made(); more(); };
    }

    [Fact]
    public void PlayThroughCollectsOpensTheLockExitsAndIsCaughtToTheMenu()
    {
        var gm = Find<GameManager>();
        Program.Step("play");
        var music = Find<RandomizeAudio>();
        Assert.Contains(music.AS.clip, music.Audios);
        Assert.Contains("sound: " + music.AS.clip.name, output.ToString());
        var items = All<Collectable>();
        Assert.Equal(Find<ObjectSpawner>().spawnPoints, items.Select(i => i.transform.parent));
        Assert.Equal("Score: 0 | McGuffins: " + items.Count(i => i.mcGuffin), Program.Screen());
        Program.Step("right 30");
        Assert.Empty(All<Collectable>());
        Assert.Empty(All<LevelLock>());
        Assert.Equal("Score: 3 | McGuffins: 0", Program.Screen());
        Assert.Contains("sound: unlock", output.ToString());
        Program.Step("right 9");
        Assert.Equal(13, gm.score);
        // 110 frames with no keys held.
        Program.Step(" 110");
        Assert.Same(gm, Assert.Single(All<GameManager>()));
        Assert.Equal(new[] { 13 }, gm.scores);
        Assert.Equal((0, 0), (gm.score, gm.mcGuffins));
        Assert.Equal("Last score: 13 | High score: 13 | Play", Program.Screen());
    }

    [Fact]
    public void MoveIsNoHarderDiagonally()
    {
        Program.Step("play");
        Program.Step("right up");
        var velocity = Find<Rigidbody2D>().velocity;
        Assert.Equal(velocity.x, velocity.y);
        // With the example's speed 20, one frame is expected to give 20 × 0.02 = 0.4, to 4
        // decimals, with x equal to y.
        Assert.Equal(Find<Move>().speed * 0.02f, velocity.magnitude, 4);
    }

    [Fact]
    public void PauseStopsTheChasePhysicsAndTriggersUntilContinue()
    {
        Program.Step("play");
        Program.Step("right 5");
        Program.Step("esc");
        var enemy = Find<FollowTarget>();
        var at = enemy.transform.position;
        var item = Find<Collectable>();
        // Expects the player, the enemy and the item to stay as they are for 10 paused frames, and
        // the item to stay active.
        Player.position = item.transform.position;
        Program.Step(" 10");
        Assert.Equal((at, item.transform.position), (enemy.transform.position, Player.position));
        Assert.True(item.gameObject.activeSelf);
        Assert.EndsWith("Paused", Program.Screen());
        Program.Step("continue");
        // After one resumed frame, the enemy is expected to move 2 × 0.02 = 0.04 along x.
        Assert.Equal(at.x + enemy.speed * 0.02f, enemy.transform.position.x, 4);
        Assert.NotEqual(item.transform.position, Player.position);
        Assert.DoesNotContain("Paused", Program.Screen());
    }

    [Fact]
    public void CollectAndCaughtIgnoreWhatTheyAreNotFor()
    {
        Program.Step("play");
        var item = Find<Collectable>();
        // The enemy has no Rigidbody2D and neither has the item, so Triggers never pairs them.
        // Only the player's touch on the exit can count.
        Find<FollowTarget>().transform.position = item.transform.position;
        Touch(Find<LevelExit>());
        Assert.True(item.gameObject.activeSelf);
        var gm = Find<GameManager>();
        // Expects a score of 10, no finished game recorded, and the Level still active.
        Assert.Equal((10, 0, 1), (gm.score, gm.scores.Count, SceneManager.GetActiveScene().buildIndex));
    }

    [Fact]
    public void LockOpensOnTheLastKeyAndIsSilentWhenItsSoundIsOff()
    {
        AfterScene(1, () =>
        {
            var spawner = Find<ObjectSpawner>();
            // Keeps only the McGuffin originals, so every spawned item is a key.
            spawner.objectPool = spawner.objectPool.Where(p => p.GetComponent<Collectable>().mcGuffin).ToArray();
        });
        Program.Step("play");
        var levelLock = Find<LevelLock>();
        // Turns off the unlock sound's object before any key is taken.
        levelLock.sfx.gameObject.SetActive(false);
        foreach (var item in All<Collectable>())
        {
            Assert.True(levelLock.gameObject.activeSelf);
            Touch(item);
        }
        Assert.False(levelLock.gameObject.activeSelf);
        Assert.DoesNotContain("sound: unlock", output.ToString());
    }

    [Fact]
    public void ScoreMenuShowsLastAndHighestOnceGamesEnd()
    {
        // At the start no score has been written yet, so only the Play label shows.
        Assert.Equal("Play", Program.Screen());
        Program.Step("play");
        Program.Step("right 30");
        Program.Step(" 150");
        Program.Step("play");
        Program.Step(" 110");
        Assert.Equal("Last score: 0 | High score: 13 | Play", Program.Screen());
        // The last ScoreMenuUI is the high-score one, made second in Menu. The change applies to
        // every later menu load in this test.
        AfterScene(0, () => All<ScoreMenuUI>().Last().displayScore = 20);
        Program.Step("play");
        Program.Step(" 110");
        Assert.Equal("Last score: 0 | High score: 20 | Play", Program.Screen());
    }
}
