// The host's part of the game, which Unity's player would do: it registers the scenes, loads
// Preload_Scene, then reads typed commands, one a line, and turns them into input and frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads standard input until it ends. Each line runs to completion, including all of its
    /// frames, before the next line is read, so input changes and frame counts interleave exactly
    /// as typed.
    /// </summary>
    public static void Main()
    {
        Start("Preload_Scene");
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Command(line);
        }
    }

    /// <summary>
    /// All three builders are registered before starting because Engine.Start loads the named scene
    /// at once by looking up its builder. A later call, as each test makes, replaces the same three
    /// entries.
    /// </summary>
    public static void Start(string scene)
    {
        Engine.AddScene("Preload_Scene", Scenes.BuildPreload);
        Engine.AddScene("Menu_Scene", Scenes.BuildMenu);
        Engine.AddScene("Game_Scene", Scenes.BuildGame);
        Engine.Start(scene);
    }

    public static void Command(string line)
    {
        // Repeated spaces are dropped, so a blank line gives no words, lands on case null and does
        // nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "frames":
                // A count of zero or less runs no frame. A missing or non-numeric count throws
                // from int.Parse.
                for (int i = int.Parse(words[1]); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "axis":
                Engine.SetAxis("Horizontal", Number(words[1]));
                break;
            case "press":
                // The key name is matched case-sensitively against KeyCode, for example Space or
                // Mouse0.
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "mouse":
                Engine.SetMousePosition(new Vector3(Number(words[1]), Number(words[2])));
                break;
            case "click":
                // This calls the button's listeners as a click would. An unknown or inactive name,
                // or an object without a Button, does nothing.
                Find(words[1])?.GetComponent<Button>()?.onClick.Invoke();
                break;
            case "show":
                Show();
                break;
            case null:
                break;
            default:
                Console.WriteLine("Commands: frames N, axis V, press KEY, mouse X Y, click NAME, show");
                break;
        }
    }

    /// <summary>
    /// The active object of that name.
    /// </summary>
    public static GameObject Find(string name)
    {
        // The first match in scene order is returned, so of several objects sharing a name only
        // the earliest is found.
        return Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    private static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same under any locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        // Prints one line per active object. Velocity, label text and image alpha are appended
        // only where the object has those components.
        foreach (GameObject gameObject in Engine.Objects.Where(o => o.activeSelf))
        {
            string line = gameObject.name + " at " + gameObject.transform.position + " scale " + gameObject.transform.localScale;
            Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                line += " velocity " + body.velocity;
            }
            Text text = gameObject.GetComponent<Text>();
            if (text != null)
            {
                line += " text \"" + text.text + "\"";
            }
            Image image = gameObject.GetComponent<Image>();
            if (image != null)
            {
                line += " alpha " + image.color.a.ToString("F2", CultureInfo.InvariantCulture) + (image.enabled ? " enabled" : " disabled");
            }
            Console.WriteLine(line);
        }
    }
}
