/*
 * Tests for the store's purchases, timed video offer, social rewards, achievement claims and
 * profile settings. Each test first seeds a save through Week6 and relaunches, then presses named
 * buttons through S. It reads the saved keys back through Saver and checks the visible objects on
 * G. A relaunch with an empty dictionary shows which values were kept in the save.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The store, the social rewards, achievements and the profile.
/// </summary>
public class StoreTests : Launches
{
    /// <summary>
    /// Starts a new player, then relaunches into week 6 with the given diamonds and progress set
    /// high, so no cash drop interferes. More and Value can add one extra save key, which
    /// overwrites any seeded key of the same name.
    /// </summary>
    void Week6(int Currency, string More = null, string Value = null)
    {
        NewPlayer("Ann Lee");
        Dictionary<string, string> save = new Dictionary<string, string>
            { { "SeasonWeek", "6" }, { "Currency", Currency.ToString() }, { "ProgressRemaining", "9e2" } };
        if (More != null)
            save[More] = Value;
        Relaunch(save);
    }

    [Fact]
    public void TheStoreSellsCashAndTheDoublerAndTheBillingRefusesAnUnpaidPack()
    {
        // With 3000 diamonds, cash costs 100 (3000 to 2900) and the doubler costs 2500 (2900 to
        // 400).
        Week6(3000);
        Assert.True(S.Press("MainButtonsStore"));
        // The payout is read before the press, so the expected cash is the old balance plus this
        // amount.
        Super payout = G.StoreCashPayout();
        Super cash = Saver.GetSuper("Cash");
        Assert.True(S.Press("StoreCash"));
        Assert.Equal(cash + payout, Saver.GetSuper("Cash"));
        Assert.Equal(2900, Saver.GetInt("Currency"));
        Assert.True(S.Press("StoreDoubler"));
        Assert.True(Saver.GetBoolean("Doubler"));
        Assert.Equal(400, Saver.GetInt("Currency"));
        // Once the doubler is owned, its button is hidden, so it cannot be bought twice.
        Assert.False(G.StoreDoublerButton.gameObject.activeSelf);
        Assert.Equal("$9.99", Text("StoreIAPCost2"));
        // The billing log goes to standard output, so it is captured around the press.
        string printed = Output(() => Assert.True(S.Press("StoreIAP2")));
        Assert.Contains("Billing: purchase diamonds2 refused (unpaid)", printed);
        // The refused pack leaves the diamonds at 400, and the failure popup only shows after a
        // short wait.
        Assert.Equal(400, Saver.GetInt("Currency"));
        S.Wait(0.1f);
        Assert.Equal("Purchase failed: payment declined", Text("PopupText"));
        NoExceptions();
    }

    [Fact]
    public void TheStoreVideoShowsAfterAWhileAndPays()
    {
        // A TimeSinceSale of 7201 makes a sale due at launch, which lights the badge.
        Week6(0, "TimeSinceSale", "7201");
        // The sale due at launch lights the store's badge, which pulses.
        UnityEngine.Vector3 scale = G.NotificationStore.transform.localScale;
        S.Wait(0.1f);
        Assert.NotEqual(scale, G.NotificationStore.transform.localScale);
        Assert.False(G.StoreVideoRow.activeSelf);
        // After 481 seconds the video row is offered, and closing the popups frees the menu
        // buttons.
        S.Wait(481f);
        ClosePopups();
        Assert.True(S.Press("MainButtonsStore"));
        Super cash = Saver.GetSuper("Cash");
        Assert.True(S.Press("StoreVideo"));
        // The row offers cash or diamonds at random.
        Assert.True(Saver.GetInt("Currency") == 5 || Saver.GetSuper("Cash") > cash);
        // The row hides itself once it has paid.
        Assert.False(G.StoreVideoRow.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void RatingAndFollowingPayTheirDiamondsOnce()
    {
        // Each social reward pays 20 diamonds: 20 after rating, 40 after Facebook, 60 after
        // Twitter.
        Week6(0);
        Assert.True(S.Press("MainButtonsStore"));
        // The link is only visible in the printed output, so the output is captured around the
        // press.
        Assert.Contains("OpenURL: http://evbebex.example/example-kicker/rate/", Output(() => S.Press("StoreRate")));
        Assert.Equal(20, Saver.GetInt("Currency"));
        Assert.True(Saver.GetBoolean("HasRated2"));
        Assert.False(G.StoreRowRate.activeSelf);
        Assert.False(G.StoreRowTwitter.activeSelf);
        Assert.Contains("OpenURL: http://facebook.com/examplestudio", Output(() => S.Press("StoreFacebook")));
        Assert.Equal(40, Saver.GetInt("Currency"));
        // A second Facebook press is refused, which proves the reward is paid once.
        Assert.False(S.Press("StoreFacebook"));
        Assert.True(S.Press("StoreTwitter"));
        Assert.Equal(60, Saver.GetInt("Currency"));
        // After a relaunch with nothing new in the save, all three rows stay hidden, so the
        // claimed flags were saved.
        Relaunch(new Dictionary<string, string>());
        Assert.False(G.StoreRowRate.activeSelf);
        Assert.False(G.StoreRowFacebook.activeSelf);
        Assert.False(G.StoreRowTwitter.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void AReachedAchievementIsClaimedForDiamonds()
    {
        // 40000 taps pass the 31.60K goal shown on row 5.
        Week6(0, "Taps", "40000");
        Assert.True(S.Press("MainButtonsProfile"));
        Assert.True(S.Press("ProfileAchievements"));
        Assert.Equal("TAP 31.60K TIMES", G.Rows["AchievementsRow5"].Name.text);
        // Row 0's claim button is checked to be disabled.
        Assert.False(G.Rows["AchievementsRow0"].PurchaseButton.interactable);
        Assert.True(S.Row("AchievementsRow5", true));
        // Claiming pays 1 diamond and raises the saved Achievement5 tier from 0 to 1.
        Assert.Equal(1, Saver.GetInt("Currency"));
        Assert.Equal(1, Saver.GetInt("Achievement5"));
        // The first star fills and the second stays empty, matching tier 1.
        Assert.Same(G.AchievementsStarFilled, G.Rows["AchievementsRow5"].Stars[0].sprite);
        Assert.Same(G.AchievementsStarUnfilled, G.Rows["AchievementsRow5"].Stars[1].sprite);
        NoExceptions();
    }

    [Fact]
    public void TheProfileMutesAndChangesTheName()
    {
        NewPlayer("Ann Lee");
        Assert.True(S.Press("MainButtonsProfile"));
        // Muting music silences both the music and the boss music but not the kick sound.
        Assert.True(S.Press("ProfileMusic"));
        Assert.True(Saver.GetBoolean("MuteMusic"));
        Assert.True(G.MusicSource.mute && G.BossMusic.mute);
        Assert.False(G.KickSource.mute);
        Assert.True(G.ProfileMuteMusic.activeSelf);
        // The sound toggle separately mutes the kick source.
        Assert.True(S.Press("ProfileSound"));
        Assert.True(G.KickSource.mute);
        Assert.True(S.Press("ProfileName"));
        Assert.True(S.Type("LoginInput", "Zed Quinn"));
        Assert.True(S.Press("LoginSubmit"));
        Assert.Equal("Zed Quinn", Saver.Get("PlayerName"));
        // The first word of the typed name becomes the kicker's first name.
        Assert.Equal("Zed", Game.civData["kicker"].nameFirst);
        // After the relaunch, both the name and both mutes come back from the save.
        Relaunch(new Dictionary<string, string>());
        Assert.Equal("Zed Quinn", Menus.PlayerName);
        Assert.True(G.MusicSource.mute && G.KickSource.mute);
        NoExceptions();
    }
}
