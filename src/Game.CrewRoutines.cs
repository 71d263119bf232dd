/*
 * Runs the crew screens' network and animation routines as hand-written enumerator state machines
 * that a coroutine runner steps through. A network routine's first step hides panes, shows
 * CrewLoadingWheel, posts a form carrying the device ID and yields the request. The step after the
 * reply splits the text on colons or backticks and updates Game. Each routine keeps its locals in
 * fields so they survive between steps, and setting state 1 makes any later MoveNext return false.
 * Chat reads and sends share CrewChatLastMessageID and a saved Secret that each good reply
 * replaces, and ChatRefresh reruns CheckChat every 20 seconds while chat is open.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
    // Crew Listing
    internal sealed partial class ListJoinableCrewsGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal sealed partial class ListJoinableCrewsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Lays out and scrolls the join list's crew names, and never finishes on its own. The
            /// first step only yields a frame, the second measures and places every row, and every
            /// later step, resumed in state 3, moves the scrolling names and yields again. Only
            /// stopping the coroutine ends it, because nothing here sets state 1.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    default:
                        {
                            return this.YieldDefault(2);
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            // The arrays follow JoinCrewTops, not ListedCrews. With 10 tops and 3
                            // listed crews, rows 3 to 9 keep null transforms and false in scrolls,
                            // and the scroll loop below skips them.
                            this.tops = new RectTransform[this.game.JoinCrewTops.Length];
                            this.secondTops = new RectTransform[this.game.JoinCrewTops.Length];
                            this.scrolls = new bool[this.game.JoinCrewTops.Length];
                            for (this.row = 0; this.row < this.tops.Length && this.row < this.game.ListedCrews.Count; this.row++)
                            {
                                this.tops[this.row] = this.game.JoinCrewTops[this.row].gameObject.GetComponent<RectTransform>();
                                this.secondTops[this.row] = this.game.JoinCrewTops2[this.row].gameObject.GetComponent<RectTransform>();
                                // The usable width is the row plus the purchase centre plus its
                                // message mask. A name more than 70 narrower than that fits;
                                // anything wider scrolls.
                                float rowWidth = this.game.CrewJoinRow.GetComponent<RectTransform>().sizeDelta.x + this.game.CrewJoinPurchaseCenter.sizeDelta.x + this.game.CrewJoinPurchaseCenterMessageMask.sizeDelta.x;
                                // A name that fits is centred and its second copy kept out of sight; a longer one
                                // scrolls, its second copy following 60 behind it.
                                if (!(this.tops[this.row].sizeDelta.x >= rowWidth - 70f))
                                {
                                    this.scrolls[this.row] = false;
                                    this.position = this.tops[this.row].anchoredPosition;
                                    // Example: with a width of 500 and a name 200 wide, x becomes
                                    // 250 - 100 = 150.
                                    this.position.x = rowWidth / 2f - this.tops[this.row].sizeDelta.x / 2f;
                                    this.tops[this.row].anchoredPosition = this.position;
                                    this.position = this.secondTops[this.row].anchoredPosition;
                                    this.position.x = 9999;
                                    this.secondTops[this.row].anchoredPosition = this.position;
                                }
                                else
                                {
                                    this.scrolls[this.row] = true;
                                    this.position = this.tops[this.row].anchoredPosition;
                                    this.position.x = 100;
                                    this.tops[this.row].anchoredPosition = this.position;
                                    this.position = this.secondTops[this.row].anchoredPosition;
                                    // The second copy trails the first by its width plus 60, so a
                                    // 600-wide name starting at 100 puts the copy at 760.
                                    this.position.x = this.tops[this.row].anchoredPosition.x + this.tops[this.row].sizeDelta.x + 60f;
                                    this.secondTops[this.row].anchoredPosition = this.position;
                                }
                            }
                            // Breaking out of the switch falls straight into the scroll loop, so
                            // the first movement happens in the same step as the layout.
                            break;
                        }
                    case 3:
                        {
                            break;
                        }
                }
                this.row = 0;
                while (this.row < this.tops.Length)
                {
                    if (this.scrolls[this.row])
                    {
                        // Speed is 50 per second, scaled by the canvas. At 60 frames a second and
                        // scale 1, each copy moves about 0.83 per frame.
                        float step = 50f * Time.deltaTime * Menus.MainCanvas.scaleFactor;
                        this.position = this.tops[this.row].anchoredPosition;
                        this.position.x = this.position.x - step;
                        this.tops[this.row].anchoredPosition = this.position;
                        this.position = this.secondTops[this.row].anchoredPosition;
                        this.position.x = this.position.x - step;
                        this.secondTops[this.row].anchoredPosition = this.position;
                        // A copy that has left the row on the left goes back in behind the other one.
                        if (!(this.tops[this.row].anchoredPosition.x >= -this.tops[this.row].sizeDelta.x))
                        {
                            // Once the first copy is wholly past the left edge, it is placed at
                            // whichever is further right: the row width, or the second copy's
                            // right end plus 60. With rowWidth 500 and the second copy ending at
                            // 300, 360 loses to 500, so x becomes 500.
                            float rowWidth = this.game.CrewJoinRow.GetComponent<RectTransform>().sizeDelta.x + this.game.CrewJoinPurchaseCenter.sizeDelta.x + this.game.CrewJoinPurchaseCenterMessageMask.sizeDelta.x;
                            this.position = this.tops[this.row].anchoredPosition;
                            this.position.x = Mathf.Max(rowWidth, this.secondTops[this.row].anchoredPosition.x + this.secondTops[this.row].sizeDelta.x + 60f);
                            this.tops[this.row].anchoredPosition = this.position;
                        }
                        if (!(this.secondTops[this.row].anchoredPosition.x >= -this.secondTops[this.row].sizeDelta.x))
                        {
                            // The second copy wraps by the same rule, measured against the first,
                            // so the pair keeps cycling with at least 60 between them at each
                            // wrap.
                            float rowWidth = this.game.CrewJoinRow.GetComponent<RectTransform>().sizeDelta.x + this.game.CrewJoinPurchaseCenter.sizeDelta.x + this.game.CrewJoinPurchaseCenterMessageMask.sizeDelta.x;
                            this.position = this.secondTops[this.row].anchoredPosition;
                            this.position.x = Mathf.Max(rowWidth, this.tops[this.row].anchoredPosition.x + this.tops[this.row].sizeDelta.x + 60f);
                            this.secondTops[this.row].anchoredPosition = this.position;
                        }
                    }
                    this.row++;
                }
                // Yielding state 3 brings the next step back through the empty case 3 and into
                // this loop again.
                return this.YieldDefault(3);
            }
        }
    }

    // JoinCrew
    [System.Serializable]
    internal sealed class JoinCrewRoutine : Boo.Lang.GenericGenerator<WWW>
    {
        internal int index;

        internal Game self;

        public JoinCrewRoutine(int Index, Game self_)
        {
            this.index = Index;
            this.self = self_;
        }

        /// <summary>
        /// Each enumeration starts a new enumerator carrying the stored index and Game, so the
        /// routine can be run again with the same crew.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
        {
            return new Game.JoinCrewRoutine.JoinCrewEnumerator(this.index, this.self);
        }

        [System.Serializable]
        internal sealed class JoinCrewEnumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
        {
            /// <summary>
            /// The routine's locals are held as fields because MoveNext returns between sending the
            /// request and reading its reply.
            /// </summary>
            internal string crewId;

            internal string playerName;

            internal string inviteCode;

            internal WWWForm form;

            internal WWW request;

            internal string[] parts;

            internal int index;

            internal Game self;

            public JoinCrewEnumerator(int Index, Game self_)
            {
                this.index = Index;
                this.self = self_;
            }

            public override bool MoveNext()
            {
                switch (this._state)
                {
                    default:
                        {
                            // Only the full-team reply hides the wheel within this routine; every
                            // other outcome hands over to InCrew, CrewFormatError or
                            // CrewConnectionError.
                            this.self.CrewOutMenu.SetActive(false);
                            this.self.CrewLoadingWheel.SetActive(true);
                            // index must be a valid position in ListedCrews, or the list indexer
                            // throws before any request is sent.
                            this.crewId = this.self.ListedCrews[this.index].ID.ToString();
                            this.playerName = Menus.NEscapeURL(Menus.PlayerName);
                            // The invite code is whatever the crew search field holds when
                            // joining, empty text included.
                            this.inviteCode = this.self.CrewSearchInput.text;
                            print("JoinCrew(): " + this.crewId);
                            this.form = new WWWForm();
                            this.form.AddField("DeviceID", Settings.DeviceID);
                            this.form.AddField("PlayerName", this.playerName);
                            this.form.AddField("CivName", "asdf");
                            this.form.AddField("CrewID", this.crewId);
                            this.form.AddField("InviteCode", this.inviteCode);
                            this.request = new WWW("http://crews.example/System/FootballClicker/CrewJoin.php", this.form);
                            // State 2 makes the next MoveNext, after the request completes, read
                            // the reply.
                            return this.Yield(2, this.request);
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            // An empty error string is taken as a delivered reply. Any transport
                            // error goes to CrewConnectionError without the text being read.
                            if (string.IsNullOrEmpty(this.request.error))
                            {
                                print(this.request.text);
                                // A good reply has the form 1:<crew data>. "-1" and "-2" are
                                // matched against the whole text before the split pieces are used.
                                this.parts = Regex.Split(this.request.text, ":");
                                if (this.request.text == "-1")
                                    this.self.CrewFormatError("3");
                                else if (this.request.text == "-2")
                                {
                                    Menu.Popup("This team is full");
                                    this.self.CrewLoadingWheel.SetActive(false);
                                }
                                else if (this.parts.Length > 1 && this.parts[0] == "1" && this.self.ParseYourCrew(this.parts[1]))
                                    this.self.InCrew();
                                else
                                    this.self.CrewFormatError("4");
                            }
                            else
                                this.self.CrewConnectionError();
                            // Setting state 1 makes any later MoveNext return false at once, and
                            // the false returned now ends the coroutine after this step.
                            this.YieldDefault(1);
                            break;
                        }
                }
                return false;
            }
        }
    }

    // CrewCreate
    [System.Serializable]
    internal sealed class CrewCreateRoutine : Boo.Lang.GenericGenerator<WWW>
    {
        internal Game self;

        public CrewCreateRoutine(Game self_)
        {
            this.self = self_;
        }

        public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
        {
            return new Game.CrewCreateRoutine.CrewCreateEnumerator(this.self);
        }

        [System.Serializable]
        internal sealed class CrewCreateEnumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
        {
            internal string playerName;

            internal int privacy;

            internal WWWForm form;

            internal WWW request;

            internal string[] parts;

            internal Game self;

            public CrewCreateEnumerator(Game self_)
            {
                this.self = self_;
            }

            public override bool MoveNext()
            {
                switch (this._state)
                {
                    default:
                        {
                            // NeedToSubtractCost is raised before the request. The block at the
                            // end is skipped only if something lowers it while the reply is
                            // handled.
                            this.self.NeedToSubtractCost = true;
                            this.self.CrewOutMenu.SetActive(false);
                            this.self.CrewLoadingWheel.SetActive(true);
                            this.playerName = Menus.NEscapeURL(Menus.PlayerName);
                            // The privacy toggle is sent as 1 when on and 0 when off.
                            this.privacy = 0;
                            if (this.self.CrewCreatePrivacy.isOn)
                                this.privacy = 1;
                            this.form = new WWWForm();
                            this.form.AddField("DeviceID", Settings.DeviceID);
                            this.form.AddField("PlayerName", this.playerName);
                            // Player name, crew name, tag and motto pass through NEscapeURL before
                            // going into the form; the icon index goes as its decimal text.
                            this.form.AddField("CrewName", Menus.NEscapeURL(this.self.CrewCreateName.text));
                            this.form.AddField("CivName", "asdf");
                            this.form.AddField("CrewTag", Menus.NEscapeURL(this.self.CrewCreateTag.text));
                            this.form.AddField("CrewIcon", this.self.CrewCreateIconIndex.ToString());
                            this.form.AddField("CrewMotto", Menus.NEscapeURL(this.self.CrewCreateMotto.text));
                            this.form.AddField("CrewPrivacy", this.privacy.ToString());
                            this.request = new WWW("http://crews.example/System/FootballClicker/CrewCreate.php", this.form);
                            return this.Yield(2, this.request);
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            if (string.IsNullOrEmpty(this.request.error))
                            {
                                this.parts = Regex.Split(this.request.text, ":");
                                // Only a reply of the form 1:<crew data> whose data ParseYourCrew
                                // accepts enters the crew. Any other text, including a bare "1"
                                // that splits into one piece, is format error 5.
                                if (this.parts.Length > 1 && this.parts[0] == "1" && this.self.ParseYourCrew(this.parts[1]))
                                    this.self.InCrew();
                                else
                                    this.self.CrewFormatError("5");
                            }
                            else
                                this.self.CrewConnectionError();
                            // A refused or failed create charges nothing and shows its pane again.
                            if (this.self.NeedToSubtractCost)
                            {
                                // Lowering the flag here keeps the raised value from outliving
                                // this request.
                                this.self.NeedToSubtractCost = false;
                                this.self.CrewOutMenu.SetActive(true);
                            }
                            this.YieldDefault(1);
                            break;
                        }
                }
                return false;
            }
        }
    }

    // CrewLeave
    [System.Serializable]
    internal sealed class CrewLeaveRoutine : Boo.Lang.GenericGenerator<WWW>
    {
        internal Game self;

        public CrewLeaveRoutine(Game self_)
        {
            this.self = self_;
        }

        public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
        {
            return new Game.CrewLeaveRoutine.CrewLeaveEnumerator(this.self);
        }

        [System.Serializable]
        internal sealed class CrewLeaveEnumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
        {
            internal WWWForm form;

            internal string signature;

            internal WWW request;

            internal Game self;

            public CrewLeaveEnumerator(Game self_)
            {
                this.self = self_;
            }

            public override bool MoveNext()
            {
                switch (this._state)
                {
                    default:
                        {
                            print("CrewLeave()");
                            this.self.CrewLoadingWheel.SetActive(true);
                            // The in-crew pane is hidden and this routine does not show it again
                            // on either outcome; success hands over to CheckCrew.
                            this.self.CrewInMenu.SetActive(false);
                            this.form = new WWWForm();
                            this.form.AddField("DeviceID", Settings.DeviceID);
                            // The scra field carries Menus.Hash of the device ID joined to a fixed
                            // string, so the form holds both the ID and a value derived from it.
                            this.signature = Menus.Hash(Settings.DeviceID + "LEAVE_SALT_PLACEHOLDER");
                            this.form.AddField("scra", this.signature);
                            this.request = new WWW("http://crews.example/System/FootballClicker/CrewLeave.php", this.form);
                            return this.Yield(2, this.request);
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            // The reply text is not read: any reply without a transport error
                            // counts as a completed leave.
                            if (string.IsNullOrEmpty(this.request.error))
                            {
                                // The chat lists are nulled and the last message ID reset, so the
                                // next CheckChat creates new lists and fetches from message 0.
                                this.self.CrewChatPlayers = null;
                                this.self.CrewChatMessages = null;
                                this.self.CrewChatLastMessageID = 0;
                                // The saved weekly rewards, crew ID and member count go to 0, and
                                // Saver.Save writes them before CheckCrew is started.
                                Saver.Set("WeeklyRewards", 0);
                                Saver.Set("CrewID", 0);
                                this.self.ScoreMedals.text = "0";
                                Saver.Set("CrewMembers", 0);
                                this.self.CrewMembers = 0;
                                this.self.TimeSinceLastCrewButton = 60;
                                Saver.Save();
                                this.self.StartCoroutine_Auto(this.self.CheckCrew());
                            }
                            else
                                this.self.CrewConnectionError();
                            this.YieldDefault(1);
                            break;
                        }
                }
                return false;
            }
        }
    }

    // CrewKick
    [System.Serializable]
    internal sealed class CrewKickRoutine : Boo.Lang.GenericGenerator<WWW>
    {
        internal int index;

        internal Game self;

        public CrewKickRoutine(int Index, Game self_)
        {
            this.index = Index;
            this.self = self_;
        }

        public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
        {
            return new Game.CrewKickRoutine.CrewKickEnumerator(this.index, this.self);
        }

        [System.Serializable]
        internal sealed class CrewKickEnumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
        {
            internal WWWForm form;

            internal string signature;

            internal WWW request;

            internal int index;

            internal Game self;

            public CrewKickEnumerator(int Index, Game self_)
            {
                this.index = Index;
                this.self = self_;
            }

            public override bool MoveNext()
            {
                switch (this._state)
                {
                    default:
                        {
                            print("KickCrew: " + this.index);
                            this.form = new WWWForm();
                            this.form.AddField("DeviceID", Settings.DeviceID);
                            this.form.AddField("CrewID", Saver.GetInt("CrewID"));
                            // The member comes from YourCrew.Members at index, which must be in
                            // range. Its ID is sent as KickNum and also feeds the signature.
                            this.form.AddField("KickNum", this.self.YourCrew.Members[this.index].ID);
                            // The signature nests Menus.Hash calls over the device ID with the
                            // saved crew ID, and over the member's ID offset by the constant
                            // shown.
                            this.signature = Menus.Hash(Menus.Hash(Settings.DeviceID + "KICK_SALT_PLACEHOLDER_1" + Saver.GetInt("CrewID")) + "KICK_SALT_PLACEHOLDER_2" + Menus.Hash("KICK_SALT_PLACEHOLDER_3" + (this.self.YourCrew.Members[this.index].ID + 3002)));
                            this.form.AddField("scra", this.signature);
                            this.request = new WWW("http://crews.example/System/FootballClicker/CrewKick.php", this.form);
                            return this.Yield(2, this.request);
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            if (string.IsNullOrEmpty(this.request.error))
                            {
                                print(this.request.text);
                                // "-1" and "-2" are refusals shown as popups. Any other text is
                                // read as the whole updated crew, without the 1: prefix that join
                                // and create replies carry.
                                if (this.request.text == "-1")
                                    Menu.Popup("You are not the coach of this team.");
                                else if (this.request.text == "-2")
                                    Menu.Popup("Could not find player with that name in your team.");
                                else if (this.self.ParseYourCrew(this.request.text))
                                    this.self.InCrew();
                                else
                                    this.self.CrewFormatError("6");
                            }
                            else
                                this.self.CrewConnectionError();
                            // The kick pane closes in every outcome, refusals and errors included.
                            this.self.CrewKickMenu.SetActive(false);
                            this.YieldDefault(1);
                            break;
                        }
                }
                return false;
            }
        }
    }

    // CheckChat
    [System.Serializable]
    internal sealed class CheckChatRoutine : Boo.Lang.GenericGenerator<WWW>
    {
        internal Game self;

        public CheckChatRoutine(Game self_)
        {
            this.self = self_;
        }

        public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
        {
            return new Game.CheckChatRoutine.CheckChatEnumerator(this.self);
        }

        [System.Serializable]
        internal sealed class CheckChatEnumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
        {
            internal WWWForm form;

            internal string signature;

            internal WWW request;

            internal string[] parts;

            internal int lastMessageId;

            internal Game self;

            public CheckChatEnumerator(Game self_)
            {
                this.self = self_;
            }

            public override bool MoveNext()
            {
                switch (this._state)
                {
                    default:
                        {
                            // Opening chat swaps the boards pane for the chat pane and stops a
                            // running ChatRefresh by name, so at most one refresh loop is left
                            // once this routine restarts it.
                            this.self.CrewBoardsMenu.SetActive(false);
                            this.self.CrewChatMenu.SetActive(true);
                            this.self.StopCoroutine("ChatRefresh");
                            // A fetch happens only when LastCrewChatUpdate is above 30.
                            // ChatRefresh sets it to 9999 to force one, and it is zeroed here when
                            // a fetch starts.
                            if (this.self.LastCrewChatUpdate > 30)
                            {
                                this.self.LastCrewChatUpdate = 0;
                                this.self.CrewLoadingWheel.SetActive(true);
                                // The player and message lists are created on the first fetch
                                // after a launch or a leave, since CrewLeave sets them to null.
                                if (null == this.self.CrewChatPlayers)
                                {
                                    this.self.CrewChatPlayers = new List<string>();
                                    this.self.CrewChatMessages = new List<string>();
                                }
                                this.form = new WWWForm();
                                this.form.AddField("DeviceID", Settings.DeviceID);
                                this.form.AddField("CrewID", Saver.GetInt("CrewID").ToString());
                                // LastMID sends the newest message ID already held, so the reply
                                // can cover only later messages; it is 0 after a leave.
                                this.form.AddField("LastMID", this.self.CrewChatLastMessageID.ToString());
                                print(this.self.CrewChatLastMessageID);
                                this.signature = Menus.Hash(Menus.Hash(Settings.DeviceID + "CHAT_READ_SALT_PLACEHOLDER_1") + "CHAT_READ_SALT_PLACEHOLDER_2" + Saver.GetInt("CrewID"));
                                this.form.AddField("scra", this.signature);
                                this.request = new WWW("http://crews.example/System/FootballClicker/GetMessages.php", this.form);
                                print("tryit");
                                return this.Yield(2, this.request);
                            }
                            // Without a fetch, the refresh loop restarts at once, and the break
                            // runs the closing lines that reshow the in-crew pane and hide the
                            // wheel.
                            this.self.StartCoroutine("ChatRefresh");
                            break;
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            if (string.IsNullOrEmpty(this.request.error))
                            {
                                if (null == this.self.CrewChatMessageObjects)
                                    this.self.CrewChatMessageObjects = new List<UnityEngine.UI.Text>();
                                this.parts = Regex.Split(this.request.text, ":");
                                this.lastMessageId = 0;
                                // "XXX" means overload. Success is 1:<last
                                // id>:<messages>:<secret>, in exactly four pieces with a numeric
                                // ID. -1:<secret> is error 485 and still saves the new secret. Any
                                // other text is 486, and a transport error is 487.
                                if (this.request.text == "XXX")
                                    Game.Menu.Popup("Chat is currently overloaded. Please try again in an hour. Thank you!");
                                else if (this.parts.Length == 4 && this.parts[0] == "1" && int.TryParse(this.parts[1], out this.lastMessageId))
                                {
                                    this.self.CrewChatLastMessageID = this.lastMessageId;
                                    this.self.CrewShowMessages(this.parts[2]);
                                    // The new Secret is saved at once because CrewSendMessage
                                    // sends it and hashes it into its signature.
                                    Saver.Set("Secret", this.parts[3]);
                                    Saver.Save();
                                    // The refresh loop restarts only after a successful read.
                                    // After an error, chat has no automatic refresh until
                                    // CheckChat runs again.
                                    this.self.StartCoroutine("ChatRefresh");
                                }
                                else if (this.parts.Length == 2 && this.parts[0] == "-1")
                                {
                                    Game.Menu.Popup(Loc.L("Error") + " 485");
                                    Saver.Set("Secret", this.parts[1]);
                                    Saver.Save();
                                }
                                else
                                    Game.Menu.Popup(Loc.L("Error") + " 486");
                            }
                            else
                                Game.Menu.Popup(Loc.L("Error") + " 487");
                            break;
                        }
                }
                // The cached path and every reply both end here, so the in-crew pane returns and
                // the wheel hides whatever happened.
                this.self.CrewInMenu.SetActive(true);
                this.self.CrewLoadingWheel.SetActive(false);
                this.YieldDefault(1);
                return false;
            }
        }
    }

    // Chat_Refresh
    [System.Serializable]
    internal sealed class ChatRefreshRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal Game self;

        public ChatRefreshRoutine(Game self_)
        {
            this.self = self_;
        }

        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Game.ChatRefreshRoutine.ChatRefreshEnumerator(this.self);
        }

        [System.Serializable]
        internal sealed class ChatRefreshEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal Game self;

            public ChatRefreshEnumerator(Game self_)
            {
                this.self = self_;
            }

            /// <summary>
            /// The first step yields one frame, and then a single round runs. While the chat pane
            /// is active in the hierarchy, it waits 20 seconds, forces a fetch and starts
            /// CheckChat, which stops and restarts this routine by name. If the pane has closed by
            /// the check, the routine ends without fetching.
            /// </summary>
            public override bool MoveNext()
            {
                switch (this._state)
                {
                    default:
                        {
                            return this.YieldDefault(2);
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            if (this.self.CrewChatMenu.activeInHierarchy)
                                return this.Yield(3, new WaitForSeconds(20f));
                            this.YieldDefault(1);
                            return false;
                        }
                    case 3:
                        {
                            // 9999 clears CheckChat's above-30 gate whatever the counter held.
                            this.self.LastCrewChatUpdate = 9999;
                            this.self.StartCoroutine_Auto(this.self.CheckChat());
                            return false;
                        }
                }
            }
        }
    }

    // CrewSendMessage
    [System.Serializable]
    internal sealed class CrewSendMessageRoutine : Boo.Lang.GenericGenerator<WWW>
    {
        internal Game self;

        public CrewSendMessageRoutine(Game self_)
        {
            this.self = self_;
        }

        public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
        {
            return new Game.CrewSendMessageRoutine.CrewSendMessageEnumerator(this.self);
        }

        [System.Serializable]
        internal sealed class CrewSendMessageEnumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
        {
            internal WWWForm form;

            internal string signature;

            internal WWW request;

            internal string[] parts;

            internal int lastMessageId;

            internal Game self;

            public CrewSendMessageEnumerator(Game self_)
            {
                this.self = self_;
            }

            public override bool MoveNext()
            {
                switch (this._state)
                {
                    default:
                        {
                            // The chat and in-crew panes are hidden and refreshes stopped while
                            // sending, so no scheduled read runs alongside the send.
                            this.self.CrewLoadingWheel.SetActive(true);
                            this.self.CrewChatMenu.SetActive(false);
                            this.self.CrewInMenu.SetActive(false);
                            this.self.StopCoroutine("ChatRefresh");
                            this.form = new WWWForm();
                            this.form.AddField("DeviceID", Settings.DeviceID);
                            this.form.AddField("CrewID", Saver.GetInt("CrewID").ToString());
                            this.form.AddField("PlayerName", Menus.NEscapeURL(Menus.PlayerName));
                            this.form.AddField("Message", Menus.NEscapeURL(this.self.CrewChatInput.text));
                            // Secret is the value saved from the last chat reply; each successful
                            // or -1 reply replaces it.
                            this.form.AddField("Secret", Saver.Get("Secret"));
                            this.form.AddField("LastMID", this.self.CrewChatLastMessageID.ToString());
                            // The signature nests hashes over the device ID with the escaped
                            // player name, and over the secret, the escaped message and the saved
                            // crew ID. It uses the same escaped strings that the form carries.
                            this.signature = Menus.Hash(Menus.Hash(Settings.DeviceID + "CHAT_SEND_SALT_PLACEHOLDER_1" + Menus.NEscapeURL(Menus.PlayerName)) + "CHAT_SEND_SALT_PLACEHOLDER_2" + Menus.Hash(Saver.Get("Secret") + "CHAT_SEND_SALT_PLACEHOLDER_3" + Menus.NEscapeURL(this.self.CrewChatInput.text) + "CHAT_SEND_SALT_PLACEHOLDER_4" + Saver.GetInt("CrewID")));
                            this.form.AddField("scra", this.signature);
                            this.request = new WWW("http://crews.example/System/FootballClicker/SendMessage.php", this.form);
                            return this.Yield(2, this.request);
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            if (string.IsNullOrEmpty(this.request.error))
                            {
                                this.parts = Regex.Split(this.request.text, ":");
                                this.lastMessageId = 0;
                                // A successful send answers like a read, 1:<last
                                // id>:<messages>:<secret>, so the new messages are shown and the
                                // ID and secret both advance in one step.
                                if (this.parts.Length == 4 && this.parts[0] == "1" && int.TryParse(this.parts[1], out this.lastMessageId))
                                {
                                    this.self.CrewChatLastMessageID = this.lastMessageId;
                                    this.self.CrewShowMessages(this.parts[2]);
                                    // The input is cleared only on success, so a failed message
                                    // stays in the field to be sent again.
                                    this.self.CrewChatInput.text = string.Empty;
                                    Saver.Set("Secret", this.parts[3]);
                                    Saver.Save();
                                    this.self.StartCoroutine("ChatRefresh");
                                }
                                else if (this.parts.Length == 2 && this.parts[0] == "-1")
                                {
                                    // -1:<secret> is error 481 and still stores the new secret.
                                    // Other text is 482 and a transport error is 483; none of
                                    // these restarts ChatRefresh.
                                    Game.Menu.Popup(Loc.L("Error") + " 481");
                                    Saver.Set("Secret", this.parts[1]);
                                    Saver.Save();
                                }
                                else
                                    Game.Menu.Popup(Loc.L("Error") + " 482");
                            }
                            else
                                Game.Menu.Popup(Loc.L("Error") + " 483");
                            // Both panes and the wheel are restored in every outcome.
                            this.self.CrewChatMenu.SetActive(true);
                            this.self.CrewInMenu.SetActive(true);
                            this.self.CrewLoadingWheel.SetActive(false);
                            this.YieldDefault(1);
                            break;
                        }
                }
                return false;
            }
        }
    }

    // ShowCrewBoards
    [System.Serializable]
    internal sealed class ShowCrewBoardsRoutine : Boo.Lang.GenericGenerator<WWW>
    {
        internal int boardList;

        internal Game self;

        public ShowCrewBoardsRoutine(int List, Game self_)
        {
            this.boardList = List;
            this.self = self_;
        }

        public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
        {
            return new Game.ShowCrewBoardsRoutine.ShowCrewBoardsEnumerator(this.boardList, this.self);
        }

        [System.Serializable]
        internal sealed class ShowCrewBoardsEnumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
        {
            internal WWWForm form;

            internal WWW request;

            internal string[] parts;

            internal List<Crew> crews;

            internal int i;

            internal int boardList;

            internal Game self;

            public ShowCrewBoardsEnumerator(int List, Game self_)
            {
                this.boardList = List;
                this.self = self_;
            }

            public override bool MoveNext()
            {
                switch (this._state)
                {
                    default:
                        {
                            this.self.CrewLoadingWheel.SetActive(true);
                            this.self.CrewInMenu.SetActive(false);
                            this.self.CrewBoardsMenu.SetActive(false);
                            this.self.CrewChatMenu.SetActive(false);
                            // BoardToShow is set before the cache check, so it names the requested
                            // board on the cached path too.
                            this.self.BoardToShow = this.boardList;
                            // Board 0 uses the conquest counter and cache, and any other value
                            // uses the career ones. A counter of 60 or more starts a fetch and
                            // resets to 0. A lower one shows the cached message and rank and ends
                            // at once without a request.
                            if (this.boardList == 0)
                            {
                                if (this.self.LastConquestBoardUpdate >= 60)
                                    this.self.LastConquestBoardUpdate = 0;
                                else
                                {
                                    this.self.ShowBoards(this.self.LastConquestMessage, this.self.LastConquestRank);
                                    // Returning false without setting a state ends the routine
                                    // after this step.
                                    return false;
                                }
                            }
                            else if (this.self.LastCareerBoardUpdate >= 60)
                                this.self.LastCareerBoardUpdate = 0;
                            else
                            {
                                this.self.ShowBoards(this.self.LastCareerMessage, this.self.LastCareerRank);
                                return false;
                            }
                            this.form = new WWWForm();
                            this.form.AddField("DeviceID", Settings.DeviceID);
                            // IsCareer carries boardList as given, so any nonzero list number goes
                            // to the server unchanged.
                            this.form.AddField("IsCareer", this.boardList);
                            this.request = new WWW("http://crews.example/System/FootballClicker/CrewBoards.php", this.form);
                            return this.Yield(2, this.request);
                        }
                    case 1:
                        {
                            return false;
                        }
                    case 2:
                        {
                            if (string.IsNullOrEmpty(this.request.error))
                            {
                                print(this.request.text);
                                // The reply is split on backticks and must have exactly five
                                // pieces: the first two are crew lists and the third is the rank.
                                this.parts = Regex.Split(this.request.text, "`");
                                if (this.parts.Length == 5 && this.self.ParseUnfilled(this.parts[0]) && this.self.ParseUnfilled(this.parts[1]))
                                {
                                    this.crews = new List<Crew>();
                                    // The loops read ParsedUnfilledCrew after each ParseUnfilled
                                    // call. Since the condition parsed parts[1] last, parts[0] is
                                    // parsed again before its crews are copied.
                                    this.self.ParseUnfilled(this.parts[0]);
                                    for (this.i = 0; this.i < this.self.ParsedUnfilledCrew.Count; this.i++)
                                        this.crews.Add(this.self.ParsedUnfilledCrew[this.i]);
                                    this.self.ParseUnfilled(this.parts[1]);
                                    this.i = 0;
                                    while (this.i < this.self.ParsedUnfilledCrew.Count)
                                    {
                                        // The second list's first two crews are swapped, so [A, B,
                                        // C] is appended as B, A, C. A one-crew list [A] gives A,
                                        // because i 0 fails the count test and falls to the last
                                        // branch.
                                        if (this.i == 0 && this.self.ParsedUnfilledCrew.Count > 1)
                                            this.crews.Add(this.self.ParsedUnfilledCrew[1]);
                                        else if (this.i == 1)
                                            this.crews.Add(this.self.ParsedUnfilledCrew[0]);
                                        else
                                            this.crews.Add(this.self.ParsedUnfilledCrew[this.i]);
                                        this.i++;
                                    }
                                    // The rank is read with int.Parse, which throws a
                                    // FormatException if the third piece is not a whole number.
                                    this.self.ShowBoards(this.crews, int.Parse(this.parts[2]));
                                }
                                else
                                    this.self.CrewFormatError("7");
                            }
                            else
                                this.self.CrewConnectionError();
                            this.YieldDefault(1);
                            break;
                        }
                }
                return false;
            }
        }
    }
}
