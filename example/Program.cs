/*
 * Drives the game from text. Main starts the menu scene through Scenes and prints its state. Then,
 * for each input line, it runs one command through Run and prints either Run's refusal or the new
 * State. A command becomes engine input: a key held for some frames, a number of 60 Hz frames, a
 * message sent to a named object, or a trigger contact from the player. The loop ends at the end
 * of input, or once Application.quitting fires and sets the captured flag before the next line is
 * read.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: reads one command a line, turns it into keys, trigger contacts, messages and
/// frames, and prints the state after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Fixes number formatting, so the F2 and F1 figures in State print with a dot whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Start();
        Console.WriteLine(State());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                // Run gives null when the command was read and carried out, so the state line is
                // printed only then.
                Console.WriteLine(Run(line) ?? State());
            }
            catch (Exception e)
            {
                // Unity logs a script's exception and plays on.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    /// <summary>
    /// Runs one command: null when done, else the line that says why not.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        int frames = 1;
        // A key takes an optional count of frames to hold, as in "key RightArrow 3", and the count
        // defaults to 1. Enum.IsDefined turns away numeric text such as "key 7", which
        // Enum.TryParse alone would accept.
        if (verb == "key" && (words.Length == 2 || words.Length == 3 && int.TryParse(words[2], out frames))
            && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key))
        {
            Engine.Press(key);
            // The key stays held for the given frames. It is then released and one more frame
            // runs, so the scripts see the key-up.
            Frames(frames);
            Engine.Release(key);
            Frames(1);
        }
        else if (verb == "wait" && words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
        {
            // Sixty frames a second, so "wait 0.05" gives 3 frames and "wait 3.4" gives 204.
            // Frames still run with timeScale at 0, but the game clock then stands still.
            Frames((int)Math.Round(seconds * 60));
        }
        else if (verb == "touch" && words.Length >= 2 || verb == "send" && words.Length >= 3)
        {
            // The name is every word between the verb and the method, as in "send Main Camera EnableRotation".
            string name = string.Join(" ", words, 1, words.Length - (verb == "send" ? 2 : 1));
            GameObject target = Scenes.Find(name);
            GameObject player = Scenes.Find("Player");
            if (target == null)
            {
                return "no object named " + name + " in the scene";
            }
            if (verb == "send")
            {
                target.SendMessage(words[words.Length - 1]);
            }
            else if (player == null || target.GetComponent<Collider2D>()?.enabled != true)
            {
                return "the player can't touch " + name + ": no player or no enabled trigger";
            }
            else
            {
                // A touch needs a Player object and an enabled Collider2D on the target. The
                // target's scripts then get OnTriggerEnter2D with the player's collider, as a
                // trigger contact would give them.
                target.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
            }
        }
        else
        {
            return "can't read: " + line;
        }
        return null;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Puts the state on one line: scene and game time, the player, the puzzle settings and time
    /// scale, the camera and the fade alpha. The player, camera and fade parts appear only when
    /// those objects exist, so the menu shows just the scene, the time and the GameplaySettings
    /// values.
    /// </summary>
    public static string State()
    {
        string state = $"scene {Scenes.Current} t={Engine.GameTime:F2}s";
        GameObject player = Scenes.Find("Player");
        if (player != null)
        {
            state += $" player {player.transform.position} angle {player.transform.eulerAngles.z:F1}"
                + $" velocity {player.GetComponent<Rigidbody2D>().velocity} fuel {player.GetComponent<FuelManager>().Fuel}";
        }
        state += $" puzzle {GameplaySettings.PuzzleIndex} pieces {GameplaySettings.CurrentPieces}"
            + $" bucket {GameplaySettings.BucketCollected} timeScale {Time.timeScale}";
        Camera camera = Camera.main;
        if (camera != null)
        {
            state += $" camera {camera.transform.position} angle {camera.transform.eulerAngles.z:F1}";
        }
        Image fade = Scenes.Find("Fade")?.GetComponent<Image>();
        if (fade != null)
        {
            state += $" fade {fade.color.a:F2}";
        }
        return state;
    }
}
