using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Xunit;

// The game's state is static, as in Unity: one launch at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game through example/'s scene as a player would, each test with its own save file
/// and device; with no server unless a test starts the stand-in.
/// </summary>
public abstract class Launches : IDisposable
{
    protected readonly string SaveFile = Path.GetTempFileName();
    protected Session S;

    protected Launches()
    {
        File.Delete(SaveFile);
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", SaveFile);
        Environment.SetEnvironmentVariable("UNITY_LANGUAGE", null);
        Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", "device-a");
        Environment.SetEnvironmentVariable("UNITY_DEBUG", null);
        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:" + FreePort());
    }

    public virtual void Dispose()
    {
        File.Delete(SaveFile);
    }

    protected Game G { get { return S.Game; } }

    protected static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// A free loopback port for the server stand-in, which the game's requests then reach.
    /// </summary>
    protected static int ServerPort()
    {
        int port = FreePort();
        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:" + port);
        return port;
    }

    protected Session Launch()
    {
        S = new Session();
        return S;
    }

    /// <summary>
    /// A first launch: the name is entered and the tutorial popups are closed.
    /// </summary>
    protected Session NewPlayer(string Name)
    {
        Launch();
        Assert.True(S.Type("LoginInput", Name));
        Assert.True(S.Press("LoginSubmit"));
        ClosePopups();
        return S;
    }

    /// <summary>
    /// The player quits; the save is changed as given and the game launched again.
    /// </summary>
    protected Session Relaunch(Dictionary<string, string> Changes)
    {
        PlayerPrefs.Save();
        string file = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
        Dictionary<string, string> save = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file));
        foreach (KeyValuePair<string, string> change in Changes)
            save[change.Key] = change.Value;
        File.WriteAllText(file, JsonSerializer.Serialize(save));
        Launch();
        ClosePopups();
        return S;
    }

    /// <summary>
    /// A saved position of the player's team (SaveGame's layout) with six stats.
    /// </summary>
    protected static string Player(int Owned, int Age, int Stat)
    {
        string text = "owned," + Owned + "~nameF,Sam~nameL,Hill~age," + Age + "~wt,200~ht,72~signed,True~sup,False";
        for (int i = 0; i < 6; i++)
            text += "~stat" + i + "," + Stat;
        return text;
    }

    /// <summary>
    /// Closes the popups as they show, until none has shown for four seconds.
    /// </summary>
    protected void ClosePopups()
    {
        for (int quiet = 0; quiet < 4; )
        {
            S.Wait(1f);
            quiet = S.Press("PopupClose") ? 0 : quiet + 1;
        }
    }

    /// <summary>
    /// Everything the game writes to standard output while Action runs.
    /// </summary>
    protected static string Output(Action Action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Plays the game day that starts on the next tap: through the popups and the versus screen,
    /// then tapping through the match; the result stays on screen.
    /// </summary>
    protected void PlayMatch()
    {
        S.Tap();
        for (int i = 0; i < 60 && !Game.InGame; i++)
        {
            ClosePopups();
            S.Wait(0.5f);
        }
        TapThroughMatch();
    }

    protected void TapThroughMatch()
    {
        for (int i = 0; i < 60 && !Game.InGame; i++)
            S.Wait(0.5f);
        Assert.True(Game.InGame);
        while (Game.InGame)
            S.Tap();
        S.Wait(3f);
    }

    /// <summary>
    /// Leaves the match's result; a won match may offer a bonus video in place of the exit.
    /// </summary>
    protected void LeaveResult()
    {
        Assert.True(S.Press(G.GameOverBonusMenu.activeSelf ? "GameOverBonusExit" : "GameOverExit"));
    }

    protected string Text(string Name)
    {
        foreach (string line in S.Show(Name))
            if (line.StartsWith(Name + ": "))
                return line.Substring(Name.Length + 2);
        return null;
    }

    protected T Field<T>(string Name)
    {
        return (T)typeof(Game).GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(G);
    }

    protected static void NoExceptions()
    {
        Assert.Empty(Engine.Exceptions);
    }
}
