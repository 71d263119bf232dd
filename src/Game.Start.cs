/*
 * Builds the whole game scene once at startup, on one component that keeps all of its state in
 * fields. Start runs in a fixed order. It caches components and pools, defines the skills, sorts
 * and mirrors the civ data into team lists, creates every UI row, and fixes the season and
 * server-sync flags. Only then does it load or create a save and pick between a normal session and
 * a pending challenge match. The work ends by selecting the offense pane and starting the
 * long-running coroutines that drive the game loop.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
    public virtual void Start()
    {
        // Menu is cached first because later steps call Login, FirstAd, Popup and the fade
        // coroutines through it.
        Menu = ((Menus)GetComponent(typeof(Menus)));
        TheGame = this;
        TheTest();
        if (Settings.Language == "Japanese")
            DefenseHeaderTitle.fontSize = 26;
        // Below quality level 5, every object in QualityObjects is switched off; at 5 or above
        // they keep their scene state.
        if (Settings.Quality < 5)
            for (int qualityIndex = 0; qualityIndex < QualityObjects.Length; qualityIndex++)
                QualityObjects[qualityIndex].SetActive(false);
        var sources = AudioSourceParent.GetComponentsInChildren(typeof(AudioSource));
        MusicSources = new List<GameObject>();
        SoundSources = new List<GameObject>();
        StartCoroutine(FlashNotifications());
        // Audio sources are split by GameObject name alone: only objects named exactly MusicSource
        // or BossMusic count as music, and every other child source counts as sound.
        foreach (var source in sources)
        {
            if (source.gameObject.name == "MusicSource" || source.gameObject.name == "BossMusic")
                MusicSources.Add(source.gameObject);
            else
                SoundSources.Add(source.gameObject);
        }
        // ToggleMute runs only after both lists are filled, so it sees every source found above.
        ToggleMute();
        StartingPosition = transform.position;
        RenderSettings.ambientLight = new Color(0.4f, 0.4f, 0.4f, 1.0f);
        // Pools 150 own-team and 150 opponent balls, plus one kicked flag per slot for each team,
        // all indexed the same way. For example, Balls[7], BallsOpp[7], BallsKicked[7] and
        // BallsKickedOpp[7] all describe slot 7.
        Balls = new Transform[150];
        BallsOpp = new Transform[Balls.Length];
        BallsKicked = new bool[Balls.Length];
        BallsKickedOpp = new bool[Balls.Length];
        GameObject ballParent = new GameObject("Ball Parent");
        for (int index = 0; index < Balls.Length; index++)
        {
            // Each clone is made before the template's physics and collider are turned off further
            // down. The clones therefore keep the template's original Rigidbody and Collider
            // settings.
            Balls[index] = ((GameObject)Instantiate(Ball.gameObject)).transform;
            Balls[index].gameObject.GetComponent<Renderer>().material = BallMat;
            BallsOpp[index] = ((GameObject)Instantiate(Ball.gameObject)).transform;
            BallsOpp[index].gameObject.GetComponent<Renderer>().material = BallMatOpp;
            Balls[index].gameObject.SetActive(false);
            BallsOpp[index].gameObject.SetActive(false);
            BallsOpp[index].name = "BallOpp";
            Balls[index].transform.SetParent(ballParent.transform);
            BallsOpp[index].transform.SetParent(ballParent.transform);
        }
        // SkillDates, and the other Skill arrays below, are sized from SkillSprites. This keeps
        // every per-skill array the same length.
        SkillDates = new DateTime[SkillSprites.Length];
        // Pools 100 inactive cash pickups under one parent. PickupValues and PickupsLive are
        // parallel arrays indexed by the same pickup slot.
        Pickups = new GameObject[100];
        PickupValues = new Super[Pickups.Length];
        GameObject cashParent = new GameObject("Cash Parent");
        for (int index = 0; index < Pickups.Length; index++)
        {
            Pickups[index] = (GameObject)Instantiate(Cash);
            Pickups[index].SetActive(false);
            Pickups[index].transform.SetParent(cashParent.transform);
        }
        PickupsLive = new bool[Pickups.Length];
        // The template scale is stored before any clone is changed, so the original pickup size
        // stays available.
        CashSize = Cash.transform.localScale;
        float offenseAngle = Mathf.Atan2(transform.position.x * -1.0f, transform.position.z * -1.0f + 48.0f) * Mathf.Rad2Deg;
        // The template ball is hidden and its physics are disabled. Only the pooled clones are
        // meant to appear in play.
        Ball.gameObject.SetActive(false);
        Ball.rigidbody.useGravity = false;
        Ball.rigidbody.isKinematic = true;
        Ball.collider.enabled = false;
        SkillAmounts = new int[SkillSprites.Length];
        SkillDurations = new int[SkillSprites.Length];
        SkillCooldowns = new int[SkillSprites.Length];
        SkillActive = new bool[SkillSprites.Length];
        SkillReqs = new Req[SkillSprites.Length];
        // Skills are defined by index, and SkillSprites must have at least eight entries because
        // slots 0 through 7 are written directly. Each skill pairs an amount, a duration, a
        // cooldown and a requirement of a civ key plus a level. For example, skill 1 needs kicker
        // at level 50, and skills 6 and 7 have zero duration.
        SkillAmounts[0] = 10;
        SkillDurations[0] = 20;
        SkillCooldowns[0] = 600;
        SkillReqs[0] = new Req("kicker", 1);
        SkillAmounts[1] = 200;
        SkillDurations[1] = 30;
        SkillCooldowns[1] = 1200;
        SkillReqs[1] = new Req("kicker", 50);
        SkillAmounts[2] = 100;
        SkillDurations[2] = 20;
        SkillCooldowns[2] = 1200;
        SkillReqs[2] = new Req("kicker", 200);
        SkillAmounts[3] = 100;
        SkillDurations[3] = 20;
        SkillCooldowns[3] = 600;
        SkillReqs[3] = new Req("quarterback", 250);
        SkillAmounts[4] = 10;
        SkillDurations[4] = 20;
        SkillCooldowns[4] = 900;
        SkillReqs[4] = new Req("quarterback", 400);
        SkillAmounts[5] = 10;
        SkillDurations[5] = 20;
        SkillCooldowns[5] = 600;
        SkillReqs[5] = new Req("middlelinebacker", 500);
        SkillAmounts[6] = 100;
        SkillDurations[6] = 0;
        SkillCooldowns[6] = 3600;
        SkillReqs[6] = new Req("kicker", 600);
        SkillAmounts[7] = 100;
        SkillDurations[7] = 0;
        SkillCooldowns[7] = 7200;
        SkillReqs[7] = new Req("kicker", 800);
        // SkillRows, SkillImages, SkillRowTitles and SkillRowCooldowns are read with the same
        // index, so each must be at least as long as SkillSprites. In debug builds every level
        // requirement drops to 0 before any text is built from it.
        for (int index = 0; index < SkillSprites.Length; index++)
        {
            if (Debug.isDebugBuild) SkillReqs[index].Amount = 0;
            Menus.AddButtonListener(SkillRows[index], UseSkillButtonReceiver, index);
            SkillImages[index].sprite = SkillSprites[index];
            // Title keys are built from the index, so skill 3 looks up SkillTitle3 and shows it in
            // upper case.
            SkillRowTitles[index].text = Loc.L("SkillTitle" + index.ToString()).ToUpper();
            SkillRowCooldowns[index].text = SecondsToUnit(SkillCooldowns[index], true);
        }
        // The doubler flag is always cleared at launch, whatever was saved.
        Saver.Set("SkillDoublerActive", false);
        // Civ data must be set up and localized before it is sorted, because the sorting reads
        // each entry's type, id and image.
        SetupCivData();
        LocalizeCivData();
        // Categorize civ data
        resourceData = new List<CivObj>();
        statData = new List<CivObj>();
        offenseData = new List<CivObj>();
        defenseData = new List<CivObj>();
        offenseDataOpp = new List<CivObj>();
        defenseDataOpp = new List<CivObj>();
        // Each entry goes into at most one list, chosen by its type string. Entries of any other
        // type are still kept in civData but join no list.
        foreach (string use in civData.Keys)
        {
            if (civData[use].type == "resource")
            {
                resourceData.Add(civData[use]);
            }
            else if (civData[use].type == "stat")
            {
                statData.Add(civData[use]);
            }
            else if (civData[use].type == "offense")
            {
                offenseData.Add(civData[use]);
            }
            else if (civData[use].type == "defense")
            {
                defenseData.Add(civData[use]);
            }

            // An entry with no image falls back to a Resources sprite named type plus id. For
            // example, type offense and id a load offensea. If that lookup fails, the image stays
            // null.
            if (civData[use].image == null)
            {
                var resourceSprite = (Sprite)Resources.Load(civData[use].type + civData[use].id, typeof(Sprite));
                if (resourceSprite != null)
                {
                    civData[use].image = resourceSprite;
                }
            }
        }
        // Builds the reverse link from each offense entry back to the defense entries that name
        // it. If defense d1 lists a in offensiveCovers, a.defensiveCovers gains d1. An offense
        // entry that no defense names keeps whatever defensiveCovers it already had.
        foreach (CivObj off in offenseData)
        {
            var covers = new List<string>();
            foreach (CivObj def in defenseData)
            {
                if (def.offensiveCovers != null)
                    for (int coverIndex = 0; coverIndex < def.offensiveCovers.Length; coverIndex++)
                        if (def.offensiveCovers[coverIndex] == off.id)
                            covers.Add(def.id);
            }
            if (covers.Count > 0)
            {
                off.defensiveCovers = new string[covers.Count];
                for (int copyIndex = 0; copyIndex < covers.Count; copyIndex++)
                    off.defensiveCovers[copyIndex] = covers[copyIndex];
            }
        }
        OffensePositionIndex = 0;
        DefensePositionIndex = 0;
        // Duplicate players for other team
        foreach (CivObj off in offenseData)
        {
            CivObj dup = new CivObj("Offense");
            dup.yourTeam = false;
            dup.id = "e" + off.id;
            dup.subType = off.subType;
            dup.defensiveCovers = off.defensiveCovers;
            dup.weightRange = off.weightRange;
            dup.heightRange = off.heightRange;
            dup.stats = new Stat[off.stats.Length];
            for (int index = 0; index < off.stats.Length; index++)
                dup.stats[index] = new Stat(off.stats[index].id);
            offenseDataOpp.Add(dup);
            civData[dup.id] = dup;
        }
        foreach (CivObj def in defenseData)
        {
            CivObj dup = new CivObj("Defense");
            dup.yourTeam = false;
            dup.id = "e" + def.id;
            dup.subType = def.subType;
            dup.offensiveCovers = def.offensiveCovers;
            dup.weightRange = def.weightRange;
            dup.heightRange = def.heightRange;
            dup.stats = new Stat[def.stats.Length];
            for (int index = 0; index < def.stats.Length; index++)
                dup.stats[index] = new Stat(def.stats[index].id);
            defenseDataOpp.Add(dup);
            civData[dup.id] = dup;
        }
        // Every UI row goes into Rows under a key: a civ entry, or a name such as PlayerRow3 or
        // SignRow0. A later lookup such as the StadiumRow read depends on AddToRowDictionary
        // having stored that key.
        Rows = new Dictionary<string, RowData>();
        foreach (CivObj data in offenseData)
        {
            var row = (GameObject)Instantiate(RowPrefab);
            // Assigning transform.parent keeps the world transform, which can change scale and
            // depth. The normalization pass after all rows exist resets both.
            row.transform.parent = OffenseScroll.transform;
            AddToRowDictionary(data, row);
        }
        foreach (CivObj data in defenseData)
        {
            var row = (GameObject)Instantiate(RowPrefab);
            row.transform.parent = DefenseScroll.transform;
            AddToRowDictionary(data, row);
        }
        // Player stats rows
        for (int index = 0; index < 7; index++)
        {
            GameObject row = (GameObject)Instantiate(RowPlayerPrefab);
            row.transform.SetParent(PlayerStatsParent.transform);
            AddToRowDictionary("PlayerRow" + index.ToString(), row);
        }
        // Player signing rows
        for (int index = 0; index < NumberOfSignRows; index++)
        {
            GameObject row = (GameObject)Instantiate(RowSignPrefab);
            row.transform.SetParent(PlayerSignParent.transform);
            AddToRowDictionary("SignRow" + index.ToString(), row);
        }
        // Stadium upgrades and balls rows
        for (int index = 0; index < NumberOfStadiumUpgrades + BallTextures.Length; index++)
        {
            GameObject row = (GameObject)Instantiate(RowStadiumPrefab);
            row.transform.SetParent(StadiumRowParent.transform);
            AddToRowDictionary("StadiumRow" + index.ToString(), row);
            var rowData = Rows["StadiumRow" + index.ToString()];
            if (index < NumberOfStadiumUpgrades)
            {
                rowData.Image.sprite = (Sprite)Resources.Load("Stadium" + index.ToString(), typeof(Sprite));
                rowData.Name.text = Loc.L("Stadium" + index.ToString()).ToUpper();
                rowData.ReqImages[0].sprite = RowCashIcon;
            }
            else
            {
                rowData.Image.sprite = (Sprite)Resources.Load("StadiumBall" + (index - NumberOfStadiumUpgrades).ToString(), typeof(Sprite));
                // Ball names are set only in English; other languages get an empty name. Ball 11
                // uses a localized name, and any ball past 11 keeps the prefab's text.
                if (Settings.Language != "English")
                    rowData.Name.text = string.Empty;
                else if (index - NumberOfStadiumUpgrades == 0)
                    rowData.Name.text = "STANDARD BALL";
                else if (index - NumberOfStadiumUpgrades == 1)
                    rowData.Name.text = "ROOKIE GREEN BALL";
                else if (index - NumberOfStadiumUpgrades == 2)
                    rowData.Name.text = "ROOKIE PURPLE BALL";
                else if (index - NumberOfStadiumUpgrades == 3)
                    rowData.Name.text = "ROOKIE BLUE BALL";
                else if (index - NumberOfStadiumUpgrades == 4)
                    rowData.Name.text = "ROOKIE CYAN BALL";
                else if (index - NumberOfStadiumUpgrades == 5)
                    rowData.Name.text = "ROOKIE SILVER BALL";
                else if (index - NumberOfStadiumUpgrades == 6)
                    rowData.Name.text = "VETERAN GREEN BALL";
                else if (index - NumberOfStadiumUpgrades == 7)
                    rowData.Name.text = "VETERAN PURPLE BALL";
                else if (index - NumberOfStadiumUpgrades == 8)
                    rowData.Name.text = "VETERAN BLUE BALL";
                else if (index - NumberOfStadiumUpgrades == 9)
                    rowData.Name.text = "VETERAN CYAN BALL";
                else if (index - NumberOfStadiumUpgrades == 10)
                    rowData.Name.text = "VETERAN SILVER BALL";
                else if (index - NumberOfStadiumUpgrades == 11)
                    rowData.Name.text = Loc.L("Golden Ball").ToUpper();
                rowData.ReqImages[0].sprite = RowCashIcon;
            }
        }
        // Achievement rows
        AchievementsSuffixes = new string[9];
        AchievementsSeen = new bool[AchievementsSuffixes.Length];
        // Each suffix holds the _XXX_ placeholder. English uses a full sentence, and other
        // languages use the placeholder followed by a localized unit word.
        if (Settings.Language == "English") AchievementsSuffixes[0] = "Earn _XXX_ cash";
        else AchievementsSuffixes[0] = "_XXX_ " + Loc.L("Currency");
        if (Settings.Language == "English") AchievementsSuffixes[1] = "Win _XXX_ matches";
        else AchievementsSuffixes[1] = "_XXX_ " + Loc.L("Wins");
        if (Settings.Language == "English") AchievementsSuffixes[2] = "Win _XXX_ championships";
        else AchievementsSuffixes[2] = "_XXX_ " + Loc.L("Championships");
        if (Settings.Language == "English") AchievementsSuffixes[3] = "Reach _XXX_ PPS";
        else AchievementsSuffixes[3] = "_XXX_ " + Loc.L("PPS");
        if (Settings.Language == "English") AchievementsSuffixes[4] = "Reach _XXX_ PPT";
        else AchievementsSuffixes[4] = "_XXX_ " + Loc.L("PTS");
        if (Settings.Language == "English") AchievementsSuffixes[5] = "Tap _XXX_ times";
        else AchievementsSuffixes[5] = "_XXX_ " + Loc.L("Taps");
        if (Settings.Language == "English") AchievementsSuffixes[6] = "Level up _XXX_ players";
        else AchievementsSuffixes[6] = "_XXX_ " + Loc.L("Lv");
        if (Settings.Language == "English") AchievementsSuffixes[7] = "Watch _XXX_ videos";
        else AchievementsSuffixes[7] = "_XXX_ " + Loc.L("Videos");
        if (Settings.Language == "English") AchievementsSuffixes[8] = "Run _XXX_ plays";
        else AchievementsSuffixes[8] = "_XXX_ " + Loc.L("Plays");
        for (int index = 0; index < AchievementsSuffixes.Length; index++)
        {
            GameObject row = (GameObject)Instantiate(RowAchievementsPrefab);
            row.transform.SetParent(AchievementsRowParent.transform);
            AddToRowDictionary("AchievementsRow" + index.ToString(), row);
            // Every achievement starts out marked as seen.
            AchievementsSeen[index] = true;
            Rows["AchievementsRow" + index.ToString()].Image.sprite = (Sprite)Resources.Load("Achievements" + index.ToString(), typeof(Sprite));
        }
        // All row viz levels and positions to normal
        foreach (string key in Rows.Keys)
        {
            var row = Rows[key];
            row.Row.GetComponent<RectTransform>().localScale = Vector3.one;
            Vector3 localPosition = row.Row.GetComponent<RectTransform>().localPosition;
            localPosition.z = 0;
            row.Row.GetComponent<RectTransform>().localPosition = localPosition;
            row.Row.SetActive(true);
        }
        // Pluses
        PlusesMenu.SetActive(true);
        Pluses = new Text[PlusesMenu.transform.childCount];
        PlusGradients = new Gradienta[PlusesMenu.transform.childCount];
        PlusRects = new RectTransform[PlusesMenu.transform.childCount];
        int plusIndex = 0;
        foreach (Transform tfPlus in PlusesMenu.transform)
        {
            var plus = tfPlus.gameObject;
            Pluses[plusIndex] = (Text)plus.GetComponent(typeof(Text));
            PlusRects[plusIndex] = (RectTransform)plus.GetComponent(typeof(RectTransform));
            PlusGradients[plusIndex] = (Gradienta)plus.GetComponent(typeof(Gradienta));
            plus.SetActive(false);
            plusIndex++;
        }
        ChampionRetiredRows = new GameObject[7];
        ChampionRetiredRowNamesFirst = new Text[ChampionRetiredRows.Length];
        ChampionRetiredRowNamesLast = new Text[ChampionRetiredRows.Length];
        ChampionRetiredRowPositions = new Text[ChampionRetiredRows.Length];
        // Slot 0 reuses the scene's template row, and the other six slots are clones under the
        // same parent, each reset to unit scale and zero depth. The three child paths must exist
        // in the template, or Find returns null before GetComponent runs.
        for (int index = 0; index < ChampionRetiredRowNamesFirst.Length; index++)
        {
            Transform row;
            if (index == 0)
                row = ChampionRetiredRow.transform;
            else
            {
                row = ((GameObject)Instantiate(ChampionRetiredRow)).transform;
                row.SetParent(ChampionRetiredRow.transform.parent);
                row.transform.localScale = Vector3.one;
                Vector3 localPosition = row.transform.localPosition;
                localPosition.z = 0;
                row.transform.localPosition = localPosition;
            }
            ChampionRetiredRows[index] = row.gameObject;
            ChampionRetiredRowNamesFirst[index] = (Text)row.Find("ChampionRetiredNamePanel/ChampionRetiredNameFirst").GetComponent(typeof(Text));
            ChampionRetiredRowNamesLast[index] = (Text)row.Find("ChampionRetiredNamePanel/ChampionRetiredNameLast").GetComponent(typeof(Text));
            ChampionRetiredRowPositions[index] = (Text)row.Find("ChampionRetiredPosition").GetComponent(typeof(Text));
        }
        // Skills rows
        for (int index = 0; index < SkillRowRequirements.Length; index++)
            SkillRowRequirements[index].text = civData[SkillReqs[index].id].abbreviation + " - " + Loc.L("Lv").ToUpper() + " " + SkillReqs[index].Amount.ToString();
        // Score dots
        ScoreDots = new Image[ScoreDotsParent.transform.childCount];
        int dot = 0;
        // Dots are cached in child order, so ScoreDots[0] is the first child of ScoreDotsParent.
        foreach (Transform dotTransform in ScoreDotsParent.transform)
        {
            ScoreDots[dot] = (Image)dotTransform.gameObject.GetComponent(typeof(Image));
            dot++;
        }
        // Score practice boxes
        ScorePracticeBoxCanvases = new CanvasGroup[ScorePracticeBoxes.Length];
        for (int index = 0; index < ScorePracticeBoxCanvases.Length; index++)
            ScorePracticeBoxCanvases[index] = (CanvasGroup)ScorePracticeBoxes[index].gameObject.GetComponent(typeof(CanvasGroup));
        // Store titles
        for (int index = 0; index < StoreIAPTitles.Length; index++)
            StoreIAPDescriptions[index].text = App.IAPProducts[index].DescriptionLocalized().ToUpper();
        // Store rows
        StoreSaleBanner.transform.parent.gameObject.SetActive(false);
        // The tuned payout is rounded and prefixed with a plus sign, and the three social rows
        // share that text.
        StoreRateTitle.text = "+" + Mathf.Round(Menus.Tune("TuneStoreActionPayout"));
        StoreFacebookTitle.text = StoreRateTitle.text;
        StoreTwitterTitle.text = StoreRateTitle.text;
        StoreVideoRow.SetActive(false);
        // The saved ball index is equipped after the stadium ball rows exist.
        EquipBall(Saver.GetInt("BallEquipped"));
        if (Debug.isDebugBuild)
        {
            // Debug builds force week 6 of year 0 before the sync check. A first launch below
            // still overwrites the week with 1.
            Saver.SetInt("SeasonWeek", 6);
            Saver.SetInt("SeasonYear", 0);
        }
        // Have to be online/sync from server only if within two matches for the week
        if (TotalWeek() + 1 >= PlaysAllowedWeek - 1)
            Menus.SyncServerTime = true;
        else Menus.SyncServerTime = false;
        SetWeather();
        StartCoroutine(WindParticles());
        // Tutorial Practice Hacks
        if (!Saver.GetBoolean("LaunchedBefore"))
        {
            Saver.SetInt("SeasonWeek", 1);
            Saver.SetInt("SeasonPractice", 1);
            ProgressRemaining = PracticeLength();
            foreach (string key in civData.Keys)
                civData[key].init(0);
            GeneratePlayer(civData["kicker"]);
            Menu.Login();
            Saver.Set("LaunchedBefore", true);
            SaveGame();
        }
        else
        {
            OpenGame();
            Tutorial(0);
            CheckResume();
            Menu.FirstAd();
        }
        // Row visibility steps through the follow flags. The first follow row shows until
        // FacebookFollow is set, and then the second follow row shows. Once TwitterFollow is set,
        // both stay hidden whatever the first flag holds.
        if (Saver.GetBoolean("HasRated2"))
            StoreRowRate.SetActive(false);
        StoreRowFacebook.SetActive(true);
        StoreRowTwitter.SetActive(false);
        if (Saver.GetBoolean("FacebookFollow"))
        {
            StoreRowFacebook.SetActive(false);
            StoreRowTwitter.SetActive(true);
        }
        if (Saver.GetBoolean("TwitterFollow"))
        {
            StoreRowFacebook.SetActive(false);
            StoreRowTwitter.SetActive(false);
        }
        // Live production text and cash net
        if (Settings.Language == "English")
        {
            StoreRateDescription.text = "RATE " + App.Name.ToUpper();
            StoreFacebookDescription.text = Loc.L("LIKE US ON FACEBOOK").ToUpper();
            StoreTwitterDescription.text = Loc.L("FOLLOW US ON TWITTER").ToUpper();
        }
        // Each of these counter calls is passed a zero amount, and they run only after the save is
        // loaded or created.
        AddCurrency(0);
        AddWeekly(0);
        AddCareer(0);
        CrewStart();
        AddCash(new Super(0.0f));
        bool idleRaid = false;
        string idleRaidData = Saver.Get("NextRaidData");
        // A saved raid record must split on backticks into exactly five fields, or it is cleared.
        // When the due time has passed, an English player who is 600 seconds or more late gets a
        // missed popup instead of the match. For example, 700 seconds late in English gives the
        // popup and no match, while the same delay in another language still starts the match.
        // Once the due time has passed, the record is cleared either way. A record that is not yet
        // due is left untouched.
        if (Saver.Get("NextRaidData") != string.Empty)
        {
            string[] fields = Regex.Split(Saver.Get("NextRaidData"), "`");
            if (fields.Length == 5)
            {
                if (DateTime.Now.Subtract(Saver.GetDate("NextRaidTime")).TotalSeconds > 0)
                {
                    if (Settings.Language == "English" && DateTime.Now.Subtract(Saver.GetDate("NextRaidTime")).TotalSeconds >= 600)
                        Menu.Popup("You arrived late and missed the challenge!");
                    else
                    {
                        idleRaidData = Saver.Get("NextRaidData");
                        idleRaid = true;
                        print("IdleRaidOnTime");
                    }
                    ResetAsyncRaid();
                }
            }
            else ResetAsyncRaid();
        }
        if (idleRaid)
        {
            StartCoroutine(NewSession(false));
            StartCoroutine(Menu.FadeAudio(MusicSource, 0, 0.2f));
            VersusMenu.SetActive(true);
            VersusMatchup.SetActive(true);
            VersusLoading.gameObject.SetActive(false);
            VersusPlayoffs.SetActive(false);
            VersusWeek.text = Loc.L("Challenge").ToUpper();
            Color challengeColor = new Color(0.38f, 0.56f, 0.86f);
            VersusWeek.gameObject.SendMessage("GradientColor", challengeColor);
            VersusLoadingTitle.color = Color.Lerp(challengeColor, Color.white, 0.5f);
            VersusLoadingMatches.color = VersusLoadingTitle.color;
            VersusCanvas.alpha = 1.0f;
            StartingGame = true;
            ScoreRematch.gameObject.SetActive(false);
            StartCoroutine(StartMatch(idleRaidData, true));
        }
        else
            StartCoroutine(NewSession(false));
        // The offense pane is selected and the player menu closed only after the session choice,
        // and the loop coroutines start last. The Wobble offsets come from the integer
        // Random.Range, so each is a whole number from 0 to 999.
        PaneSelect("Offense");
        PlayerMenu.SetActive(false);
        StartCoroutine(new StartGenerator(this).GetEnumerator());
        StartCoroutine(Tick());
        StartCoroutine(QuarterTick());
        StartCoroutine(SpawnBall(true));
        Wobble = new Vector2(UnityEngine.Random.Range(0, 1000), UnityEngine.Random.Range(0, 1000));
        StartCoroutine(Menu.Fade(0));
    }
}
