// Drives the example's game as a player does: commands, frames, and a look at the game's own objects.
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static string Run(params string[] commands)
    {
        string screen = Game.Screen();
        // With no commands this returns the current screen unchanged.
        foreach (string command in commands) screen = Game.Run(command);
        return screen;
    }

    // Level 1 with the skater on the ground at SpawnPos.
    public static void Park()
    {
        Game.Start();
        Run("click Play", "wait 5");
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static PlayerScript Skater { get { return Find("PlayerPfb(Clone)").GetComponent<PlayerScript>(); } }
    public static MenuToMap Session { get { return Find("MenuToMapPfb(Clone)").GetComponent<MenuToMap>(); } }
    public static CreateCostumMapScript Editor { get { return Find("Main Camera").GetComponent<CreateCostumMapScript>(); } }

    // A points or trick name label (a GUIText) on screen.
    public static bool HasLabel(string text)
    {
        foreach (GameObject label in GameObject.FindGameObjectsWithTag("Label"))
            if (label.GetComponent<GUIText>().text == text) return true;
        return false;
    }

    public static T Get<T>(object o, string field)
    {
        // A misspelled field name gives null from GetField, so this throws NullReferenceException
        // rather than returning a default.
        return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    }

    public static void Set(object o, string field, object value)
    {
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
    }

    // Frames until the condition holds; false if it never does.
    public static bool Until(System.Func<bool> condition, int frames = 600)
    {
        for (int i = 0; i < frames; i++)
        {
            if (condition()) return true;
            Engine.Step();
        }
        // The condition is checked once more after the last frame, frames + 1 checks in all.
        return condition();
    }

    // Holds W until the skater is at least this far along +z.
    public static bool RideTo(float z)
    {
        Input.held.Add(KeyCode.W);
        bool there = Until(() => Skater.transform.position.z >= z);
        // W is released even when the target was never reached, so later commands start without it
        // held.
        Input.held.Remove(KeyCode.W);
        return there;
    }

    // In the editor of level 0, a new park with one ramp of each kind given (0 block, 1 rail, 2 transition).
    public static string NewPark(params int[] kinds)
    {
        // Opens the editor only when it is not already open, so calls can follow one another.
        if (!Editor.enabled) Run("click Custom Maps");
        Run("click Create New", "click Yes");
        foreach (int kind in kinds)
        {
            Run("click Add Ramp");
            for (int i = 0; i < kind; i++) Run("click >");
            // The drag moves each new ramp off the one before; an overlapping ramp cannot be
            // accepted.
            Run("drag 500 400 400 400 3", "click Accept");
        }
        return Run("click Save Map", "click Exit");
    }
}
