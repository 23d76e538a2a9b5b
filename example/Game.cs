// What Unity's player does around the game: starts it at level 0, runs frames, and turns commands into
// clicks, keys and mouse drags; then it prints what the last frame drew.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Loads level 0 with the scenes registered, then runs one frame before any command.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadLevel(0);
        Engine.Step();
    }

    public static void Wait(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    /// <summary>
    /// Reads words[index] as an invariant-culture float, or gives otherwise when the command is
    /// shorter. A word that is not a number throws FormatException. Callers cast the result to int,
    /// so "wait 2.7" waits 2 frames.
    /// </summary>
    static float Number(string[] words, int index, float otherwise)
    {
        return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : otherwise;
    }

    // One command: wait N | click CAPTION | press KEY [N] | drag X1 Y1 X2 Y2 [N] | show NAME
    public static string Run(string command)
    {
        string[] words = command.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // This is everything after the first word, with inner spaces kept: "click Edit/Delete
        // Ramp" gives "Edit/Delete Ramp". The offset holds because the trimmed command starts with
        // words[0].
        string rest = words.Length > 1 ? command.Trim().Substring(words[0].Length + 1).Trim() : string.Empty;
        string note = string.Empty;
        // A blank command falls to default and returns the help line. Program passes string.Empty
        // here to print that line again after an error.
        switch (words.Length == 0 ? string.Empty : words[0])
        {
            case "wait":
                Wait((int)Number(words, 1, 1));
                break;
            case "click":
                // Only an enabled Button from the last frame counts, and its trimmed caption must
                // equal rest exactly. The first match is taken.
                GUI.Drawn button = GUI.drawn.Find(d => d.kind == "Button" && d.enabled && d.text != null && d.text.Trim() == rest);
                if (button == null) note = "(no enabled button \"" + rest + "\" on screen)\n";
                // GUI.click is set even without a match, to the typed text; the note only reports
                // the miss.
                GUI.click = button == null ? rest : button.text;
                Wait(2);
                break;
            case "press":
                // Key names ignore case, so "press escape" works. An unknown name throws
                // ArgumentException, and a missing one throws IndexOutOfRangeException.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                Input.held.Add(key);
                Wait((int)Number(words, 2, 1));
                Input.held.Remove(key);
                Wait(1);
                break;
            case "drag":
                Vector3 from = new Vector3(Number(words, 1, 0), Number(words, 2, 0), 0);
                Vector3 to = new Vector3(Number(words, 3, 0), Number(words, 4, 0), 0);
                // steps is at least 1 and the loop runs steps + 1 frames, both ends included.
                // "drag 600 300 500 300 4" puts the mouse at x 600, 575, 550, 525, 500. Equal ends
                // give a press and release at one point.
                int steps = Math.Max(1, (int)Number(words, 5, 1));
                Input.mouseHeld = true;
                for (int i = 0; i <= steps; i++)
                {
                    Input.mousePosition = from + (to - from) * ((float)i / steps);
                    Wait(1);
                }
                Input.mouseHeld = false;
                Wait(1);
                break;
            case "show":
                GameObject go = GameObject.Find(rest);
                if (go == null) return "no object \"" + rest + "\"\n";
                return rest + " at " + go.transform.position + " angles " + go.transform.eulerAngles + "\n";
            default:
                return "commands: wait N | click CAPTION | press KEY [N] | drag X1 Y1 X2 Y2 [N] | show NAME\n";
        }
        return note + Screen();
    }

    // What the last frame drew: labels, boxes, buttons (disabled ones marked), textures, GUITexts.
    public static string Screen()
    {
        StringBuilder s = new StringBuilder();
        s.AppendFormat(CultureInfo.InvariantCulture, "[level {0}, {1:F2} s]\n", Application.loadedLevel, Time.time);
        StringBuilder textures = new StringBuilder();
        foreach (GUI.Drawn d in GUI.drawn)
        {
            // Entries without text are skipped. Textures share one line, and line breaks become "
            // / ".
            if (string.IsNullOrEmpty(d.text)) continue;
            if (d.kind == "Texture") textures.Append(" " + d.text);
            else s.Append("  " + d.kind + ": " + d.text.Replace("\r\n", " / ") + (d.enabled ? string.Empty : " (disabled)") + "\n");
        }
        if (textures.Length > 0) s.Append("  Textures:" + textures + "\n");
        // GUITexts come from the Label tag rather than from GUI.drawn, and print with their x and
        // y.
        foreach (GameObject label in GameObject.FindGameObjectsWithTag("Label"))
            if (label.GetComponent<GUIText>()) s.AppendFormat(CultureInfo.InvariantCulture, "  GUIText: {0} at ({1:F2}, {2:F2})\n", label.GetComponent<GUIText>().text, label.transform.position.x, label.transform.position.y);
        return s.ToString();
    }
}
