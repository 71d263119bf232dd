// Plays Unity's part while the game runs: frames of 1/30 s, and the player's typed input turned
// into touches, clicks, text entry and application pauses.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Session
{
    public const float Step = 1f / 30f;

    public readonly Game Game;

    public Session()
    {
        Game = Scene.Launch();
    }

    /// <summary>
    /// Runs one command line; false when the player quits.
    /// </summary>
    public bool Execute(string Line)
    {
        string[] words = Line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        switch (words[0])
        {
            case "wait": Wait(float.Parse(words[1])); break;
            case "tap": Tap(); break;
            case "press": Report(Press(words[1]), words[1]); break;
            case "row": Report(Row(words[1], words[2] == "buy"), words[1]); break;
            case "type": Report(Type(words[1], words.Length > 2 ? words[2] : string.Empty), words[1]); break;
            case "toggle": Report(Toggle(words[1]), words[1]); break;
            case "pause": Engine.ApplicationPause(true); break;
            case "resume": Engine.ApplicationPause(false); Engine.Frame(Step); break;
            case "show":
                foreach (string shown in Show(words.Length > 1 ? words[1] : string.Empty))
                    Console.WriteLine(shown);
                break;
            case "quit": PlayerPrefs.Save(); return false;
            default: Console.WriteLine("Commands: wait S, tap, press NAME, row KEY buy|open, type NAME TEXT, toggle NAME, pause, resume, show [PREFIX], quit"); break;
        }
        return true;
    }

    static void Report(bool Done, string Name)
    {
        if (!Done)
            Console.WriteLine("Nothing active to use: " + Name);
    }

    /// <summary>
    /// Runs Seconds of game time; while paused, Seconds of real time pass with no frames, as for a
    /// phone lying in the background, and count in realtimeSinceStartup only.
    /// </summary>
    public void Wait(float Seconds)
    {
        if (Engine.Paused)
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(Seconds));
        Engine.Run(Seconds, Step);
    }

    /// <summary>
    /// Touches the screen's centre, then lets a tenth of a second pass, as a finger would.
    /// </summary>
    public void Tap()
    {
        Engine.Touch(new Vector2(Screen.width / 2f, Screen.height / 2f));
        Engine.Run(0.1f, Step);
    }

    /// <summary>
    /// Clicks the first active, interactable Button with that name.
    /// </summary>
    public bool Press(string Name)
    {
        Button button = Find<Button>(Name);
        return Click(button);
    }

    static bool Click(Button TheButton)
    {
        if (TheButton == null || !TheButton.gameObject.activeInHierarchy || !TheButton.interactable)
            return false;
        TheButton.onClick.Invoke();
        Engine.Frame(Step);
        return true;
    }

    /// <summary>
    /// Clicks a row's purchase button, or the row itself.
    /// </summary>
    public bool Row(string Key, bool Buy)
    {
        RowData row;
        if (!Game.Rows.TryGetValue(Key, out row))
            return false;
        return Click(Buy ? row.PurchaseButton : row.RowButton);
    }

    public bool Type(string Name, string Text)
    {
        InputField field = Find<InputField>(Name);
        if (field == null)
            return false;
        field.text = Text;
        Engine.Frame(Step);
        return true;
    }

    public bool Toggle(string Name)
    {
        Toggle toggle = Find<Toggle>(Name);
        if (toggle == null)
            return false;
        toggle.isOn = !toggle.isOn;
        Engine.Frame(Step);
        return true;
    }

    /// <summary>
    /// "name: text" for each active Text whose object's name starts with Prefix.
    /// </summary>
    public List<string> Show(string Prefix)
    {
        List<string> lines = new List<string>();
        foreach (Text text in UnityEngine.Resources.FindObjectsOfTypeAll(typeof(Text)))
            if (text.gameObject.activeInHierarchy && text.gameObject.name.StartsWith(Prefix))
                lines.Add(text.gameObject.name + ": " + text.text);
        return lines;
    }

    static T Find<T>(string Name) where T : Component
    {
        foreach (T found in UnityEngine.Resources.FindObjectsOfTypeAll(typeof(T)))
            if (found.gameObject.name == Name && found.gameObject.activeInHierarchy)
                return found;
        return null;
    }
}
