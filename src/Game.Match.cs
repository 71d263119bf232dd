/*
 * Runs one timed match against an opponent read from a backquote-separated server response, or
 * against a bot when that response does not fit the expected format or names the player or the
 * player's own team. StartMatch fills the versus screen and fades it out. It then builds the
 * opponent's offense and defense strengths from the week count, runs a countdown, sets InGame and
 * starts RunMatch. RunMatch kicks the opponent's ball automatically and runs the clock each frame,
 * then shows the result screen with payouts. On the way out it handles season-end aging and
 * retirement, starts a new session and may start CrewAdvance. Both coroutines share fields such as
 * UseBot, OpponentSide, ScoreYou, ScoreOpp and StartingGame, so StartMatch must set them up before
 * RunMatch reads them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
    public IEnumerator StartMatch(string response, bool IsRaid)
    {
        print(response);
        GongSource.Play();
        // Wraps the saved boss-song index back to 0 once it reaches the array length, so the
        // lookup below stays in range; for example, index 4 with four songs becomes 0.
        if (Saver.GetInt("BossSong") >= BossSongs.Length)
            Saver.SetInt("BossSong", 0);
        BossMusic.clip = BossSongs[Saver.GetInt("BossSong")];
        BossMusic.volume = 0.5f;
        BossMusic.Play();
        // Chooses the side of the opponent's tee; the value becomes x = -0.25 or 0.25 when the tee
        // is placed below.
        if (Random.value > 0.5f)
            OpponentSide = -1;
        else
            OpponentSide = 1;

        // Starts false each match and turns true if the response is unusable, or if the opponent
        // has the player's own name or team name.
        UseBot = false;
        // The response is used only with exactly five fields and a first field of "1"; fields[2]
        // and fields[3] are shown in the same "(tag) NAME" layout the player's own team uses
        // below, and fields[4] picks the icon.
        string[] fields = Regex.Split(response, "`");
        if (fields.Length == 5 && fields[0] == "1")
        {
            VersusNameOpp.text = Menus.NUnEscapeURL(fields[1]).ToUpper();
            if (fields[2] == string.Empty)
            {
                VersusIconOpp.sprite = CrewNoIcon;
                VersusNameCrewOpp.text = Loc.L("No team").ToUpper();
            }
            else
            {
                // Clamp keeps any icon number inside CrewIcons; int.Parse still throws on
                // non-numeric text.
                VersusIconOpp.sprite = CrewIcons[Mathf.Clamp(int.Parse(fields[4]), 0, CrewIcons.Count - 1)];
                VersusNameCrewOpp.text = "(" + Menus.NUnEscapeURL(fields[2]).ToUpper() + ") " + Menus.NUnEscapeURL(fields[3]).ToUpper();
            }
            // Team names are compared after ToUpper on both sides; an empty team field is
            // excluded, so a teamless opponent never matches the player's saved team name.
            if (fields[2] != string.Empty && Menus.NUnEscapeURL(fields[3]).ToUpper() == Saver.Get("CrewName").ToUpper())
                UseBot = true;
            if (Menus.NUnEscapeURL(fields[1]).ToUpper() == Menus.PlayerName.ToUpper())
                UseBot = true;
        }
        else
        {
            UseBot = true;
        }

        // Bot labels overwrite whatever was filled in from the response.
        if (UseBot)
        {
            VersusNameOpp.text = Loc.L("AI Player").ToUpper();
            VersusNameCrewOpp.text = string.Empty;
            VersusIconOpp.sprite = CrewNoIcon;
        }
        ScoreMatchNameOpp.text = VersusNameOpp.text;

        VersusNameYou.text = Menus.PlayerName.ToUpper();
        if (Saver.GetInt("CrewID") == 0)
        {
            VersusIconYou.sprite = CrewNoIcon;
            VersusNameCrewYou.text = Loc.L("No team").ToUpper();
        }
        else
        {
            VersusIconYou.sprite = CrewIcons[Mathf.Clamp(Saver.GetInt("CrewIcon"), 0, CrewIcons.Count - 1)];
            VersusNameCrewYou.text = "(" + Saver.Get("CrewTag") + ") " + Saver.Get("CrewName").ToUpper();
        }
        ScoreMatchNameYou.text = VersusNameYou.text;

        VersusMatchup.SetActive(true);
        VersusLoading.gameObject.SetActive(false);
        // The matchup stays on screen for 2 seconds before the fade starts.
        yield return new WaitForSeconds(2f);

        // t grows by twice the frame time, so the fade lasts about half a second; because the loop
        // ends as soon as t reaches 1, alpha may stop just above 0.
        for (float t = 0f; t < 1f; t += Time.deltaTime * 2f)
        {
            VersusCanvas.alpha = Mathf.Lerp(1f, 0f, t);
            yield return null;
        }

        VersusMenu.SetActive(false);
        ScoreMatchMenu.SetActive(true);
        ScorePracticeMenu.SetActive(false);
        ScoreMatchYou.text = "0";
        ScoreMatchOpp.text = "0";
        ScoreMatchTimer.text = MatchLength.ToString("F1");

        OppTee.SetActive(true);
        Vector3 teePosition = OppTee.transform.position;
        teePosition.x = 0.25f * OpponentSide;
        OppTee.transform.position = teePosition;

        for (float t = 0f; t < 1f; t += Time.deltaTime * 2f)
        {
            ScorePracticeCanvas.alpha = Mathf.Lerp(1f, 0f, t);
            ScoreMatchCanvas.alpha = Mathf.Lerp(0f, 1f, t);
            // The tee grows from nothing to full size in the same half second; the assignments
            // after the loop snap all three values to their end states, since the last frame's t
            // is below 1.
            OppTee.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(0.03f, 0.01581643f, 0.03f), t);
            yield return null;
        }
        ScorePracticeCanvas.alpha = 0f;
        ScoreMatchCanvas.alpha = 1f;
        OppTee.transform.localScale = new Vector3(0.03f, 0.01581643f, 0.03f);

        StartCoroutine_Auto(SpawnBall(false));

        int index = 0;
        // An offense slot opens once TotalWeek()+1 >= 2*index. At week 0 only index 0 qualifies.
        // Every slot except "ekicker" then loses 13+2*(index-1), so index 0 loses 11 and index 2
        // loses 15. Any negative result is clamped to 0 below.
        foreach (CivObj player in offenseDataOpp)
        {
            if (TotalWeek() + 1 >= index * 2)
            {
                player.owned = GenerateOpponent(IsRaid);
                if (player.id != "ekicker")
                    player.owned = player.owned - (13 + 2 * (index - 1));
            }
            else
            {
                player.owned = 0;
            }
            if (player.owned > 0)
            {
                print(player.id);
                print(player.owned);
            }
            // The upper bound is infinite, so the clamp only lifts negative values to 0.
            player.owned = (int)Mathf.Clamp(player.owned, 0f, float.PositiveInfinity);
            GeneratePlayer(player);
            index++;
        }

        index = 0;
        foreach (CivObj player in defenseDataOpp)
        {
            // Defense slots open only from DefenseAllowedWeek, then one more every two weeks. For
            // example, with DefenseAllowedWeek 5 and TotalWeek() 8, 9-5=4 opens indices 0 to 2.
            // The subtraction applies to locked slots too, which then clamp to 0.
            if (TotalWeek() + 1 >= DefenseAllowedWeek && TotalWeek() + 1 - DefenseAllowedWeek >= index * 2)
                player.owned = GenerateOpponent(IsRaid);
            else
                player.owned = 0;
            player.owned = player.owned - (13 + 2 * index);
            if (player.owned > 0)
            {
                print(player.id);
                print(player.owned);
            }
            player.owned = (int)Mathf.Clamp(player.owned, 0f, float.PositiveInfinity);
            GeneratePlayer(player);
            index++;
        }

        // The week is clamped to 0-100 and scaled to the last texture index, then multiplied by
        // two random values, which favours low indices. For example, week 50 with 11 textures
        // gives 0.5*10=5; times 0.6*0.5 that is 1.5, which Mathf.Round takes to 2. Before week 3
        // the index is always 0.
        int ballIndex = (int)Mathf.Round(Mathf.Clamp(TotalWeek(), 0, 100) / 100f * (BallTextures.Length - 1) * Random.value * Random.value);
        if (TotalWeek() < 3)
            ballIndex = 0;
        BallMatOpp.mainTexture = BallTextures[Mathf.Clamp(ballIndex, 0, BallTextures.Length - 1)];

        OpponentFound = true;

        CountdownMenu.SetActive(true);
        // Each number shows for about one second while it scales from 1 to 1.5. Its alpha runs
        // from 2 down to 0, so it only falls below 1 in the second half.
        for (int number = 0; number < CountdownNumbers.Length; number++)
        {
            CountdownNumbers[number].gameObject.SetActive(true);
            RectTransform numberRect = CountdownNumbers[number].gameObject.GetComponent<RectTransform>();
            numberRect.localScale = Vector3.one;
            for (float t = 0f; t < 1f; t += Time.deltaTime * 1f)
            {
                Color numberColor = CountdownNumbers[number].color;
                numberColor.a = 2f - t * 2f;
                CountdownNumbers[number].color = numberColor;
                numberRect.localScale = Vector3.one * (1f + t * 0.5f);
                yield return null;
            }
            CountdownNumbers[number].gameObject.SetActive(false);
        }
        CountdownMenu.SetActive(false);

        // Scores and the clock are reset only after the countdown; debug builds shorten the match
        // to 7 seconds.
        StartingGame = false;
        InGame = true;
        ScoreYou = new Super(0f);
        ScoreOpp = new Super(0f);
        MatchTimeRemaining = MatchLength;
        if (Debug.isDebugBuild)
            MatchTimeRemaining = 7;
        FirstSpawnOpp = true;
        StartCoroutine_Auto(RunMatch(IsRaid));
    }

    /// <summary>
    /// Started by StartMatch; loops once per frame until MatchTimeRemaining reaches 0, then runs
    /// the result and follow-up screens in order.
    /// </summary>
    public IEnumerator RunMatch(bool IsRaid)
    {
        // sinceKick starts at 99 against a delay of 0, so the first kick fires on the first frame
        // unless startAfter holds it back.
        float sinceKick = 99f;
        float kickDelay = 0f;
        // kickPace scales the gap between kicks: at 1 the gap is 0.1-0.15 s, at 1.3 it is
        // 0.13-0.195 s; week 0 and debug builds use 1.
        float kickPace = Random.Range(1f, 1.3f);
        if (TotalWeek() == 0 || Debug.isDebugBuild)
            kickPace = 1f;

        // Against a real opponent outside debug builds, each has a 2% chance: the opponent stops
        // kicking once the time left falls to stopBefore seconds, or waits startAfter seconds
        // before the first kick.
        float stopBefore = 0f;
        if (Random.value > 0.98f && !UseBot && !Debug.isDebugBuild)
            stopBefore = Random.Range(0f, 5f);
        float startAfter = 0f;
        if (Random.value > 0.98f && !UseBot && !Debug.isDebugBuild)
            startAfter = Random.Range(0f, 4f);
        float elapsed = 0f;

        StartCoroutine("ExecutePointsOpp");
        while (MatchTimeRemaining > 0f)
        {
            if (sinceKick >= kickDelay && MatchTimeRemaining > stopBefore && elapsed > startAfter)
            {
                kickDelay = Random.Range(0.1f, 0.15f) * kickPace;
                sinceKick = 0f;
                KickBall(false);
            }
            // Clamped at 0 so the timer text never shows a negative value; the loop exits on the
            // frame it reaches 0.
            MatchTimeRemaining = Mathf.Clamp(MatchTimeRemaining - Time.deltaTime, 0f, float.PositiveInfinity);
            ScoreMatchTimer.text = MatchTimeRemaining.ToString("F1");
            sinceKick += Time.deltaTime;
            elapsed += Time.deltaTime;
            yield return null;
        }
        // Stopped by the same string name it was started with, which a string-started coroutine
        // requires.
        StopCoroutine("ExecutePointsOpp");

        InGame = false;
        GongSource.Play();
        // A ball still waiting on the opponent's tee is hidden before the tee itself is turned
        // off.
        if (OppBallOnTee)
            BallsOpp[BallIndexOpp].gameObject.SetActive(false);
        OppTee.SetActive(false);
        StopCoroutine("FlashDot");
        // Stays true while the result screens run and is cleared just before the method returns.
        StartingGame = true;

        GameOverMenu.SetActive(true);
        GameOverIconYou.sprite = VersusIconYou.sprite;
        GameOverExitButton.interactable = false;
        GameOverNameYou.text = VersusNameYou.text;
        GameOverCrewYou.text = VersusNameCrewYou.text;
        GameOverScoreYou.text = ScoreMatchYou.text;
        GameOverIconOpp.sprite = VersusIconOpp.sprite;
        GameOverNameOpp.text = VersusNameOpp.text;
        GameOverCrewOpp.text = VersusNameCrewOpp.text;
        GameOverScoreOpp.text = ScoreMatchOpp.text;
        WatchingVideo = false;
        GameOverBonusMenu.SetActive(false);

        // Players without a team see the medal info; after a win, once CrewAllowedWeek is reached,
        // they also get tutorial 13.
        if (Saver.GetInt("CrewID") == 0)
        {
            if (TotalWeek() + 1 >= CrewAllowedWeek && ScoreYou > ScoreOpp)
                Tutorial(13);
            GameOverMedalInfo.SetActive(true);
        }
        else
        {
            GameOverMedalInfo.SetActive(false);
        }

        // Only one branch runs: a draw or a loss pays nothing; a win pays by week, team membership
        // and raid status.
        if (ScoreYou == ScoreOpp)
        {
            GameOverResult.text = Loc.L("Draw").ToUpper();
            GameOverResult.gameObject.SendMessage("GradientColor", new Color(0.77f, 0.77f, 0.77f));
            GameOverPayoutDiamondsValue = 0;
            GameOverPayoutTrophiesValue = 0;
            GameOverPayoutMedalsValue = 0;
            LoseSound.Play();
        }
        else if (ScoreYou < ScoreOpp)
        {
            Menus.Score("totalLosses");
            GameOverResult.text = Loc.L("Defeat").ToUpper();
            GameOverResult.gameObject.SendMessage("GradientColor", new Color(1f, 0.33f, 0.33f));
            GameOverPayoutDiamondsValue = 0;
            GameOverPayoutTrophiesValue = 0;
            GameOverPayoutMedalsValue = 0;
            LoseSound.Play();
        }
        else
        {
            Menus.Score("totalWins");
            GameOverResult.text = Loc.L("Victory").ToUpper();
            GameOverResult.gameObject.SendMessage("GradientColor", new Color(0.47f, 0.96f, 0.52f));
            GameOverPayoutDiamondsValue = 0;
            // A trophy is paid only for a non-raid win in the final week. Medals need a team and a
            // non-raid win: 2 from week WeeksInYear-PlayoffWeeks on, otherwise 1. For example,
            // with 16 weeks and 3 playoff weeks, week 13 and later pay 2.
            if (Saver.GetInt("SeasonWeek") == WeeksInYear && !IsRaid)
                GameOverPayoutTrophiesValue = 1;
            else
                GameOverPayoutTrophiesValue = 0;
            if (Saver.GetInt("CrewID") != 0 && !IsRaid)
            {
                if (Saver.GetInt("SeasonWeek") >= WeeksInYear - PlayoffWeeks)
                    GameOverPayoutMedalsValue = 2;
                else
                    GameOverPayoutMedalsValue = 1;
            }
            else
            {
                GameOverPayoutMedalsValue = 0;
            }
            // Half the time the bonus-video offer appears, but only when a video is cached,
            // outside raids and after week 0.
            if (Menu.CachedVideo() && !IsRaid && TotalWeek() != 0 && Random.value > 0.5f)
            {
                Tutorial(12);
                GameOverBonusMenu.SetActive(true);
            }
            CompleteSound.Play();
            if (IsRaid)
                Menu.Achievement("winChallenge", 100f);
        }

        GameOverPayoutDiamonds.text = GameOverPayoutDiamondsValue.ToString();
        GameOverPayoutTrophies.text = GameOverPayoutTrophiesValue.ToString();
        GameOverPayoutMedals.text = GameOverPayoutMedalsValue.ToString();
        // The bonus column shows the tuned diamond amount, the same trophy count and double the
        // medals.
        GameOverPayoutBonusDiamonds.text = Mathf.Round(Menus.Tune("TuneVideoDiamonds")).ToString();
        GameOverPayoutBonusTrophies.text = GameOverPayoutTrophiesValue.ToString();
        GameOverPayoutBonusMedals.text = (GameOverPayoutMedalsValue * 2).ToString();

        for (float t = 0f; t < 1f; t += Time.deltaTime * 2.5f)
        {
            GameOverCanvas.alpha = Mathf.Lerp(0f, 1f, t);
            yield return null;
        }
        GameOverCanvas.alpha = 1f;

        // With no bonus offer, the exit button unlocks after 2 seconds; with an offer it stays
        // locked here.
        if (!GameOverBonusMenu.activeSelf)
        {
            yield return new WaitForSeconds(2f);
            GameOverExitButton.interactable = true;
        }

        float pulse = 0f;
        // Runs until something else hides GameOverMenu. |sin| keeps brightness between 0.5 and 1
        // and repeats about every 0.45 s (π/7). The medal bonus pulses only when medals were paid;
        // otherwise it stays fully opaque.
        while (GameOverMenu.activeSelf)
        {
            pulse += Time.deltaTime * 7f;
            float brightness = 0.5f + Mathf.Abs(Mathf.Sin(pulse)) * 0.5f;

            Color diamondsColor = GameOverPayoutBonusDiamonds.color;
            diamondsColor.a = brightness;
            GameOverPayoutBonusDiamonds.color = diamondsColor;

            Color medalsColor = GameOverPayoutBonusMedals.color;
            if (GameOverPayoutMedalsValue > 0)
                medalsColor.a = GameOverPayoutBonusDiamonds.color.a;
            else
                medalsColor.a = 1f;
            GameOverPayoutBonusMedals.color = medalsColor;

            Color videoTextColor = GameOverVideoText.color;
            videoTextColor.a = GameOverPayoutBonusDiamonds.color.a;
            GameOverVideoText.color = videoTextColor;

            GameOverBonusVideo.color = new Color(brightness, brightness, brightness, 1f);
            yield return null;
        }

        if (!IsRaid)
        {
            if (ScoreYou > ScoreOpp)
            {
                // A non-raid win in the final week counts as a championship, shows the title
                // screen, ages the roster and saves.
                if (Saver.GetInt("SeasonWeek") == WeeksInYear)
                {
                    Tutorial(19);
                    Saver.SetInt("TotalChampionships", Saver.GetInt("TotalChampionships") + 1);
                    ChampionMenu.SetActive(true);
                    ChampionTitleFirstLine.text = (2015 + Saver.GetInt("SeasonYear")).ToString();
                    if (Settings.Language == "English")
                        ChampionTitleFirstLine.text = ChampionTitleFirstLine.text + " WORLD";

                    // Every defense player, and every offense player except "kicker", ages a year.
                    // An owned player whose new age reaches a random threshold from 26 to 31 (the
                    // int Random.Range excludes 32) retires and is marked unsigned.
                    List<CivObj> retired = new List<CivObj>();
                    foreach (CivObj player in offenseData)
                    {
                        if (player.id != "kicker")
                        {
                            player.age = player.age + 1;
                            if (player.age >= Random.Range(26, 32) && player.owned > 0)
                            {
                                retired.Add(player);
                                player.signed = false;
                            }
                        }
                    }
                    foreach (CivObj player in defenseData)
                    {
                        player.age = player.age + 1;
                        if (player.age >= Random.Range(26, 32) && player.owned > 0)
                        {
                            retired.Add(player);
                            player.signed = false;
                        }
                    }

                    for (int row = 0; row < ChampionRetiredRows.Length; row++)
                        ChampionRetiredRows[row].SetActive(false);
                    if (retired.Count == 0)
                    {
                        ChampionRetiredNone.SetActive(true);
                    }
                    else
                    {
                        Tutorial(18);
                        ChampionRetiredNone.SetActive(false);
                        // Only as many retirees as there are rows are listed; any extra ones are
                        // still retired but not shown.
                        for (int row = 0; row < ChampionRetiredRows.Length; row++)
                        {
                            if (row < retired.Count)
                            {
                                ChampionRetiredRows[row].SetActive(true);
                                ChampionRetiredRowNamesFirst[row].text = retired[row].nameFirst.ToUpper();
                                ChampionRetiredRowNamesLast[row].text = retired[row].nameLast.ToUpper();
                                ChampionRetiredRowPositions[row].text = retired[row].abbreviation;
                            }
                        }
                    }
                    SaveGame();
                }

                ScorePracticeMenu.SetActive(true);
                ScoreRematch.gameObject.SetActive(false);
                // Boxes are stacked at y = -74.4 - 66.2*box, so box 1 sits at -140.6. The first
                // box is fully visible, the next two are at half alpha and the rest are hidden,
                // which needs at least three boxes.
                for (int box = 0; box < ScorePracticeBoxCanvases.Length; box++)
                {
                    Vector2 boxPosition = ScorePracticeBoxes[box].anchoredPosition;
                    boxPosition.y = -74.4f + box * -66.2f;
                    ScorePracticeBoxes[box].anchoredPosition = boxPosition;
                    ScorePracticeBoxCanvases[box].alpha = 0f;
                }
                ScorePracticeBoxCanvases[0].alpha = 1f;
                ScorePracticeBoxCanvases[1].alpha = 0.5f;
                ScorePracticeBoxCanvases[2].alpha = 0.5f;
            }
            else
            {
                ScorePracticeMenu.SetActive(false);
                ScoreRematch.gameObject.SetActive(true);
            }
        }

        // Rematch stays disabled during the fade so it cannot be pressed mid-transition.
        ScoreRematch.interactable = false;
        ScoreMatchMenu.SetActive(false);
        for (float t = 0f; t < 1f; t += Time.deltaTime * 2f)
        {
            ScoreRematchCanvas.alpha = Mathf.Lerp(0f, 1f, t);
            ScorePracticeCanvas.alpha = Mathf.Lerp(0f, 1f, t);
            OppTee.transform.localScale = Vector3.Lerp(new Vector3(0.03f, 0.01581643f, 0.03f), Vector3.zero, t);
            yield return null;
        }
        ScorePracticeCanvas.alpha = 1f;
        ScoreRematchCanvas.alpha = 1f;
        ScoreRematch.interactable = true;

        if (!IsRaid)
        {
            // After a loss or draw, at most one tutorial runs, checked in the order 7, 21, 23,
            // then 26. Tutorial 26 needs quarterback above 80 with widecornerback under half of
            // it, for example 100 and 40, giving 0.4; the *1f makes this float division.
            if (ScoreYou <= ScoreOpp)
            {
                if (!Saver.GetBoolean("SeenTutorial7"))
                    Tutorial(7);
                else if (!Saver.GetBoolean("SeenTutorial21"))
                    Tutorial(21);
                else if (!Saver.GetBoolean("SeenTutorial23"))
                    Tutorial(23);
                else if (civData["quarterback"].owned > 80 && civData["widecornerback"].owned * 1f / civData["quarterback"].owned < 0.5f)
                    Tutorial(26);
                StartNewSession(false);
            }
            else
            {
                // A win stores a new weather seed (0-199) and saves it before applying the weather
                // and starting the next session.
                Tutorial(8);
                Saver.SetInt("WeatherSeed", Random.Range(0, 200));
                Saver.Save();
                SetWeather();
                StartNewSession(true);
            }
        }
        else
        {
            // After a raid, the main music fades back to 0.85 and the boss music fades out.
            StartNewSession(false);
            StartCoroutine_Auto(Menu.FadeAudio(MusicSource, 0.85f, 0.2f));
            StartCoroutine_Auto(Menu.FadeAudio(BossMusic, 0f, 0.2f));
        }

        StartingGame = false;
        // CrewAdvance starts only when medals or trophies were paid and WatchingVideo, cleared
        // when the result screen opened, is still false.
        if (!WatchingVideo && (GameOverPayoutMedalsValue > 0 || GameOverPayoutTrophiesValue > 0))
            StartCoroutine_Auto(CrewAdvance(GameOverPayoutMedalsValue, GameOverPayoutTrophiesValue));
    }
}
