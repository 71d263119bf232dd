/*
 * Tests for signing and levelling positions, upgrading stats, replacing a signed player, running a
 * timed play with its cooldown, and buying stadium items. Week seeds a save and relaunches. Each
 * test then presses rows or buttons through S and compares Saver values and G's row texts against
 * costs it reads before the press.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Positions, stats and signings; plays; the stadium and its balls.
/// </summary>
public class TeamTests : Launches
{
    /// <summary>
    /// Players is read as key and value pairs written straight into the save. A trailing unpaired
    /// entry is skipped because the loop needs i + 1 inside the array.
    /// </summary>
    void Week(int SeasonWeek, string Cash, int Currency, params string[] Players)
    {
        NewPlayer("Ann Lee");
        // The day's progress is set above the week's practice length, so no cash drop is due.
        Dictionary<string, string> save = new Dictionary<string, string>
            { { "SeasonWeek", SeasonWeek.ToString() }, { "Cash", Cash }, { "Currency", Currency.ToString() }, { "ProgressRemaining", "9e2" } };
        for (int i = 0; i + 1 < Players.Length; i += 2)
            save[Players[i]] = Players[i + 1];
        Relaunch(save);
    }

    [Fact]
    public void AnOffenseAndADefensePositionAreSignedThenLevelled()
    {
        Week(3, "1e6", 0);
        Assert.Equal("SIGN", G.Rows["quarterback"].PurchaseValueText.text);
        // Pressing an unsigned position opens the player screen rather than spending cash.
        Assert.True(S.Row("quarterback", true));
        Assert.True(G.PlayerMenu.activeSelf);
        Assert.True(S.Row("SignRow0", true));
        // The first signing ever closes the player screen.
        Assert.False(G.PlayerMenu.activeSelf);
        Assert.True(Game.civData["quarterback"].signed);
        Assert.Equal(1, Game.civData["quarterback"].owned);
        // The cash and the cost are read before the second press, so the expected balance is cash
        // minus cost.
        Super cash = Saver.GetSuper("Cash");
        Super cost = Game.civData["quarterback"].cost();
        Assert.True(S.Row("quarterback", true));
        Assert.Equal(cash - cost, Saver.GetSuper("Cash"));
        RowData row = G.Rows["quarterback"];
        Assert.Equal("2", row.Level.text);
        Assert.Equal("UPGRADE", row.PurchaseValueText.text);
        // After levelling, the required amount shows the next level's cost.
        Assert.Equal(Super.SuperString(Game.civData["quarterback"].cost()), row.ReqAmounts[0].text);
        Assert.StartsWith("PPS: ", row.Description.text);

        Assert.True(S.Press("MainButtonsDefense"));
        Assert.True(S.Row("widecornerback", true));
        Assert.True(S.Row("SignRow0", true));
        // This signing is not the first, so the player screen stays open and must be left with the
        // back button before levelling.
        Assert.True(S.Press("PlayerBack"));
        Assert.True(S.Row("widecornerback", true));
        Assert.Equal(2, Game.civData["widecornerback"].owned);
        Assert.Equal("2", G.Rows["widecornerback"].Level.text);
        // The defense header shows the value from CalculateDefense, negated and labelled OPPS.
        Assert.Equal("-" + G.CalculateDefense() + " OPPS", Text("DefenseHeaderValue"));
        NoExceptions();
    }

    [Fact]
    public void AStatIsUpgradedOnThePlayerScreen()
    {
        Week(1, "1e3", 0);
        // The false flag opens the kicker's player screen instead of buying.
        Assert.True(S.Row("kicker", false));
        int stat = Game.civData["kicker"].stats[0].Value;
        // The cost is computed from the stat before the upgrade, so 1000 minus that cost is the
        // expected cash.
        Super cost = G.StatUpgradeCost(0, stat);
        Assert.Equal(cost.ToString(), G.Rows["PlayerRow0"].ReqAmounts[0].text);
        Assert.True(S.Row("PlayerRow0", true));
        Assert.Equal(stat + 1, Game.civData["kicker"].stats[0].Value);
        Assert.Equal(1, Saver.GetInt("TotalStatUpgrades"));
        Assert.Equal(new Super(1000f) - cost, Saver.GetSuper("Cash"));
        Assert.Equal((stat + 1).ToString(), G.Rows["PlayerRow0"].Level.text);
        NoExceptions();
    }

    [Fact]
    public void SigningANewPlayerReplacesHimAndKeepsTheLevel()
    {
        // The candidates' prices grow steeply with their overall.
        Week(3, "1e12", 0, "quarterback", Player(5, 24, 60));
        Assert.True(S.Row("quarterback", false));
        Assert.True(S.Press("PlayerButtonsSign"));
        // The last row is never the superstar, so it costs cash.
        RowData row = G.Rows["SignRow7"];
        string first = row.Name.text;
        Super cash = Saver.GetSuper("Cash");
        Assert.True(S.Row("SignRow7", true));
        CivObj quarterback = Game.civData["quarterback"];
        Assert.Equal(first, quarterback.nameFirst.ToUpper());
        // Owned is still 5 after the signing, so the seeded level carries over to the new player.
        Assert.Equal(5, quarterback.owned);
        Assert.False(quarterback.superstar);
        Assert.True(Saver.GetSuper("Cash") < cash);
        NoExceptions();
    }

    [Fact]
    public void APlayRunsScoresCoolsDownAndTheStoreRefreshClearsIt()
    {
        // A local server supplies the time, and the test asserts it is synced before relying on
        // the cooldown clock.
        using (new CrewServer(ServerPort()))
        {
            Week(6, "0e0", 100);
            Assert.True(Menus.ServerTimeSynced);
            Assert.True(S.Press("MainButtonsSkills"));
            // The progress is read before the play so that the drop in score can be measured.
            string progress = Text("ScorePracticeProgress");
            Assert.True(S.Press("SkillRow0"));
            Assert.True(Game.SkillActive[0]);
            Assert.Equal(1, Saver.GetInt("TotalPlays"));
            S.Wait(21f);
            // Ten kicks a second for 20 s, a point each.
            Assert.True(int.Parse(progress) - int.Parse(Text("ScorePracticeProgress")) >= 190);
            Assert.False(Game.SkillActive[0]);
            Assert.False(G.SkillRows[0].interactable);
            Assert.Equal(1, G.SkillCooldownActive());
            // The play's clock runs on in the background: 2 s away leave 2 s less of its 600 s to cool.
            G.CheckSkills();
            float fill = G.SkillRowFills[0].fillAmount;
            S.Execute("pause");
            S.Execute("wait 2");
            S.Execute("resume");
            G.CheckSkills();
            // The drop in fill times 600 gives the seconds of cooldown that passed, so a value of
            // at least 2 means the pause counted.
            Assert.True((fill - G.SkillRowFills[0].fillAmount) * 600 >= 2);
            // Launched again at once, on a clock behind the game's: the play is still cooling.
            Relaunch(new Dictionary<string, string>());
            Assert.Equal(1, G.SkillCooldownActive());
            Assert.True(S.Press("MainButtonsStore"));
            // The refresh costs 10 diamonds (100 to 90) and clears the cooldown within a second.
            Assert.True(S.Press("StoreRefresh"));
            Assert.Equal(90, Saver.GetInt("Currency"));
            S.Wait(1f);
            Assert.True(G.SkillRows[0].interactable);
            Assert.Equal(0, G.SkillCooldownActive());
        }
        NoExceptions();
    }

    [Fact]
    public void AStadiumUpgradeAndABallAreBoughtAndTheBallEquipped()
    {
        Week(5, "2e4", 100);
        Assert.True(S.Press("MainButtonsStadium"));
        // Cash of 20000 less the 10.00K upgrade leaves 10000, and the bought upgrade's button is
        // hidden.
        Assert.Equal("10.00K", G.Rows["StadiumRow0"].ReqAmounts[0].text);
        Assert.True(S.Row("StadiumRow0", true));
        Assert.True(Saver.GetBoolean("StadiumStadiumRow0"));
        Assert.Equal(new Super(1e4f), Saver.GetSuper("Cash"));
        Assert.False(G.Rows["StadiumRow0"].PurchaseButton.gameObject.activeSelf);
        Assert.Equal("50", G.Rows["StadiumRow9"].ReqAmounts[0].text);
        // The ball costs 50 diamonds (100 to 50), is equipped at once, puts its texture on the
        // ball material, and its row then offers USE.
        Assert.True(S.Row("StadiumRow9", true));
        Assert.True(Saver.GetBoolean("BallOwned1"));
        Assert.Equal(50, Saver.GetInt("Currency"));
        Assert.Equal(1, Saver.GetInt("BallEquipped"));
        Assert.Same(G.BallTextures[1], G.BallMat.mainTexture);
        Assert.Equal("USE", G.Rows["StadiumRow9"].PurchaseValueText.text);
        NoExceptions();
    }
}
