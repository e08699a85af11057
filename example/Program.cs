// The start: loads the first scene, then turns each typed line into a player's act:
// tap NAME, key NAME, drag X1 Y1 X2 Y2, wait SECONDS, show, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel(0);
        // Runs the first scene for half a second, as wait 0.5 would, before the first prompt is
        // printed.
        Host.Run(0.5f);
        Console.WriteLine("Ready: tap NAME, key NAME, drag X1 Y1 X2 Y2, wait SECONDS, show, quit");
        string line;
        // Ends at end of input, where ReadLine gives null and Act is skipped, or when Act returns
        // false.
        while ((line = Console.ReadLine()) != null && Act(line.Trim()))
        {
        }
    }

    /// <summary>
    /// Invariant culture reads 0.5 with a dot under any locale; text that is not a number throws
    /// FormatException.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Carries out one typed act; false on quit.</summary>
    public static bool Act(string line)
    {
        // Splits at the first space only, so drag 1 2 3 4 gives drag and 1 2 3 4.
        var words = line.Split(' ', 2);
        var rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0].ToLowerInvariant())
        {
            case "tap":
                var shown = Host.Objects.Where(g => g.activeInHierarchy && g.GetComponent<Collider>()).ToList();
                // An exact name wins, then the first name with the text as its prefix: tap Yes
                // finds YesToPopUp unless an object is named Yes.
                var target = shown.FirstOrDefault(g => g.name == rest) ?? shown.FirstOrDefault(g => g.name.StartsWith(rest));
                // With no match, or when Host.Tap returns false, the raw text goes to Host.Click
                // and one frame runs.
                if (target == null || !Host.Tap(target))
                {
                    Host.Click(rest);
                    Host.Frame();
                }
                break;
            case "key":
                // key 1 becomes Alpha1, the KeyCode name of a digit key; case is ignored, so
                // escape matches Escape.
                if (Enum.TryParse(rest.Length == 1 && char.IsDigit(rest[0]) ? "Alpha" + rest : rest, true, out KeyCode key))
                    Host.Key(key);
                else
                    Console.WriteLine("No key " + rest);
                break;
            case "drag":
                // Fewer than four numbers throw when indexed; any beyond four are ignored.
                var n = rest.Split(' ').Select(Number).ToArray();
                Host.Drag(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]), 1f);
                break;
            case "wait":
                Host.Run(Number(rest));
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            case "":
                break;
            default:
                Console.WriteLine("Unknown act: " + line);
                break;
        }
        // The loop also ends when Host.QuitRequested is true after the act.
        return !Host.QuitRequested;
    }

    static void Show()
    {
        var active = Host.Objects.Where(g => g.activeInHierarchy).ToList();
        Console.WriteLine("scene: " + Application.loadedLevelName);
        Console.WriteLine("objects: " + string.Join(", ", active.Select(g => g.name)));
        foreach (var g in active)
        {
            // TextMesh text is read before GUIText; missing or empty text prints no line.
            var text = g.GetComponent<TextMesh>()?.text ?? g.GetComponent<GUIText>()?.text;
            if (!string.IsNullOrEmpty(text))
                Console.WriteLine("text " + g.name + ": " + text);
        }
        if (Host.Labels.Count > 0)
            Console.WriteLine("labels: " + string.Join(" | ", Host.Labels));
    }
}
