using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads scene 0, takes a line of standard input at a time, runs frames and
/// prints what the screen shows.
/// </summary>
public static class Program
{
    static readonly string[] panels = { "Intro", "Buttons", "BestiaryCanvas", "SpellbookCanvas", "Blinder" };

    public static void Main()
    {
        Host.Reset(Scenes.all);
        Host.Frame();
        Console.WriteLine(Screen());
        string line;
        // The quit flag is checked before each read, so no line is read once Quit has been called;
        // end of input also ends the loop.
        while (!Host.quitCalled && (line = Console.ReadLine()) != null)
        {
            string scene = SceneManager.GetActiveScene().name;
            string report = Command(line);
            if (SceneManager.GetActiveScene().name != scene)
            {
                // A new scene runs its first frame before it is shown.
                Host.Frame();
            }
            if (report != null)
            {
                Console.WriteLine(report);
            }
            Console.WriteLine(Screen());
        }
        if (Host.quitCalled)
        {
            Console.WriteLine("Application.Quit was called.");
        }
    }

    /// <summary>
    /// Runs one console line; returns what it has to report, or null.
    /// </summary>
    public static string Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 2 && words[0] == "hold")
        {
            // Left and Right drive Horizontal; any other word drives Vertical. Left and Down give
            // -1 and the rest give 1, so "hold Up 10" holds Vertical at 1 for ten frames.
            string axis = words[1] == "Left" || words[1] == "Right" ? "Horizontal" : "Vertical";
            Host.axes[axis] = words[1] == "Left" || words[1] == "Down" ? -1 : 1;
            // A count that is not a whole number makes int.Parse throw; zero or less runs no
            // frame.
            for (int i = 0; i < int.Parse(words[2]); i++)
            {
                Host.Frame();
            }
            // The axis is released afterwards, so the hold lasts exactly these frames.
            Host.axes[axis] = 0;
            return null;
        }
        if (words.Length > 1 && words[0] == "wait")
        {
            // InvariantCulture, so "0.5" reads as a half whatever the machine's locale.
            Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return null;
        }
        if (words.Length > 1 && words[0] == "click")
        {
            // Names repeat (Next is in both books), so the first active, interactable match is the
            // one clicked.
            var buttons = Host.objects.Where(o => o.name == words[1]).Select(o => o.GetComponent<Button>()).Where(b => b != null).ToList();
            var button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy && b.interactable);
            if (button == null)
            {
                // A button that exists but is inactive or not interactable is reported apart from
                // one that does not exist.
                return buttons.Count > 0 ? $"{words[1]} is hidden or disabled." : $"There is no {words[1]} button.";
            }
            button.onClick.Invoke();
            Host.Frame();
            return null;
        }
        // A key's name presses that key for a frame; any other word presses its letters.
        foreach (var word in words)
        {
            // Key names match case-sensitively: "Return" is one key, but "return" presses R, E, T,
            // U, R, N in six frames. Characters with no key, such as digits, are dropped.
            var keys = Enum.IsDefined(typeof(KeyCode), word) ? new[] { word } : word.Select(c => char.ToUpper(c).ToString());
            foreach (var key in keys.Where(k => Enum.IsDefined(typeof(KeyCode), k)))
            {
                Host.Frame(Enum.Parse<KeyCode>(key));
            }
        }
        return null;
    }

    public static string Screen()
    {
        var lines = new List<string> { "Scene: " + SceneManager.GetActiveScene().name };
        foreach (var o in Host.objects.Where(o => o.activeInHierarchy))
        {
            var text = o.GetComponent<TMP_Text>();
            var slider = o.GetComponent<Slider>();
            var enemy = o.GetComponent<EnemyScript>();
            var spell = o.GetComponent<SpellScript>();
            if (text != null)
            {
                lines.Add($"  {o.name}: {text.text}");
            }
            // Enemy health sliders are left out, because the enemy line gives the health. Only a
            // slider whose direct parent has an EnemyScript is skipped.
            if (slider != null && o.transform.parent?.GetComponent<EnemyScript>() == null)
            {
                lines.Add($"  {o.name}: {slider.value} of {slider.maxValue}");
            }
            if (o.GetComponent<VialScript>() != null)
            {
                lines.Add($"  {o.name}: {o.GetComponent<Image>().fillAmount:0.##} full");
            }
            if (enemy != null)
            {
                lines.Add($"  Enemy {enemy.type} at {Position(o)}, health {enemy.health}");
            }
            if (spell != null)
            {
                lines.Add($"  Spell {spell.GetType().Name} at {Position(o)}");
            }
        }
        if (GameManagerScript.instance != null)
        {
            lines.Add("  Paused: " + (GameManagerScript.instance.pause ? "yes" : "no"));
        }
        // Panels come in Host.objects order, not in the order of the panels array.
        lines.Add("  Panels: " + string.Join(", ", Host.objects.Where(o => o.activeInHierarchy && panels.Contains(o.name)).Select(o => o.name)));
        return string.Join(Environment.NewLine, lines);
    }

    static string Position(GameObject o)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", o.transform.position.x, o.transform.position.y);
    }
}
