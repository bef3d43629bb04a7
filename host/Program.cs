// The game's start: registers the scene builders, loads "loadingScene", then plays it from typed
// commands, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Each line read goes through Command. The loop ends at the end of the input, or once a script
    /// has set Engine.quit, which is checked before each read.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("loadingScene");
        // LoadScene only records the name, so the first Step ends by building the scene and
        // running Awake on its objects. The second Step runs their Start and first Update, which
        // leaves the menu ready before any command.
        Engine.Step();
        Engine.Step();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault();
        if (verb == "click" || verb == "press" || verb == "move")
        {
            // Point prints its own message when it fails, so a bad target just ends the command.
            Vector3? point = Point(words);
            if (point == null) return;
            Engine.pointer = point.Value;
            // For click and press, one frame passes at the new pointer with the button as it was,
            // and the next frame holds it down. Input.down fires only if the button had been up.
            // click adds a releasing frame, so a tap from rest takes three frames. move skips the
            // first frame.
            if (verb != "move") Frame(Engine.button);
            Frame(true);
            if (verb == "click") Frame(false);
        }
        else if (verb == "release" && words.Length == 1) Frame(false);
        else if (verb == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
        {
            // Engine.Step clears the key at the end of each frame, so GetKeyDown reports it in
            // this one frame only, while the button stays as it was.
            Engine.key = key;
            Frame(Engine.button);
        }
        else if (verb == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Frames run at 60 a second: wait 0.5 gives 30 frames, and wait 1.26 gives
            // Math.Round(75.6) = 76. A zero or negative wait runs none.
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame(Engine.button);
        }
        else if (verb == "show" && words.Length == 1) Show();
        else if (verb != null) Console.WriteLine("unknown command: " + line);
    }

    // The named object's position (the first active object of that name) or the point X Y.
    static Vector3? Point(string[] words)
    {
        // Two numbers win over a name. An object is looked up only when the command has exactly
        // two words.
        if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
        {
            return new Vector3(x, y, 0);
        }
        GameObject target = words.Length == 2 ? GameObject.Find(words[1]) : null;
        if (target == null) Console.WriteLine(words.Length == 2 ? "no active object named " + words[1] : "unknown command: " + string.Join(" ", words));
        return target?.transform.position;
    }

    static void Frame(bool button)
    {
        // After a quit, the remaining frames of a command are skipped.
        if (Engine.quit) return;
        Engine.button = button;
        Engine.Step();
    }

    // The screen as text: each active object that has a sprite, a text or a collider, then the
    // audio sources that are playing.
    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (GameObject obj in Engine.Active)
        {
            SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
            tk2dTextMesh text = obj.GetComponent<tk2dTextMesh>();
            // Objects with none of the three, such as empty holders or sound sources, are left out
            // of the listing.
            if (renderer == null && text == null && obj.GetComponent<Collider2D>() == null) continue;
            string line = "  " + obj.name + " " + obj.transform.position;
            if (renderer != null) line += " sprite " + (renderer.sprite?.name ?? "none");
            // eulerAngles is only ever added to, so the angle is shown modulo 360: a sum of 370
            // shows as 10, and a negative sum stays negative.
            if (obj.transform.eulerAngles.z != 0) line += " angle " + obj.transform.eulerAngles.z % 360;
            if (renderer != null && renderer.material.color.a != 1) line += " alpha " + renderer.material.color.a;
            if (text != null) line += " \"" + text.text + "\"";
            Console.WriteLine(line);
        }
        // The sources are taken from the whole active set again, so a playing sound may belong to
        // an object that the listing above left out.
        Console.WriteLine("playing: " + string.Join(", ", Engine.Active.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true).Select(o => o.name)));
    }
}
