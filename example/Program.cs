// The start: does the part of the engine's scene loading and input. It builds the scenes "Test" and
// "MainMenu" from the game's scripts on the engine stand-in in stubs/, then plays them from standard
// input a line at a time (see README.md).
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

bool quit = false;
Application.quitting += () => quit = true;
Scenes.Register();
SceneManager.LoadScene("Test");
string line;
while (!quit && (line = System.Console.ReadLine()) != null)
{
    GOButtonController panel = Object.FindObjectsOfType<GOButtonController>().FirstOrDefault();
    string command = line.Trim();
    int frames = 1;
    if (panel == null && (command == "retry" || command == "menu" || command == "quit"))
    {
        frames = 0;
    }
    switch (command)
    {
        case "space":
            Input.Press(KeyCode.Space);
            break;
        case "click":
            Input.PressMouseButton(0);
            break;
        case "retry":
            panel?.RetryButton();
            break;
        case "menu":
            panel?.MainMenuButton();
            break;
        case "quit":
            panel?.QuitButton();
            break;
        default:
            int.TryParse(command, out frames);
            break;
    }
    Engine.Frame(frames);
    GameObject player = GameObject.Find("player");
    Text score = Object.FindObjectsOfType<ScoreText>().Select(s => s.GetComponent<Text>()).FirstOrDefault();
    bool shown = Object.FindObjectsOfType<GOButtonController>().Any();
    System.Console.WriteLine($"frame {Time.frameCount} {SceneManager.GetActiveScene().name} player {player?.transform.position.ToString() ?? "gone"} {score?.text} panel {(shown ? "shown" : "hidden")}");
}

public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("Test", Test);
        SceneManager.Register("MainMenu", () => Make("MainMenu", 0, 0, typeof(GOButtonController)));
    }

    // The plainest reading of the scripts: the player on a starting wood, the camera that follows it,
    // the background, the score, the hidden game-over panel and LogCopy with its nine log spawners.
    private static void Test()
    {
        GameObject panel = Make("GameOverPanel", 0, 0, typeof(GOButtonController));
        panel.SetActive(false);
        GameObject player = Make("player", 0, -4, typeof(PlayerController), typeof(Rigidbody2D), typeof(Animator), typeof(Collider2D));
        PlayerController controller = player.GetComponent<PlayerController>();
        controller.jumpDistance = 2;
        controller.jumpSpeed = 10;
        controller.jumpWaitTime = 0.1f;
        controller.gameOverText = panel;
        Wood("StartWood", 0, -4);
        GameObject camera = Make("Main Camera", 0, 0, typeof(Camera), typeof(CameraFollow), typeof(PostProcessVolume));
        camera.GetComponent<CameraFollow>().target = player.transform;
        camera.GetComponent<CameraFollow>().smoothSpeed = 0.1f;
        camera.GetComponent<PostProcessVolume>().enabled = false;
        Make("Background", 0, 0, typeof(BGScroll));
        Make("Score", 0, 0, typeof(Text), typeof(ScoreText));
        LogCopy copy = Make("LogCopy", 0, 0, typeof(LogCopy)).GetComponent<LogCopy>();
        copy.Player = player;
        string[] spawners = { "Log1", "Log2", "WoodCopy1", "WoodCopy2", "Log3", "Log4", "WoodCopy3", "WoodCopy4", "WoodCopy5" };
        for (int i = 0; i < spawners.Length; i++)
        {
            Engine.Set(copy, spawners[i], Spawner(i % 2 == 1));
        }
    }

    // A log spawner, on the left or the right, with its hidden log prefab.
    public static GameObject Spawner(bool right)
    {
        GameObject prefab = Wood("Log", 0, 0, right ? typeof(LogControllerRight) : typeof(LogController));
        prefab.SetActive(false);
        GameObject spawner = Make(right ? "LogGeneratorRight" : "LogGenerator", right ? 4 : -4, 0, right ? typeof(LogGeneratorRight) : typeof(LogGenerator));
        MonoBehaviour generator = spawner.GetComponent<MonoBehaviour>();
        Engine.Set(generator, "LogPrefab", prefab);
        Engine.Set(generator, "logSpawnAtXaxis", right ? 4f : -4f);
        Engine.Set(generator, "logLengths", new[] { 1.5f, 2f, 2.5f });
        return spawner;
    }

    public static GameObject Wood(string name, float x, float y, params System.Type[] components)
    {
        GameObject wood = Make(name, x, y, components.Append(typeof(Collider2D)).ToArray());
        wood.layer = LayerMask.NameToLayer("Wood");
        return wood;
    }

    public static GameObject Make(string name, float x, float y, params System.Type[] components)
    {
        GameObject made = new GameObject(name, components);
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }
}
