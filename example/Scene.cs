// Plays Unity's part in loading the game's scene: it builds, in code, the objects that the
// Inspector would have wired into Game's and Menus' public fields, the row prefabs with the child
// paths the game looks up, and the buttons the game tests by name. No engine scene file exists.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Launch is the entry point. It fills Objects and Made, and every later builder reads them, so
/// BuildParents, BuildGameParts and BuildMenusParts only work inside a Launch that has already run
/// both Fill passes. The tables below are keyed by the field names of Game and Menus, so a field
/// renamed there no longer matches its entry here.
/// </summary>
public static class Scene
{
    // Objects that must carry the name that ButtonWasPressed or InputFieldChanged tests.
    static readonly Dictionary<string, string> Renamed = new Dictionary<string, string>
    {
        { "MainButtonOffense", "MainButtonsOffense" }, { "MainButtonDefense", "MainButtonsDefense" },
        { "MainButtonSkills", "MainButtonsSkills" }, { "MainButtonCrew", "MainButtonsCrew" },
        { "MainButtonStore", "MainButtonsStore" }, { "MainButtonStadium", "MainButtonsStadium" },
        { "MainButtonProfile", "MainButtonsProfile" },
        { "CrewSearchInput", "CrewJoinSearchInput" }, { "CrewSearchButton", "CrewJoinSearchButton" },
        { "CrewSearchCancelButton", "CrewJoinSearchCancel" },
        { "CrewMineKickButton", "CrewMineKick" }, { "CrewMineMottoButton", "CrewMineMotto" },
        { "StoreCashButton", "StoreCash" }, { "StoreDoublerButton", "StoreDoubler" },
        { "StoreRefreshButton", "StoreRefresh" }, { "StoreRowRate", "StoreRate" },
        { "StoreRowFacebook", "StoreFacebook" }, { "StoreRowTwitter", "StoreTwitter" },
        { "StoreVideoRow", "StoreVideo" }, { "GameOverExitButton", "GameOverExit" },
    };

    // Array lengths that the code indexes; any other array is left empty.
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        { "BallTextures", 12 }, { "QualityObjects", 2 }, { "BossSongs", 3 }, { "CountdownNumbers", 3 },
        { "CrewBoardsWeeklyPrizeAmounts", 4 }, { "CrewOutTabs", 2 }, { "CrewInTabs", 3 },
        { "ScorePracticeBoxes", 8 }, { "StoreIAPNotifications", 5 },
        { "StoreIAPTitles", 5 }, { "StoreIAPCosts", 5 }, { "StoreIAPDescriptions", 5 },
        { "SkillRows", 8 }, { "SkillSprites", 8 }, { "SkillImages", 8 }, { "SkillOutlines", 8 },
        { "SkillRowSolids", 8 }, { "SkillRowFills", 8 }, { "SkillRowTimers", 8 }, { "SkillRowTitles", 8 },
        { "SkillRowDescriptions", 8 }, { "SkillRowDurations", 8 }, { "SkillRowCooldowns", 8 },
        { "SkillRowRequirements", 8 }, { "SkillRowTimeCanvases", 8 }, { "Notifications", 2 },
    };

    // Parents that the name's prefix does not give.
    static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
    {
        { "CrewJoinMenu", "CrewOutMenu" }, { "CrewCreateMenu", "CrewOutMenu" },
        { "CrewMineMenu", "CrewInMenu" }, { "CrewBoardsMenu", "CrewInMenu" }, { "CrewChatMenu", "CrewInMenu" },
        { "CrewSearchInput", "CrewJoinMenu" }, { "CrewSearchButton", "CrewJoinMenu" },
        { "CrewSearchCancelButton", "CrewJoinMenu" }, { "CrewLockedValue", "CrewRow" },
        { "RainBounce", "RainPart" }, { "RainPool", "RainPart" }, { "RainDrops", "RainPart" }, { "SnowFlakes", "SnowPart" },
    };

    // Panels that show when the scene loads; every other panel starts hidden.
    static readonly HashSet<string> ShownPanels = new HashSet<string> { "ScoreMenu", "ScorePracticeMenu", "PerformanceMenu", "PlusesMenu", "DismissMenu" };

    // Buttons that are no field's object: ButtonWasPressed tests their names.
    static readonly string[] ExtraButtons =
    {
        "PlayerButtonsShare", "PlayerButtonsTweet", "ScoreProfile", "CrewMineLeave", "CrewMineInviteEmail",
        "CrewMineInviteText", "CrewMineInviteTweet", "CrewMineInviteShare", "CrewChatSend", "CrewMottoSubmit",
        "GameOverBonusExit", "BankBack", "AchievementsBack", "DismissButton", "ProfileBack", "ProfileLeaderboards",
        "ProfileAchievements", "ProfileBank", "ProfileMusic", "ProfileSound", "ProfileName", "ProfileHelp",
        "ProfileMoreFootballShowdown2015", "ProfileMoreBasketballShowdown2015", "ProfileMoreSoccerShowdown2015",
        "ProfileMoreShootingShowdown2", "ProfileMoreCivCrafter", "ProfileMoreCivMiner", "ProfileMoreGuncrafter",
        "ProfileMoreMonsterCrafter", "ChampionExit",
    };

    // The objects made for single fields, by field name, and every object made with its field.
    static Dictionary<string, GameObject> Objects;
    /// <summary>
    /// Objects keeps one object per single field, and the later Fill pass wins on a shared name.
    /// Made lists every GameObject made for a field, array elements included, in creation order and
    /// keyed by field name. Array elements therefore share their field's parent in BuildParents.
    /// </summary>
    static List<KeyValuePair<string, GameObject>> Made;

    /// <summary>
    /// A new launch of the game: a fresh process (no statics, no scene), the scene built, Awake
    /// and Start run.
    /// </summary>
    public static Game Launch()
    {
        // Engine state and the statics of Game and Menus are cleared before anything is built, so
        // nothing from an earlier Launch carries into this one. The two collections are replaced
        // rather than cleared for the same reason.
        Engine.Reset();
        ResetStatics(typeof(Game));
        ResetStatics(typeof(Menus));
        Objects = new Dictionary<string, GameObject>();
        Made = new List<KeyValuePair<string, GameObject>>();
        GameObject root = new GameObject("Main Camera");
        // The root stays inactive while Game and Menus are added and filled, so, as in Unity,
        // their Awake waits until the root is switched on after every builder has finished.
        root.SetActive(false);
        root.AddComponent<Camera>();
        Game game = root.AddComponent<Game>();
        Menus menus = root.AddComponent<Menus>();
        // Game is filled before Menus, so for a field name that both declare, Objects ends up
        // pointing at Menus' object.
        Fill(game);
        Fill(menus);
        // BuildParents needs both Fill passes done, because ParentFor searches Objects for panels.
        // It must also run before BuildGameParts, whose extra buttons and ChampionExit lookup rely
        // on the same prefix parenting.
        BuildParents();
        BuildGameParts(game);
        BuildMenusParts(menus);
        root.SetActive(true);
        // One frame with Session.Step is run so that the Game handed back has already been through
        // Start.
        Engine.Frame(Session.Step);
        return game;
    }

    /// <summary>
    /// A scene that holds only FormatNames.
    /// </summary>
    public static void LaunchFormatNames()
    {
        Engine.Reset();
        // Unlike Launch, this resets no statics and creates no Game or Menus; only the engine is
        // reset before the single object is made.
        new GameObject("FormatNames").AddComponent<FormatNames>();
        Engine.Frame(Session.Step);
    }

    static void ResetStatics(Type type)
    {
        // Every static field, public or private, goes back to its type's default: 0, false or a
        // zeroed struct for value types through Activator.CreateInstance, and null for references.
        // Constants and readonly fields are skipped and keep their values. Field initializers are
        // not run again, so a static declared with a starting value is left at the default, not at
        // that value.
        foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            if (!field.IsLiteral && !field.IsInitOnly)
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
    }

    /// <summary>
    /// The reflection pass: each public Unity field gets a new object named after it.
    /// </summary>
    static void Fill(MonoBehaviour behaviour)
    {
        // Only public instance fields declared on the behaviour's own class are filled. Inherited
        // and non-public fields are never touched, and fields of non-Unity types such as numbers
        // or strings keep their defaults.
        foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            Type type = field.FieldType;
            if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                int length;
                // A field missing from Lengths leaves length at 0, which gives an empty array
                // rather than null.
                Lengths.TryGetValue(field.Name, out length);
                Array array = Array.CreateInstance(type.GetElementType(), length);
                string name = Renamed.ContainsKey(field.Name) ? Renamed[field.Name] : field.Name;
                // Element names are the singular of the field's (possibly renamed) name plus an
                // index. ScorePracticeBoxes loses "es" to give ScorePracticeBox0 to
                // ScorePracticeBox7, and SkillRows loses its s to give SkillRow0 onward. TrimEnd
                // drops every trailing s, not just one.
                name = name.EndsWith("xes") ? name.Substring(0, name.Length - 2) : name.TrimEnd('s');
                for (int i = 0; i < length; i++)
                    array.SetValue(Make(field.Name, name + i.ToString(), type.GetElementType(), false), i);
                field.SetValue(behaviour, array);
            }
            else if (typeof(Object).IsAssignableFrom(type))
                field.SetValue(behaviour, Make(field.Name, Renamed.ContainsKey(field.Name) ? Renamed[field.Name] : field.Name, type, true));
        }
    }

    static Object Make(string fieldName, string name, Type type, bool single)
    {
        // Types that are neither GameObjects nor components, such as a Material, are built with
        // their parameterless constructor and only named. They never enter Made, so they are never
        // parented or hidden.
        if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
        {
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        GameObject gameObject = new GameObject(name);
        // Objects is keyed by the field name, not by the object's name, so a renamed button is
        // still found through its field.
        if (single)
            Objects[fieldName] = gameObject;
        Made.Add(new KeyValuePair<string, GameObject>(fieldName, gameObject));
        if (type == typeof(GameObject))
            return gameObject;
        // A Transform-typed field gets the new object's own transform instead of an added
        // component.
        if (typeof(Transform).IsAssignableFrom(type))
            return gameObject.transform;
        Component component = gameObject.AddComponent(type);
        // Buttons get an Image alongside them, the same rule that Child applies to the objects it
        // makes.
        if (component is Button)
            gameObject.AddComponent<Image>();
        return component;
    }

    /// <summary>
    /// Puts each field's object under the panel that its name's longest prefix names
    /// ("StoreCashCost" under StoreMenu), unless Parents says otherwise, and hides the panels.
    /// </summary>
    static void BuildParents()
    {
        foreach (KeyValuePair<string, GameObject> entry in Made)
        {
            GameObject parent = ParentFor(entry.Key);
            // The self-check matters for names that an early rule sends to themselves: SkillsMenu
            // starts with Skill, so ParentFor returns SkillsMenu for its own field, and that
            // object is left unparented. A null result likewise leaves the object at the root.
            if (parent != null && parent != entry.Value)
                entry.Value.transform.SetParent(parent.transform);
            // Array elements of a field ending in Menu or Panel are hidden too, because the test
            // uses the field name.
            if ((entry.Key.EndsWith("Menu") || entry.Key.EndsWith("Panel")) && !ShownPanels.Contains(entry.Key))
                entry.Value.SetActive(false);
        }
    }

    static GameObject ParentFor(string fieldName)
    {
        // The rules are tried in a fixed order: the Parents table, then every name starting with
        // Skill, then audio sources, then the longest panel prefix. A target missing from Objects
        // makes the indexer throw KeyNotFoundException.
        if (Parents.ContainsKey(fieldName))
            return Objects[Parents[fieldName]];
        if (fieldName.StartsWith("Skill"))
            return Objects["SkillsMenu"];
        if (fieldName.EndsWith("Source") || fieldName.EndsWith("Sound") || fieldName == "BossMusic")
            return Objects["AudioSourceParent"];
        GameObject best = null;
        int bestLength = 0;
        foreach (KeyValuePair<string, GameObject> entry in Objects)
        {
            // Only Objects entries named ...Menu or ...Panel are candidates, with that suffix
            // removed. ScorePracticeMenu offers ScorePractice, and StoreMenu offers Store.
            string prefix = entry.Key.EndsWith("Menu") ? entry.Key.Substring(0, entry.Key.Length - 4)
                : entry.Key.EndsWith("Panel") ? entry.Key.Substring(0, entry.Key.Length - 5) : null;
            // For CrewJoinRow, CrewJoinMenu's 8-letter prefix beats any shorter Crew prefix. A
            // panel is never its own parent, and on equal lengths whichever entry the enumeration
            // meets first stays.
            if (prefix != null && entry.Key != fieldName && fieldName.StartsWith(prefix) && prefix.Length > bestLength)
            {
                best = entry.Value;
                bestLength = prefix.Length;
            }
        }
        return best;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        foreach (Type type in components)
            child.AddComponent(type);
        // Any Button made here also gets an Image when none was asked for, so a list with Button
        // alone still yields both components.
        if (child.GetComponent<Button>() != null && child.GetComponent<Image>() == null)
            child.AddComponent<Image>();
        return child;
    }

    static GameObject Row(string name, bool stars)
    {
        GameObject row = new GameObject(name);
        row.AddComponent<Image>();
        row.AddComponent<Button>();
        // Child returns the innermost object, so RowNamePanel is looked up again by name to hang
        // RowNameModifier beside RowName.
        Child(Child(row, "RowNamePanel"), "RowName", typeof(Text));
        Child(row.transform.Find("RowNamePanel").gameObject, "RowNameModifier", typeof(Text));
        Child(Child(row, "RowDescriptionPanel"), "RowDescription", typeof(Text));
        Child(Child(row, "RowLevelPanel"), "RowLevelValue", typeof(Text));
        Child(row, "RowImage", typeof(Image));
        GameObject purchase = Child(row, "PurchaseButton", typeof(Button));
        Child(purchase, "PurchaseButtonValue", typeof(Text));
        Child(purchase, "PurchaseButtonIcon", typeof(Image));
        GameObject requirements = Child(purchase, "Requirements");
        Child(requirements, "Amount", typeof(Text));
        Child(requirements, "Image", typeof(Image));
        if (stars)
        {
            GameObject starsParent = Child(row, "RowStars");
            for (int i = 0; i < 6; i++)
                Child(starsParent, "Star" + i.ToString(), typeof(Image));
        }
        // The template is left inactive, so the template itself never shows.
        row.SetActive(false);
        return row;
    }

    static void Texts(GameObject parent, params string[] names)
    {
        foreach (string name in names)
            Child(parent, name, typeof(Text));
    }

    static void Wire(Button button, GameObject closes)
    {
        button.onClick.AddListener(() => closes.SetActive(false));
    }

    /// <summary>
    /// What the Inspector holds beyond plain objects: prefabs, row templates, pools, components
    /// on the 3D objects, the store's rows and the close buttons wired to their panels.
    /// </summary>
    static void BuildGameParts(Game game)
    {
        game.RowPrefab = Row("OffenseDefenseRow", false);
        game.RowPlayerPrefab = Row("StatRow", false);
        GameObject signRow = Row("SignRow", false);
        // SignRow gains a second RowLevelValue directly under the row, beside the one inside
        // RowLevelPanel, so a one-level Find on the row reaches the direct child.
        Texts(signRow, "RowAgeTitle", "RowAgeValue", "RowWeightTitle", "RowWeightValue", "RowHeightTitle",
            "RowHeightValue", "RowOverallTitle", "RowOverallValue", "RowLevelTitle", "RowLevelValue");
        game.RowSignPrefab = signRow;
        game.RowStadiumPrefab = Row("StadiumRow", false);
        game.RowStadiumPrefab.tag = "StadiumRow";
        game.RowAchievementsPrefab = Row("AchievementsRow", true);

        Child(game.Cash, "CashShadow", typeof(Renderer)).GetComponent<Renderer>().material = new Material();
        game.Field.AddComponent<Renderer>();
        // Ball is a Transform field, so its physics and rendering components go on the object
        // behind it, and it starts at the fixed position set below.
        foreach (Type type in new[] { typeof(Rigidbody), typeof(Collider), typeof(MeshFilter), typeof(Renderer) })
            game.Ball.gameObject.AddComponent(type);
        game.Ball.position = new Vector3(0f, -0.7f, 2f);

        GameObject champion = game.ChampionRetiredRow;
        GameObject namePanel = Child(champion, "ChampionRetiredNamePanel");
        Texts(namePanel, "ChampionRetiredNameFirst", "ChampionRetiredNameLast");
        Texts(champion, "ChampionRetiredPosition");

        for (int i = 0; i < 20; i++)
        {
            // Twenty of each are made, named Plus0 to Plus19 and ScoreDot0 to ScoreDot19.
            Child(game.PlusesMenu, "Plus" + i.ToString(), typeof(Text), typeof(Gradienta));
            Child(game.ScoreDotsParent, "ScoreDot" + i.ToString(), typeof(Image));
        }
        game.VersusWeek.gameObject.AddComponent<Gradienta>();
        game.GameOverResult.gameObject.AddComponent<Gradienta>();
        foreach (RectTransform box in game.ScorePracticeBoxes)
            box.gameObject.AddComponent<CanvasGroup>();
        game.GameOverBonusVideo.gameObject.AddComponent<Button>();
        foreach (GameObject storeRow in new[] { game.StoreRowRate, game.StoreRowFacebook, game.StoreRowTwitter, game.StoreVideoRow })
        {
            storeRow.AddComponent<Image>();
            storeRow.AddComponent<Button>();
        }
        // The sale banner sits in its own strip, which the game shows and hides.
        GameObject saleStrip = Child(game.StoreMenu, "StoreSale");
        game.StoreSaleBanner.transform.SetParent(saleStrip.transform);
        // The diamond packs: the last rows of the store list, which the bank borrows.
        for (int i = 0; i < 5; i++)
        {
            // Each pack takes the i-th title, cost, description and notification from the
            // five-long arrays that Lengths gives. This runs after BuildParents, so moving them
            // away from the panel their Store prefix chose is not undone.
            GameObject pack = Child(game.StoreRowParent.gameObject, "StoreIAP" + i.ToString(), typeof(Button));
            game.StoreIAPTitles[i].transform.SetParent(pack.transform);
            game.StoreIAPCosts[i].transform.SetParent(pack.transform);
            game.StoreIAPDescriptions[i].transform.SetParent(pack.transform);
            game.StoreIAPNotifications[i].transform.SetParent(pack.transform);
        }

        game.CrewJoinRow.AddComponent<Image>();
        game.CrewJoinRow.AddComponent<Button>();
        Texts(game.CrewJoinRow, "CrewJoinTop", "CrewJoinTop2", "CrewJoinName", "CrewJoinTag", "CrewJoinMembers", "CrewJoinCareer", "CrewJoinWeekly");
        Child(game.CrewJoinRow, "CrewJoinIcon", typeof(Image));
        game.CrewMineMembersRow.AddComponent<Image>();
        Texts(game.CrewMineMembersRow, "CrewMineMembersName", "CrewMineMembersWeekly", "CrewMineMembersCareer");
        GameObject boardRow = Child(game.CrewBoardsMenu, "CrewBoardsRow");
        Texts(boardRow, "CrewBoardsNumber", "CrewBoardsName", "CrewBoardsTag", "CrewBoardsValue");
        Child(boardRow, "CrewBoardsIcon", typeof(Image));
        Child(boardRow, "CrewBoardsValueBox", typeof(Image));
        Texts(Child(game.CrewKickMenu, "CrewKickMember", typeof(Button)), "CrewKickMemberName");
        game.CrewChooseIconButton.AddComponent<Image>();
        game.CrewChooseIconButton.AddComponent<Button>();
        game.CrewChatMessageObject.AddComponent<Text>();

        foreach (string name in ExtraButtons)
        {
            GameObject parent = ParentFor(name);
            // Each extra button must resolve to a parent, because Child reads parent.transform and
            // throws on null. ChampionExit lands in ChampionMenu through the Champion prefix, and
            // the Wire call below depends on that.
            Child(parent, name, typeof(Button));
        }
        Wire(game.ResumeExit, game.ResumeMenu);
        Wire(game.GameOverExitButton, game.GameOverMenu);
        Wire(game.ChampionMenu.transform.Find("ChampionExit").GetComponent<Button>(), game.ChampionMenu);
        // The badges that StartGenerator pulses are the Images on the real badge objects.
        GameObject[] badges = { game.NotificationDefense, game.NotificationSkills, game.NotificationStore,
            game.NotificationStadium, game.NotificationAchievements, game.NotificationProfile };
        // Each badge gets one new Image, and NotificationBadges keeps them in the order of the
        // badges array.
        game.NotificationBadges = Array.ConvertAll(badges, badge => badge.AddComponent<Image>());
        // The list starts as a copy of the six badges and then adds three more objects; all nine
        // start hidden.
        foreach (GameObject badge in new List<GameObject>(badges) { game.CrewLoadingWheel, game.CrewRow, game.OppTee })
            badge.SetActive(false);
    }

    static void BuildMenusParts(Menus menus)
    {
        // The panels that the back key closes, the player screen (Element[19]) on top.
        Game game = menus.GetComponent<Game>();
        // Element is always 20 long. Indexes 0 to 7 are these panels and 8 to 19 are new blank
        // inactive objects; index 19 is then replaced by PlayerMenu, which leaves the blank
        // Element19 unused.
        GameObject[] panels = { game.AchievementsMenu, game.BankMenu, game.ChampionMenu, game.ResumeMenu, game.ProfileMenu,
            game.CrewChooseIconMenu, game.CrewKickMenu, game.CrewMottoMenu };
        menus.Element = new GameObject[20];
        for (int i = 0; i < menus.Element.Length; i++)
        {
            menus.Element[i] = i < panels.Length ? panels[i] : new GameObject("Element" + i.ToString());
            if (i >= panels.Length)
                menus.Element[i].SetActive(false);
        }
        menus.Element[19] = game.PlayerMenu;
        // Notifications holds the two elements that Lengths gives it, and both start hidden.
        foreach (GameObject notification in menus.Notifications)
            notification.SetActive(false);
    }
}
