/*
 * Plays whole sessions of the game through the Launches helpers and checks both the screen texts
 * and the values in the save: signing in, practice kicks, the end of a training day, a week's
 * match, the championship, a challenge that is already due, a reload, the resume reward, the
 * weather and German text. Most tests start with NewPlayer and then Relaunch with a dictionary of
 * saved keys, so each opens at the week, day or player it needs instead of playing there. The
 * scenario tests end with NoExceptions, while FormatNamesPrintsItsThreeLists only reads what
 * Output returns for Scene.LaunchFormatNames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The first launch, tapping through practice, the week's match, the championship and the save.
/// </summary>
public class PracticeTests : Launches
{
    [Fact]
    public void FirstLaunchAsksForTheNameAndKeepsIt()
    {
        Launch();
        Menus menus = G.GetComponent<Menus>();
        Assert.True(menus.LoginPanel.activeSelf);
        S.Type("LoginInput", "Ann Lee");
        Assert.True(S.Press("LoginSubmit"));
        Assert.False(menus.LoginPanel.activeSelf);
        Assert.Equal("Ann Lee", Saver.Get("PlayerName"));
        // The full name is split at the space into the kicker's nameFirst Ann and nameLast Lee,
        // besides being saved whole as PlayerName.
        Assert.Equal("Ann", Game.civData["kicker"].nameFirst);
        Assert.Equal("Lee", Game.civData["kicker"].nameLast);
        S.Wait(2.1f);
        Assert.Equal("Welcome, rookie! Today is your first day of Training. Tap the ball to kick.", Text("PopupText"));
        Assert.True(S.Press("PopupClose"));
        Assert.False(Menus.PopupMenu.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void TapsKickAndSpendThePracticeProgress()
    {
        NewPlayer("Ann Lee");
        // 18 is the day-1 practice length that RulesTests also checks; three kicks leave 18 - 3 =
        // 15, and the save counts the same 3 under Taps.
        Assert.Equal("18", Text("ScorePracticeProgress"));
        for (int i = 0; i < 3; i++)
            S.Tap();
        // A level-1 kicker scores one point a kick.
        Assert.Equal("15", Text("ScorePracticeProgress"));
        Assert.Equal(3, Saver.GetInt("Taps"));
        NoExceptions();
    }

    [Fact]
    public void APracticeDayFinishesAndPaysOutCash()
    {
        NewPlayer("Ann Lee");
        for (int i = 0; i < 18; i++)
            S.Tap();
        // Eighteen one-point kicks use up day 1's 18 points, so SeasonPractice is already 2 before
        // the S.Wait call below.
        Assert.Equal(2, Saver.GetInt("SeasonPractice"));
        S.Wait(3f);
        // The first kick's tip, then the day's payout tip.
        Assert.True(S.Press("PopupClose"));
        S.Wait(2.1f);
        Assert.Equal("You earn a big payout after each successful day of Training. Use this cash to level up your kicker.", Text("PopupText"));
        Assert.Equal("TRAINING 2/6", Text("ScorePracticeSession"));
        // The day's eight cash drops have landed and counted.
        Assert.True(Saver.GetSuper("Cash") > 0f);
        // The new day's full length is compared through PracticeLength rather than a fixed number,
        // since it grows with SeasonPractice (18 on day 1, 43 on day 6 in RulesTests).
        Assert.Equal(G.PracticeLength().ToString(), Text("ScorePracticeProgress"));
        NoExceptions();
    }

    [Fact]
    public void AMatchAgainstTheBotIsWonAndTheWeekAdvances()
    {
        NewPlayer("Ann Lee");
        // SeasonPractice 6 is the week's last training day and ProgressRemaining 1e0 leaves one
        // point of it; after the match the week goes from 1 to 2 and training back to day 1.
        Relaunch(new Dictionary<string, string> { { "SeasonPractice", "6" }, { "ProgressRemaining", "1e0" }, { "kicker", Player(60, 22, 60) } });
        PlayMatch();
        Assert.Equal("AI PLAYER", Text("GameOverNameOpp"));
        Assert.Equal("VICTORY", Text("GameOverResult"));
        Assert.Equal(1, Saver.GetInt("totalWins"));
        LeaveResult();
        ClosePopups();
        S.Wait(2f);
        Assert.Equal(2, Saver.GetInt("SeasonWeek"));
        Assert.Equal(1, Saver.GetInt("SeasonPractice"));
        Assert.Equal("WEEK 2, 2015", Text("ScoreHeaderText"));
        NoExceptions();
    }

    [Fact]
    public void AChampionshipWinRetiresTheOldPlayersAndStartsANewYear()
    {
        using CrewServer server = new CrewServer(ServerPort());
        NewPlayer("Ann Lee");
        // Week 20 with training on its last day makes this match the championship: the victory
        // pays one trophy and opens ChampionMenu instead of a new week.
        Relaunch(new Dictionary<string, string> { { "SeasonWeek", "20" }, { "SeasonPractice", "6" }, { "ProgressRemaining", "1e0" },
            { "kicker", Player(300, 22, 60) }, { "quarterback", Player(5, 40, 60) } });
        PlayMatch();
        Assert.Equal("VICTORY", Text("GameOverResult"));
        Assert.Equal("1", Text("GameOverPayoutTrophies"));
        LeaveResult();
        S.Wait(1f);
        Assert.True(G.ChampionMenu.activeSelf);
        Assert.Equal(1, Saver.GetInt("TotalChampionships"));
        // Only the quarterback, built with Player(5, 40, 60), is retired and unsigned; the kicker
        // from Player(300, 22, 60) stays signed.
        Assert.Equal("QB", Text("ChampionRetiredPosition"));
        Assert.False(Game.civData["quarterback"].signed);
        Assert.True(Game.civData["kicker"].signed);
        ClosePopups();
        Assert.True(S.Press("ChampionExit"));
        ClosePopups();
        S.Wait(2f);
        Assert.Equal(1, Saver.GetInt("SeasonYear"));
        Assert.Equal(1, Saver.GetInt("SeasonWeek"));
        // The server took the title at once from a device that held no secret yet: one trophy.
        S.Wait(61f);
        Assert.Equal(1, Saver.GetInt("CareerRewards"));
        NoExceptions();
    }

    [Fact]
    public void AChallengeThatIsDueAtLaunchIsPlayed()
    {
        NewPlayer("Ann Lee");
        // NextRaidData holds backtick-separated fields with spaces written as %20, and a
        // NextRaidTime 30 s in the past makes the challenge due at load; names come back
        // upper-cased and the crew tag in brackets.
        Relaunch(new Dictionary<string, string> { { "SeasonWeek", "4" }, { "NextRaidData", "1`Cid%20Stone`CS`Stone%20Crew`2" },
            { "NextRaidTime", DateTime.Now.AddSeconds(-30).ToString() }, { "kicker", Player(60, 22, 60) } });
        Assert.Equal("CHALLENGE", G.VersusWeek.text);
        Assert.Equal("CID STONE", G.VersusNameOpp.text);
        Assert.Equal("(CS) STONE CREW", G.VersusNameCrewOpp.text);
        // The challenge data is emptied as soon as the match is announced, before it is played.
        Assert.Equal("", Saver.Get("NextRaidData"));
        TapThroughMatch();
        Assert.Equal("VICTORY", Text("GameOverResult"));
        // A challenge pays no medals and leaves the week as it was.
        Assert.Equal("0", Text("GameOverPayoutMedals"));
        LeaveResult();
        ClosePopups();
        Assert.Equal(4, Saver.GetInt("SeasonWeek"));
        NoExceptions();
    }

    [Fact]
    public void ASecondLaunchReloadsTheSave()
    {
        NewPlayer("Ann Lee");
        for (int i = 0; i < 18; i++)
            S.Tap();
        // The day's eight cash drops take a few seconds to land.
        S.Wait(5f);
        Assert.True(S.Row("kicker", true));
        Assert.Equal(2, Game.civData["kicker"].owned);
        // Cash is read before the extra S.Wait(2f) and compared after Relaunch with Super
        // equality, so it must neither change in between nor lose precision in the save.
        Super cash = Saver.GetSuper("Cash");
        S.Wait(2f);
        Relaunch(new Dictionary<string, string>());
        Assert.False(G.GetComponent<Menus>().LoginPanel.activeSelf);
        Assert.Equal("Ann Lee", Menus.PlayerName);
        Assert.Equal(2, Game.civData["kicker"].owned);
        Assert.Equal("Lee", Game.civData["kicker"].nameLast);
        Assert.Equal(cash, Saver.GetSuper("Cash"));
        Assert.Equal("TRAINING 2/6", Text("ScorePracticeSession"));
        NoExceptions();
    }

    [Fact]
    public void TheResumeRewardPaysForTimeAway()
    {
        NewPlayer("Ann Lee");
        // PrizeTime is written in the current culture's date format 900 s back, more than the 600
        // s the reward counts, so the payout is the capped amount.
        PlayerPrefs.SetString("PrizeTime", DateTime.Now.AddSeconds(-900).ToString());
        S.Execute("pause");
        // In the background no frame runs, so the periodic save does not stamp the time again.
        float time = Time.time;
        S.Execute("wait 0.5");
        Assert.Equal(time, Time.time);
        S.Execute("resume");
        S.Wait(0.1f);
        Assert.True(G.ResumeMenu.activeSelf);
        // Time away counts up to 600 s: on practice day 1, 1.12^2 * 600 * 0.2 = 150.53.
        Assert.Equal("+151", Text("ResumeCashValue"));
        // ScoreCash equals the reward, so the new player held no cash before it.
        Assert.Equal("151", Text("ScoreCash"));
        // The first press of ResumeExit is refused and only the later one, after S.Wait(1.5f),
        // closes the menu.
        Assert.False(S.Press("ResumeExit"));
        S.Wait(1.5f);
        Assert.True(S.Press("ResumeExit"));
        Assert.False(G.ResumeMenu.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void TheSavedWeatherSeedBringsRainOrSnow()
    {
        NewPlayer("Ann Lee");
        // Each Relaunch sets a new WeatherSeed, and the second must also switch the rain off, so
        // the weather follows the seed at every launch: 180 gives rain at an emission rate of 320,
        // 120 medium snow.
        Relaunch(new Dictionary<string, string> { { "WeatherSeed", "180" } });
        Assert.True(G.RainPart.gameObject.activeSelf);
        Assert.False(G.SnowPart.gameObject.activeSelf);
        Assert.Equal(G.FieldRain, G.Field.renderer.material);
        Assert.Equal(320f, G.RainDrops.emissionRate);
        Relaunch(new Dictionary<string, string> { { "WeatherSeed", "120" } });
        Assert.False(G.RainPart.gameObject.activeSelf);
        Assert.True(G.SnowPart.gameObject.activeSelf);
        Assert.Equal(G.FieldSnowMedium, G.Field.renderer.material);
        NoExceptions();
    }

    [Fact]
    public void GermanShowsGermanNamesMetricUnitsAndNoTutorial()
    {
        // The variable is set before Launch and the login, so the whole session runs in German.
        Environment.SetEnvironmentVariable("UNITY_LANGUAGE", "German");
        Launch();
        S.Type("LoginInput", "Ann Lee");
        S.Press("LoginSubmit");
        S.Wait(3f);
        Assert.False(Menus.PopupMenu.activeSelf);
        Assert.True(S.Row("kicker", false));
        Assert.Equal("SCHLAGKRAFT", G.Rows["PlayerRow0"].Name.text);
        CivObj kicker = Game.civData["kicker"];
        // Stored weight and height are multiplied by 0.45 and 2.54 and rounded, so a weight of 200
        // reads 90 KG and a height of 70 reads 178 cm.
        Assert.Equal(Mathf.Round(kicker.weight * 0.45f) + " KG", Text("PlayerWeight"));
        Assert.Equal(Mathf.Round(kicker.height * 2.54f) + " cm", Text("PlayerHeight"));
        NoExceptions();
    }

    [Fact]
    public void FormatNamesPrintsItsThreeLists()
    {
        // Trim drops the trailing line break so the split gives exactly three lines; each list is
        // printed as quoted names joined by commas, and the third is checked only by its start.
        string[] lines = Output(Scene.LaunchFormatNames).Trim().Split(Environment.NewLine);
        Assert.Equal(3, lines.Length);
        Assert.Equal("\"" + string.Join("\",\"", Names.LastNames) + "\"", lines[0]);
        Assert.Equal("\"" + string.Join("\",\"", Names.FirstNamesMale) + "\"", lines[1]);
        Assert.StartsWith("\"Mary\",\"Patricia\"", lines[2]);
    }
}
