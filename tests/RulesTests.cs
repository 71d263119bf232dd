/*
 * Tests single rules without playing through a scene: Super's range, arithmetic and text, the
 * Saver's values across a reload, unit and duration text, SaveGame and OpenGame, the parsing of
 * crew replies, the offense and defense totals and the practice and opponent curves. Tests that
 * need a player start from NewPlayer and then set values directly on Game.civData or through
 * Saver; the others call Engine.Reset first. Near compares Supers as floats to three decimals
 * where a result comes out of separate arithmetic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: big numbers and their text, the save store, units, reloading
/// a saved game, the crew reply layouts, the teams' totals and the practice and opponent curves.
/// </summary>
public class RulesTests : Launches
{
    /// <summary>
    /// Super.ToFloat turns values past float range into infinity, as the first test shows, so Near
    /// only suits values inside that range.
    /// </summary>
    static void Near(Super Expected, Super Actual)
    {
        Assert.Equal(Super.ToFloat(Expected), Super.ToFloat(Actual), 3);
    }

    [Fact]
    public void SuperGoesPastFloatAndShowsAsGameToUnitDoes()
    {
        Super big = Super.Pow(1.12f, 5000);
        Assert.True(big > new Super(float.MaxValue));
        Assert.True(float.IsPositiveInfinity(Super.ToFloat(big)));
        Near(new Super(3f), big * 3f / big);
        // 1 is far too small to register against 1.12^5000, so adding it leaves the value equal.
        Assert.Equal(big, big + 1f);
        // An exact zero prints 0 with no sign, and so does a negated zero below.
        Assert.Equal("0", (big - big).ToString());
        Assert.True(-big < new Super(1f));
        Assert.True(Super.Pow(10f, 300) > Super.Pow(10f, 299) * 9.99f);
        // 10^300 is unit 100: past the 56 symbols the suffix doubles.
        Assert.Equal("1.00~~", Super.SuperString(Super.Pow(10f, 300)));
        foreach (int value in new[] { 0, 999, 1000, 1999, 1234567, 2000000000 })
            Assert.Equal(Game.ToUnit(value), Super.SuperString(value));
        Assert.Equal("0", (-new Super(0f)).ToString());
        // ToUnit truncates, yet even so 123456 would show digits after the point; Even(123456)
        // prints 123.00K, so the 456 under the thousand is gone.
        Assert.Equal("123.00K", Super.Even(123456).ToString());
        // Round takes 2.5 up to 3, where .NET's default Math.Round would give 2.
        Assert.Equal(new Super(3f), Super.Round(2.5f));
        Assert.Equal(new Super(5f), Super.Clamp(9f, 0f, 5f));
        Assert.Equal(new Super(2f), Super.Lerp(0f, 4f, 0.5f));
    }

    [Fact]
    public void TheSaverKeepsEachKindOfValueAcrossALaunch()
    {
        Engine.Reset();
        Super big = Super.Pow(1.12f, 5000);
        DateTime date = new DateTime(2026, 12, 14, 13, 5, 9);
        Saver.Set("Big", big);
        // Add on top of the Set doubles the stored value, hence big * 2f below.
        Saver.Add("Big", big);
        Saver.Set("Number", 42);
        Saver.Set("Flag", true);
        // SetInt cuts 7.9 down to 7 rather than rounding to 8.
        Saver.SetInt("Truncated", 7.9f);
        Saver.Set("Date", date.ToString());
        Saver.Save();
        // This second Engine.Reset follows Saver.Save, so every read below has to come back
        // through the save.
        Engine.Reset();
        Assert.Equal(big * 2f, Saver.GetSuper("Big"));
        Assert.Equal(42, Saver.GetInt("Number"));
        Assert.True(Saver.GetBoolean("Flag"));
        Assert.Equal(7, Saver.GetInt("Truncated"));
        Assert.Equal(date, Saver.GetDate("Date"));
        Assert.Equal("", Saver.Get("Unset"));
        Assert.Equal(0, Saver.GetInt("Unset"));
        Assert.False(Saver.GetBoolean("Unset"));
        Assert.Equal(new Super(0f), Saver.GetSuper("Unset"));
        Assert.Equal(DateTime.MinValue, Saver.GetDate("Unset"));
    }

    [Fact]
    public void UnitsAndDurationsAreShortened()
    {
        Engine.Reset();
        Assert.Equal("999", Game.ToUnit(999));
        // Truncation, not rounding: 1999 reads 1.99K, not 2.00K.
        Assert.Equal("1.99K", Game.ToUnit(1999));
        Assert.Equal("1.23M", Game.ToUnit(1234567));
        Assert.Equal("-5", Game.ToUnit(-5));
        // SecondsToUnit belongs to a Game instance, so one is added to a fresh GameObject after
        // Engine.Reset.
        Game game = new GameObject("Game").AddComponent<Game>();
        // With the flag false the two largest units show and the rest is dropped, 3725 s (1h2m5s)
        // reading 1h2m; with it true one unit is rounded up, 61 s giving 2m and 3601 s 2h.
        Assert.Equal("59s", game.SecondsToUnit(59, false));
        Assert.Equal("1m1s", game.SecondsToUnit(61, false));
        Assert.Equal("2m", game.SecondsToUnit(61, true));
        Assert.Equal("1h2m", game.SecondsToUnit(3725, false));
        Assert.Equal("2h", game.SecondsToUnit(3601, true));
    }

    [Fact]
    public void OpenGameRestoresWhatSaveGameWrote()
    {
        NewPlayer("Ann Lee");
        CivObj quarterback = Game.civData["quarterback"];
        quarterback.owned = 7;
        quarterback.signed = true;
        quarterback.nameFirst = "Max";
        quarterback.stats[2].Value = 77;
        G.SaveGame();
        quarterback.owned = 0;
        quarterback.signed = false;
        quarterback.nameFirst = "";
        quarterback.stats[2].Value = 0;
        // The kicker is changed only after SaveGame, so OpenGame bringing it back to 1 shows every
        // player is read back, not just the edited quarterback.
        Game.civData["kicker"].owned = 9;
        G.OpenGame();
        Assert.Equal(7, quarterback.owned);
        Assert.True(quarterback.signed);
        Assert.Equal("Max", quarterback.nameFirst);
        Assert.Equal(77, quarterback.stats[2].Value);
        Assert.Equal(1, Game.civData["kicker"].owned);
        Assert.Equal(G.PracticeLength(), Field<Super>("ProgressRemaining"));
    }

    [Fact]
    public void CrewRepliesAreReadOrRefused()
    {
        NewPlayer("Ann Lee");
        // One pipe-separated line with %-escaped text, so %7C in the name is a literal pipe, not a
        // separator; the last field lists members split by semicolons, each a name and three
        // numbers, the third being Career.
        string crew = "12|Red%20%7C%20Team|RT|3|Go%3A%20team|ABC123|1|5|9|2026-12-14|1|0|Ann,4,2,3;Bob%20Ray,5,3,6";
        Assert.True(G.ParseYourCrew(crew));
        Assert.Equal(12, Saver.GetInt("CrewID"));
        Assert.Equal("Red | Team", Saver.Get("CrewName"));
        Assert.Equal(3, Saver.GetInt("CrewIcon"));
        Assert.Equal("ABC123", Saver.Get("CrewInviteCode"));
        Assert.Equal(2, Saver.GetInt("CrewMembers"));
        Crew yours = Field<Crew>("YourCrew");
        Assert.Equal("Go: team", yours.Motto);
        Assert.True(yours.IsPrivate);
        Assert.Equal("Bob Ray", yours.AdminName);
        Assert.False(yours.IsAdmin);
        Assert.Equal(6, yours.Members[1].Career);
        // A reply cut short after four fields, or a member with only three parts, is refused.
        Assert.False(G.ParseYourCrew("12|Red|RT|3"));
        Assert.False(G.ParseYourCrew(crew.Replace("Ann,4,2,3", "Ann,4,2")));
        // The field before the member list picks the admin by position, 1 naming Bob Ray; 5, past
        // the two members, makes the whole reply fail.
        Assert.False(G.ParseYourCrew(crew.Replace("|1|0|Ann", "|5|0|Ann")));
        // An empty reply is a valid empty list; crews are split at ! and one bad crew refuses the
        // whole reply.
        Assert.True(G.ParseUnfilled(""));
        Assert.Empty(Field<List<Crew>>("ParsedUnfilledCrew"));
        Assert.True(G.ParseUnfilled(crew + "!" + crew.Replace("12|", "13|")));
        Assert.Equal(13, Field<List<Crew>>("ParsedUnfilledCrew")[1].ID);
        Assert.False(G.ParseUnfilled(crew + "!x"));
        // Messages are split at | into name and text; the name is upper-cased and the text
        // unescaped.
        G.CrewShowMessages("Ann,hi%3A%20there|Bob,yo");
        List<UnityEngine.UI.Text> lines = Field<List<UnityEngine.UI.Text>>("CrewChatMessageObjects");
        Assert.Equal(new[] { "ANN: hi: there", "BOB: yo" }, lines.ConvertAll(line => line.text));
    }

    /// <summary>
    /// Sets the owned count, signs the player and puts every stat at 60, so the efficiencies
    /// compared below differ only by owned.
    /// </summary>
    static void Player(string Id, int Owned)
    {
        CivObj player = Game.civData[Id];
        player.owned = Owned;
        player.signed = true;
        foreach (Stat stat in player.stats)
            stat.Value = 60;
    }

    [Fact]
    public void TotalsCountDefendersHalfTheSpilloverAndTheStadium()
    {
        NewPlayer("Ann Lee");
        Player("quarterback", 20);
        Player("runningback", 30);
        Super quarterback = Game.civData["quarterback"].efficiency();
        Super runningback = Game.civData["runningback"].efficiency();
        // Before an opponent is found nobody defends, and the kicker scores by kicks only.
        Near(quarterback + runningback, G.CalculateOffense(true));
        Saver.Set("StadiumStadiumRow1", true);
        Near((quarterback + runningback) * 1.03f, G.CalculateOffense(true));
        // With OpponentFound set, the 60-owned ewidecornerback outweighs the 20-owned quarterback,
        // so the spillover is negative and half of it comes off the runningback's share before the
        // 3% stadium bonus.
        Player("ewidecornerback", 60);
        Game.OpponentFound = true;
        Super spillover = quarterback - Game.civData["ewidecornerback"].efficiency();
        Assert.True(spillover < 0f);
        Near((runningback + spillover * 0.5f) * 1.03f, G.CalculateOffense(true));
        Player("widecornerback", 10);
        Near(Game.civData["widecornerback"].efficiency() * 2f, G.CalculateDefense());
    }

    [Fact]
    public void PracticeAndOpponentsFollowTheirCurves()
    {
        NewPlayer("Ann Lee");
        Assert.Equal(new Super(18f), G.PracticeLength());
        Saver.SetInt("SeasonPractice", 6);
        // 1.12^6 * 11 * 2 on the week's last training day.
        Assert.Equal(new Super(43f), G.PracticeLength());
        // A new player's skew is 5; week 14 makes it 5.4 + 3/7 * 1.3 = 5.957, and year 20 gives 8
        // even with week 14 still set.
        Assert.Equal(5f, G.OpponentSkew());
        Saver.SetInt("SeasonWeek", 14);
        Assert.Equal(5.4f + 3f / 7f * 1.3f, G.OpponentSkew(), 4);
        Saver.SetInt("SeasonYear", 20);
        Assert.Equal(8f, G.OpponentSkew());
    }
}
