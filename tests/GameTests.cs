using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests, which share the engine's state, run one at a time.
public class GameTests
{
    // The example's scene "Test", before its first frame.
    private static PlayerController Play()
    {
        // LoadScene looks its loader up in a dictionary, so the name must be registered first;
        // registering again only replaces the loader.
        Scenes.Register();
        SceneManager.LoadScene("Test");
        // No frame has run, so no script has had Awake or Start yet.
        return GameObject.Find("player").GetComponent<PlayerController>();
    }

    // The example's scene "Test" with LogCopy and its spawners off, so that only the wood that a test
    // lays is there.
    private static PlayerController Calm()
    {
        PlayerController player = Play();
        // Deactivating the objects is enough: Send skips inactive objects, and FindObjectsOfType,
        // Find and the trigger step ignore them too.
        foreach (MonoBehaviour part in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s is LogCopy || s is LogGenerator || s is LogGeneratorRight))
        {
            part.gameObject.SetActive(false);
        }
        return player;
    }

    // A new scene with nothing in it.
    private static void Empty()
    {
        Time.timeScale = 1;
        // A loader that does nothing leaves the scene empty after LoadScene clears it.
        SceneManager.Register("Empty", () => { });
        SceneManager.LoadScene("Empty");
    }

    private static void FrameUntil(System.Func<bool> done)
    {
        // At most 120 frames, about two seconds at the default 60; if done never holds, the loop
        // just stops and the assertions after it fail.
        for (int i = 0; i < 120 && !done(); i++)
        {
            Engine.Frame();
        }
    }

    private static string Score()
    {
        // Single throws unless exactly one active object carries a Text.
        return Object.FindObjectsOfType<Text>().Single().text;
    }

    [Fact]
    public void SpaceJumpsTheDistanceUpAtTheSpeed()
    {
        PlayerController player = Calm();
        // Wood two units above the player's start at -4, which is the jumpDistance of 2 that
        // Scenes.Test sets.
        Scenes.Wood("log", 0, -2);
        // A first frame runs Awake and Start before the key is pressed.
        Engine.Frame();
        Input.Press(KeyCode.Space);
        Engine.Frame();
        Assert.True(player.GetComponent<Animator>().GetBool("Jump"));
        // One frame of jumping moves the player up by jumpSpeed times deltaTime: at 10 and a 1/60
        // s frame, -4 + 0.167 = -3.833.
        Assert.Equal(-4 + player.jumpSpeed * Time.deltaTime, player.transform.position.y, 4);
        // Twenty frames at 10 units per second cover about 3.3 units, more than the 2-unit jump,
        // so the player has landed.
        Engine.Frame(20);
        Assert.Equal(0, player.transform.position.x);
        Assert.Equal(-2, player.transform.position.y, 2);
        Assert.False(player.GetComponent<Animator>().GetBool("Jump"));
    }

    [Fact]
    public void PressesDuringAJumpOrItsWaitDoNothing()
    {
        PlayerController player = Calm();
        Scenes.Wood("log", 0, -2);
        // A second log two units higher, so that a later jump has wood to land on.
        Scenes.Wood("log", 0, 0);
        Engine.Frame();
        Input.Press(KeyCode.Space);
        Engine.Frame();
        // A click while rising is ignored.
        Input.PressMouseButton(0);
        FrameUntil(() => player.transform.position.y > -2.001f);
        // The player has just landed, inside the 0.1 s jumpWaitTime, so this click is ignored too.
        Input.PressMouseButton(0);
        Engine.Frame();
        Assert.Equal(-2, player.transform.position.y, 2);
        // Ten frames, about 0.17 s, outlast the 0.1 s wait, so the next click starts a jump.
        Engine.Frame(10);
        Assert.Equal(-2, player.transform.position.y, 2);
        Input.PressMouseButton(0);
        Engine.Frame();
        Assert.True(player.transform.position.y > -1.9f);
    }

    [Fact]
    public void LandingOnWoodScoresRidesTheLogAndSpeedsUpLaterLogs()
    {
        PlayerController player = Calm();
        Transform log = Scenes.Wood("log", 0, -2, typeof(LogController)).transform;
        Engine.Frame();
        Input.Press(KeyCode.Space);
        FrameUntil(() => player.transform.position.y > -2.001f);
        Engine.Frame();
        // The expected text ends in 1 after one landing; the rest is compared as written.
        Assert.Equal("Score\uEEBE1", Score());
        Assert.Same(log, player.transform.parent);
        float x = player.transform.position.x;
        Engine.Frame(5);
        // Riding the log moves the player 0.03 per frame whatever deltaTime is: 5 frames give x +
        // 0.15.
        Assert.Equal(x + 5 * 0.03f, player.transform.position.x, 4);
        Transform later = Scenes.Wood("later", -3, 6, typeof(LogController)).transform;
        Engine.Frame();
        // Before the score a log moved 0.03 a frame; this one, made after it, is expected to move
        // 0.031.
        Assert.Equal(-3 + 0.031f, later.position.x, 4);
        // A log that slides in under the player carries it on when the first log leaves.
        Transform next = Scenes.Wood("next", player.transform.position.x, -2).transform;
        Engine.Frame();
        // Moving the first log away ends its overlap with the player, leaving only the new wood
        // under it.
        log.position = new Vector3(-3, -2, 0);
        Engine.Frame();
        Assert.Same(next, player.transform.parent);
    }

    [Fact]
    public void LandingOnNoWoodEndsTheGame()
    {
        PlayerController player = Calm();
        GameObject panel = player.gameOverText;
        Engine.Frame();
        Input.Press(KeyCode.Space);
        // The jump of 2 units from -4 ends at -2, where this calm scene has no wood.
        Engine.Frame(20);
        Assert.Null(GameObject.Find("player"));
        Assert.True(panel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Scenes.Test made the camera's PostProcessVolume disabled, so this is expected to switch
        // it on.
        Assert.True(Camera.main.GetComponent<PostProcessVolume>().enabled);
    }

    [Fact]
    public void BeingCarriedToTheEdgeEndsTheGame()
    {
        PlayerController player = Calm();
        // The player stands on a log 3.2 units right of the middle; LogController logs drift
        // right, carrying it outward.
        player.transform.position = new Vector3(3.2f, -4, 0);
        Scenes.Wood("log", 3.2f, -4, typeof(LogController));
        Engine.Frame(2);
        Assert.NotNull(GameObject.Find("player"));
        Engine.Frame(5);
        Assert.Null(GameObject.Find("player"));
        Assert.True(player.gameOverText.activeSelf);
    }

    [Fact]
    public void LogsDriftAndAreRemovedPastTheSide()
    {
        Empty();
        // With the player's speedUp at 0.01, one frame is expected to move each log 0.04 outward:
        // 4.4 to 4.44 and -4.4 to -4.44.
        Scenes.Make("player", 0, 0, typeof(PlayerController)).GetComponent<PlayerController>().speedUp = 0.01f;
        Transform left = Scenes.Make("log", 4.4f, 0, typeof(LogController)).transform;
        Transform right = Scenes.Make("log", -4.4f, 0, typeof(LogControllerRight)).transform;
        // Set to -1 so that the check after the frame shows a script setting it; Pace reads the
        // rate again on every frame.
        Application.targetFrameRate = -1;
        Engine.Frame();
        Assert.Equal(4.44f, left.position.x, 4);
        Assert.Equal(-4.44f, right.position.x, 4);
        Assert.Equal(60, Application.targetFrameRate);
        Engine.Frame(2);
        // Two more frames carry both logs past the sides; Destroy takes them out of the scene at
        // the end of the frame.
        Assert.Empty(Object.FindObjectsOfType<LogController>());
        Assert.Empty(Object.FindObjectsOfType<LogControllerRight>());
    }

    [Fact]
    public void SpawnersLayLogsOnShuffledFreeRowsAndRefillThem()
    {
        Play();
        // Waits until the left spawners have laid ten logs and the right ones five, within 120
        // frames.
        FrameUntil(() => Object.FindObjectsOfType<LogController>().Length >= 10 && Object.FindObjectsOfType<LogControllerRight>().Length >= 5);
        Transform[] left = Object.FindObjectsOfType<LogController>().Select(l => l.transform).ToArray();
        float[] rows = { 0, 4, 8, 12, 16 };
        // FindObjectsOfType keeps creation order, so Take(5) gives the first five logs; their rows
        // are 0, 4, 8, 12 and 16 in some order.
        Assert.Equal(rows, left.Take(5).Select(l => l.position.y).OrderBy(y => y));
        float[] refilled = left.Skip(5).Take(5).Select(l => l.position.y).OrderBy(y => y).ToArray();
        // The next five either fill the same rows again or all of them 20 higher.
        Assert.Contains(refilled[0], new[] { 0f, 20f });
        Assert.Equal(rows.Select(y => y + refilled[0]), refilled);
        // Left logs appear at x -4, the logSpawnAtXaxis that Scenes.Spawner sets, and their
        // localScale.x is one of its logLengths.
        Assert.Equal(-4, left.Last().position.x);
        Assert.All(left, l => Assert.Contains(l.localScale.x, new[] { 1.5f, 2f, 2.5f }));
        float[] right = Object.FindObjectsOfType<LogControllerRight>().Take(5).Select(l => l.transform.position.y).OrderBy(y => y).ToArray();
        // The right spawners' rows are the left ones shifted down by 2.
        Assert.Equal(new float[] { -2, 2, 6, 10, 14 }, right);
    }

    [Fact]
    public void EveryEighthJumpRaisesBothSpawnersRowsBy16()
    {
        PlayerController player = Calm();
        // At a speed of 100 and with no wait, a 2-unit jump takes about 0.02 s, so three frames
        // finish each jump.
        player.jumpSpeed = 100;
        player.jumpWaitTime = 0;
        // A column 40 tall around y 10 spans -10 to 30, so every landing finds wood.
        Scenes.Wood("column", 0, 10).transform.localScale = new Vector3(1, 40, 1);
        LogGenerator left = Scenes.Spawner(false).GetComponent<LogGenerator>();
        LogGeneratorRight right = Scenes.Spawner(true).GetComponent<LogGeneratorRight>();
        Engine.Frame();
        for (int jump = 1; jump <= 8; jump++)
        {
            Assert.Equal(0, left.plusYPositions + right.plusYPositions);
            Input.Press(KeyCode.Space);
            Engine.Frame(3);
        }
        // Eight jumps of 2 from -4 end at 12, and only after the eighth has each spawner's row
        // offset become 16.
        Assert.Equal(12, player.transform.position.y, 2);
        Assert.Equal(16, left.plusYPositions);
        Assert.Equal(16, right.plusYPositions);
    }

    [Fact]
    public void LogCopyShowsAndHidesItsGroupsAsThePlayerClimbs()
    {
        Empty();
        LogCopy copy = Scenes.Make("LogCopy", 0, 0, typeof(LogCopy)).GetComponent<LogCopy>();
        copy.Player = Scenes.Make("player", 0, 0);
        string[] names = { "WoodCopy1", "WoodCopy2", "Log1", "Log2", "Log3", "Log4", "WoodCopy3", "WoodCopy4", "WoodCopy5" };
        GameObject[] parts = names.Select(name => Scenes.Make(name, 0, 0)).ToArray();
        for (int i = 0; i < names.Length; i++)
        {
            Engine.Set(copy, names[i], parts[i]);
        }
        // Each pair gives the player's height and the expected active flags of the nine parts, in
        // the order of names: at y 0 only Log1 and Log2 are shown.
        foreach ((float y, string shown) in new[] { (0f, "001100000"), (6f, "111100000"), (14f, "110000000"), (26f, "110011000"), (34f, "000011000"), (46f, "000011111"), (54f, "000000111") })
        {
            copy.Player.transform.position = new Vector3(0, y, 0);
            Engine.Frame();
            Assert.Equal(shown, string.Concat(parts.Select(p => p.activeSelf ? "1" : "0")));
        }
    }

    [Fact]
    public void ScoreTextShowsTheScoreFromTheFirstFrame()
    {
        Play();
        Engine.Frame();
        // The score is expected to show 0 after the first frame, before any landing.
        Assert.Equal("Score\uEEBE0", Score());
    }

    [Fact]
    public void CameraFollowsThePlayersHeightOnly()
    {
        Empty();
        CameraFollow follow = Scenes.Make("camera", 1, 0, typeof(CameraFollow)).GetComponent<CameraFollow>();
        follow.transform.position = new Vector3(1, 0, -10);
        follow.target = Scenes.Make("player", 5, 10).transform;
        follow.smoothSpeed = 0.5f;
        Engine.Frame();
        // The camera keeps its x of 1 and its z of -10 while the player is at x 5; only y moves.
        Assert.Equal(new Vector3(1, 7, -10), follow.transform.position);
    }

    [Fact]
    public void BackgroundScrollsLeftAndSnapsBack()
    {
        Empty();
        Transform moving = Scenes.Make("background", 0, 0, typeof(BGScroll)).transform;
        Transform past = Scenes.Make("background", -14.81f, 0, typeof(BGScroll)).transform;
        Engine.Frame();
        Assert.True(Time.deltaTime > 0);
        // The first background moves left at 0.125 units per second, while the one at -14.81 is
        // expected to end its frame there.
        Assert.Equal(-0.125f * Time.deltaTime, moving.position.x, 5);
        Assert.Equal(-14.81f, past.position.x);
    }

    [Fact]
    public void GameOverButtonsRetryGoToTheMenuAndQuit()
    {
        PlayerController first = Play();
        Engine.Frame();
        // The buttons act at once, during the call, with no frame in between: retry reloads Test
        // with a new player.
        first.gameOverText.GetComponent<GOButtonController>().RetryButton();
        Assert.Equal("Test", SceneManager.GetActiveScene().name);
        Assert.NotSame(first, Object.FindObjectsOfType<PlayerController>().Single());
        GameObject.Find("player").GetComponent<PlayerController>().gameOverText.GetComponent<GOButtonController>().MainMenuButton();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("player"));
        GOButtonController menu = Object.FindObjectsOfType<GOButtonController>().Single();
        bool quit = false;
        Application.quitting += () => quit = true;
        // QuitButton is expected to raise Application.quitting, which sets the flag.
        menu.QuitButton();
        Assert.True(quit);
        menu.RetryButton();
        Assert.Equal("Test", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("player"));
    }
}
