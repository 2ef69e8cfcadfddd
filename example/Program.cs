/*
 * The example: builds the scenes (Scenes.cs), starts on "End" and runs frames on the engine
 * stand-in, taking a player's taps, keys and tilt as commands from standard input, one a line:
 *   frames N | click NAME [N] | key R|H|1|Space|Jump | tilt X | drag X | load SCENE | show
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Register must come before any load, since LoadScene finds scenes by name in the list it
    /// fills; the first Frame runs the Start methods of the End scene, which LoadScene only wakes.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("End");
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            Run(line);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same on any locale; text that is not a number throws,
    /// and nothing here catches it, so the run ends.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    public static void Run(string line)
    {
        // Split on single spaces: the first word is the command and rest keeps the others joined,
        // so names with spaces such as "Open Achievements" survive.
        string[] words = line.Trim().Split(' ');
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "frames":
                // The bound is compared as a float, so "frames 2.5" runs three frames (i = 0, 1,
                // 2).
                for (int i = 0; i < Number(words[1]); i++) Engine.Frame();
                break;
            case "click":
                int index = 0;
                // A trailing integer picks among same-named objects and is cut from the name, so a
                // name ending in a number needs an index of its own: "click Fade Panel 3 0" looks
                // for "Fade Panel 3", while "click Fade Panel 3" looks for the fourth "Fade
                // Panel". A failed parse leaves index 0.
                if (words.Length > 2 && int.TryParse(words.Last(), out index)) rest = string.Join(" ", words.Skip(1).Take(words.Length - 2));
                // Only active objects count, in hierarchy order; an index past the last match
                // gives null.
                GameObject target = Engine.ActiveObjects().Where(g => g.name == rest).ElementAtOrDefault(index);
                if (target == null) Console.WriteLine("nothing named " + rest);
                else Engine.Click(target);
                Step();
                break;
            case "key":
                Input.Press(rest == "1" ? "Alpha1" : rest);
                Step();
                break;
            case "tilt":
                // Tilt only stores the reading and runs no frame; it stays in force until the next
                // tilt and acts on the frames that follow.
                Input.acceleration = new Vector3(Number(rest), 0);
                break;
            case "drag":
                Engine.Drag(GameObject.Find("Scroll View"), Number(rest));
                Step();
                break;
            case "load":
                Engine.LoadScene(rest);
                Engine.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: frames N | click NAME [N] | key R|H|1|Space|Jump | tilt X | drag X | load SCENE | show");
                break;
        }
    }

    /// <summary>One frame, and one more when it loaded a scene, so the new scene has started.</summary>
    static void Step()
    {
        string scene = Engine.SceneName;
        Engine.Frame();
        // Comparing names means a click that reloads the current scene gets no second frame.
        if (Engine.SceneName != scene) Engine.Frame();
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName + "; saved coins " + SaveData.Coins + ", best " + SaveData.BestScores
            + ", best stage " + SaveData.Achievement + (Time.timeScale == 0 ? "; frozen" : ""));
        // The Amount labels inside inventory items are left out, and the last Where drops objects
        // that have no Text.
        foreach (Text text in Engine.ActiveObjects().Where(g => g.name != "Amount").Select(g => g.GetComponent<Text>()).Where(t => t))
            Console.WriteLine("  " + text.gameObject.name + ": " + text.text + (text.color == Color.red ? " (red)" : ""));
        Console.WriteLine("  open: " + string.Join(", ", Engine.ActiveObjects().Select(g => g.name).Where(n => n.Contains("Panel") || n.EndsWith(" UI"))));
        // The centred character is the one whose world x is nearest 0, the point ShowCharacter
        // moves the chosen one to.
        if (Shop.Instanse)
            Console.WriteLine("  current character " + Scenes.characters[Shop.Instanse.currentItem] + ", centred "
                + Shop.Instanse.characters.OrderBy(c => Mathf.Abs(c.transform.position.x)).First().charName);
        if (JGameManager.Instance && JGameManager.Instance.playerGO)
        {
            Console.WriteLine("  player " + JGameManager.Instance.playerGO.name + " at " + (Vector2)JGameManager.Instance.playerGO.transform.position
                + ", score " + JGameManager.Instance.scores + ", stage " + JGameManager.Instance.orderIndex + ", camera y " + Camera.main.transform.position.y);
            // The next platform is the lowest active Ground object above the player's centre.
            GameObject next = Engine.ActiveObjects().Where(g => g.tag == "Ground" && g.transform.position.y > JGameManager.Instance.playerGO.transform.position.y)
                .OrderBy(g => g.transform.position.y).FirstOrDefault();
            if (next) Console.WriteLine("  next platform " + next.name + " at " + (Vector2)next.transform.position);
        }
        if (Inventory.Instance)
        {
            Console.WriteLine("  Stats coins " + Stats.Instance.coins + ", add button in slot "
                + Inventory.Instance.slots.FindIndex(s => Enumerable.Range(0, s.transform.childCount).Any(c => s.transform.GetChild(c).gameObject.name == "Add Button")));
            foreach (var (data, i) in Inventory.Instance.itemsDataArray.Select((d, i) => (d, i)).Where(p => p.d && p.d.ID != -1))
                Console.WriteLine("  slot " + i + " " + ItemDatabase.GetItemByID(data.ID).Name + " x" + data.Ammount);
        }
    }
}
