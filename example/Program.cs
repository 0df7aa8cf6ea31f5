/*
 * Runs the game from standard input without a screen, doing only the engine's part. Main resets
 * the host and sets the platform if a second argument is given. It then seeds the social service,
 * loads the chosen scene and prints the enabled texts. Each later non-blank line is echoed,
 * handled by Run and followed by a fresh print, so the output alternates between a command and the
 * screen it leaves. An exception thrown by a command is printed as an error and the loop goes on,
 * so a bad object name or number only spoils that one line.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The start: does the engine's part and no more. Loads a scene (MainMenu or ParkingGame), then reads commands,
// one a line, and after each prints what the screen shows (each active Text) after the console log.
//   dotnet run --project example -- SCENE [PLATFORM]
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Reset();
        if (args.Length > 1)
        {
            // Enum.Parse throws on an unknown platform name, and this runs outside the loop's try,
            // so the program stops here.
            Host.SetPlatform(Enum.Parse<RuntimePlatform>(args[1]));
        }
        Scenes.SeedSocialService();
        Scenes.Load(args.Length > 0 ? args[0] : "MainMenu");
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line whose first word starts with # is a comment: it is not echoed, not run and
            // not followed by a print of the screen.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
            Show();
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "click": Host.Click(Find(w[1])); break;
            case "down": Host.PointerDown(Find(w[1])); break;
            case "up": Host.PointerUp(Find(w[1])); break;
            case "drag": Host.Drag(Find(w[1]), Number(w[2])); break;
            case "slide": Find(w[1]).GetComponent<Slider>().value = Number(w[2]); break;
            case "key": Host.PressKey(Enum.Parse<KeyCode>(w[1])); break;
            case "touch": Host.Touch(Find(w[1]).GetComponent<Collider>(), Find(w[2]).GetComponent<Collider>()); break;
            case "part":
                // Of the colliders touching, the pair with these names.
                var pair = Host.Contacts().First(p => p[0].gameObject.name == w[1] && p[1].gameObject.name == w[2] || p[0].gameObject.name == w[2] && p[1].gameObject.name == w[1]);
                Host.Part(pair[0], pair[1]);
                break;
            case "hit": Host.Hit(Find(w[1]).GetComponent<Collider>(), Find(w[2]).GetComponent<Collider>()); break;
            case "send": Find(w[1]).SendMessage(w[2]); break;
            // wait, load and the usage message return early and skip the extra Host.Frame(0)
            // below; load needs no extra frame because Scenes.Load already runs one.
            case "wait": Host.Wait(Number(w[1])); return;
            case "load": Scenes.Load(w[1]); return;
            default: Console.WriteLine("Commands: click, down, up, drag, slide, key, touch, part, hit, send, wait, load"); return;
        }
        // Every command that reaches this line is followed by one Host.Frame(0) call, so its
        // effects show up in the Show that follows.
        Host.Frame(0);
    }

    static GameObject Find(string name)
    {
        var go = Host.Find(name);
        if (go == null)
        {
            throw new ArgumentException("no object named " + name);
        }
        return go;
    }

    static float Number(string text)
    {
        // The invariant culture makes "0.5" parse the same way whatever the machine's locale is.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static void Show()
    {
        foreach (var text in Host.FindAll<Text>().Where(t => t.enabled))
        {
            Console.WriteLine("  " + text.gameObject.name + ": " + text.text);
        }
    }
}
