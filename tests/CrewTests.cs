using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Crews against the server stand-in, two devices taking turns, each with its own save; the
/// opponents it finds; and the crew pane without a server.
/// </summary>
public class CrewTests : Launches
{
    readonly string SaveFileB = Path.GetTempFileName();
    CrewServer Server;

    public override void Dispose()
    {
        if (Server != null)
            Server.Dispose();
        File.Delete(SaveFileB);
        base.Dispose();
    }

    /// <summary>
    /// Switches to a device: its save file and id; a new player there reaches week 7 with
    /// diamonds, and the crew pane is opened.
    /// </summary>
    void Device(string Id, string Name)
    {
        if (S != null)
            UnityEngine.PlayerPrefs.Save();
        Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", Id);
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Id == "device-a" ? SaveFile : SaveFileB);
        if (Name == null)
            Relaunch(new Dictionary<string, string>());
        else
        {
            if (File.Exists(Id == "device-a" ? SaveFile : SaveFileB))
                File.Delete(Id == "device-a" ? SaveFile : SaveFileB);
            NewPlayer(Name);
            Relaunch(new Dictionary<string, string> { { "SeasonWeek", "7" }, { "Currency", "500" }, { "ProgressRemaining", "9e2" } });
        }
        Assert.True(S.Press("MainButtonsCrew"));
        S.Wait(0.5f);
    }

    /// <summary>
    /// Ann creates Red Team; Bob finds it by its invite code and joins. Returns the code.
    /// </summary>
    string CreateAndJoin()
    {
        Server = new CrewServer(ServerPort());
        Device("device-a", "Ann Lee");
        ClosePopups();
        // No crew is listed yet, so no join row shows.
        Assert.False(S.Press("CrewJoinRow0"));
        Assert.True(S.Press("CrewOutTab1"));
        Assert.False(G.CrewCreateButton.interactable);
        S.Type("CrewCreateTag", "RT");
        Assert.False(G.CrewCreateButton.interactable);
        Assert.Equal("3 TO 20 LETTERS OR DIGITS", Text("CrewCreateNameError"));
        Create("Red Team");
        Assert.Equal("Red Team", Saver.Get("CrewName"));
        Assert.Equal(250, Saver.GetInt("Currency"));
        Assert.Equal("RED TEAM", Text("CrewMineName"));
        string code = Saver.Get("CrewInviteCode");
        int crewId = Saver.GetInt("CrewID");
        Assert.Equal(code, Text("CrewMineInviteCodeValue"));

        Device("device-b", "Bob Ray");
        Assert.Equal("RED TEAM", Text("CrewJoinTop"));
        // The name is taken: the create pane shows again and nothing is charged, then or on joining.
        Assert.True(S.Press("CrewOutTab1"));
        Create("Red Team");
        Assert.True(G.CrewCreateMenu.activeInHierarchy);
        Assert.True(S.Press("CrewOutTab0"));
        S.Type("CrewJoinSearchInput", code.ToLower());
        Assert.True(S.Press("CrewJoinSearchButton"));
        Assert.True(S.Press("CrewJoinRow0"));
        Assert.Equal(crewId, Saver.GetInt("CrewID"));
        Assert.Equal("Red Team", Saver.Get("CrewName"));
        Assert.Equal("2/20", Text("CrewMineMembersValue"));
        Assert.Equal(500, Saver.GetInt("Currency"));
        return code;
    }

    void Create(string Name)
    {
        S.Type("CrewCreateTag", "RT");
        S.Type("CrewCreateName", Name);
        Assert.True(S.Press("CrewCreateButton"));
    }

    /// <summary>
    /// Bob says Message in his crew's chat from his own device, while the game runs on Ann's.
    /// </summary>
    static void BobSays(string Message)
    {
        WWWForm form = new WWWForm();
        form.AddField("DeviceID", "device-b");
        form.AddField("CrewID", Saver.GetInt("CrewID").ToString());
        form.AddField("Message", Message);
        Assert.Null(new WWW("http://crews.example/System/FootballClicker/SendMessage.php", form).error);
    }

    [Fact]
    public void ACrewIsCreatedJoinedByCodeAndTheyChat()
    {
        CreateAndJoin();
        Assert.True(S.Press("CrewInTab2"));
        S.Type("CrewChatInput", "hello: Ann");
        Assert.True(S.Press("CrewChatSend"));
        Assert.Equal("BOB RAY: hello: Ann", Text("CrewChatMessageObject(Clone)"));

        Device("device-a", null);
        Assert.True(S.Press("CrewInTab2"));
        Assert.Equal("BOB RAY: hello: Ann", Text("CrewChatMessageObject(Clone)"));
        // The open chat fetches what others say every 20 s, after a fetch and after a send alike.
        BobSays("still here");
        S.Wait(21f);
        Assert.Equal(2, S.Show("CrewChatMessageObject").Count);
        S.Type("CrewChatInput", "hi Bob");
        Assert.True(S.Press("CrewChatSend"));
        BobSays("bye");
        S.Wait(21f);
        Assert.Equal(4, S.Show("CrewChatMessageObject").Count);

        Device("device-b", null);
        Assert.True(S.Press("CrewInTab2"));
        List<string> lines = S.Show("CrewChatMessageObject");
        Assert.Equal(new[] { "CrewChatMessageObject(Clone): BOB RAY: hello: Ann", "CrewChatMessageObject(Clone): BOB RAY: still here",
            "CrewChatMessageObject(Clone): ANN LEE: hi Bob", "CrewChatMessageObject(Clone): BOB RAY: bye" }, lines);
        NoExceptions();
    }

    [Fact]
    public void TheAdminSeesTheBoardsSetsTheMottoKicksAndMeetsTheKickedOne()
    {
        CreateAndJoin();
        Device("device-a", null);
        Assert.True(S.Press("CrewInTab1"));
        Assert.Equal("RED TEAM", Text("CrewBoardsName"));
        Assert.Equal("1", Text("CrewBoardsNumber"));
        Assert.True(S.Press("CrewInTab0"));
        Assert.True(S.Press("CrewMineMotto"));
        S.Type("CrewMottoSubmitBox", "We kick | you run");
        Assert.True(S.Press("CrewMottoSubmit"));
        Assert.Equal("We kick | you run", Text("CrewMineMessage"));
        Assert.True(S.Press("CrewMineKick"));
        Assert.False(S.Press("CrewKickMember0"));
        Assert.True(S.Press("CrewKickMember1"));
        Assert.Equal("1/20", Text("CrewMineMembersValue"));

        // The week's match finds Bob, now in no crew, and the win adds a medal on the server.
        Relaunch(new Dictionary<string, string> { { "SeasonPractice", "6" }, { "ProgressRemaining", "1e0" }, { "kicker", Player(80, 22, 60) } });
        PlayMatch();
        Assert.Equal("BOB RAY", Text("GameOverNameOpp"));
        Assert.Equal("1", Text("GameOverPayoutMedals"));
        LeaveResult();
        ClosePopups();
        Assert.Equal(1, Saver.GetInt("WeeklyRewards"));
        Assert.True(S.Press("MainButtonsCrew"));
        S.Wait(0.5f);
        Assert.Equal("1", Text("CrewMineWeekly"));

        // The challenge finds him as well, once its counter comes round.
        S.Wait(46f);
        Assert.StartsWith("1`Bob%20Ray```0", Saver.Get("NextRaidData"));

        // Leaving takes the week's medals away from Red Team, and none come to her next crew.
        Assert.True(S.Press("CrewMineLeave"));
        S.Wait(0.5f);
        Assert.Equal(0, Saver.GetInt("WeeklyRewards"));
        Assert.True(S.Press("CrewOutTab1"));
        Create("Blue Crew");
        Assert.Equal("0", Text("CrewMineWeekly"));
        NoExceptions();
    }

    [Fact]
    public void WithoutAServerTheCrewPaneShowsTheConnectionError()
    {
        NewPlayer("Ann Lee");
        Relaunch(new Dictionary<string, string> { { "SeasonWeek", "7" } });
        Assert.True(S.Press("MainButtonsCrew"));
        S.Wait(0.1f);
        Assert.Equal(Loc.L("errorServer"), Text("PopupText"));
        Assert.False(G.CrewLoadingWheel.activeSelf);
        Assert.False(G.CrewInMenu.activeSelf || G.CrewOutMenu.activeSelf);
        NoExceptions();
    }
}
