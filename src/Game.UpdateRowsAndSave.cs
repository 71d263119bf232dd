/*
 * Drives the per-frame camera sway and tap handling, sets rain or snow effects from a saved
 * weather seed, and formats large numbers and durations for display. It also finds the child
 * widgets of a UI row, wires its buttons to handlers and stores it in Rows. SaveGame and OpenGame
 * persist the player's own offense and defense players through Saver as "name,value" pairs joined
 * by "~", built in the shared SavePiece buffer. SaveGame and CheckResume stamp PrizeTime in
 * PlayerPrefs; on resume, CheckResume measures the time away and ShowResume pays out cash for it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Regex = System.Text.RegularExpressions.Regex;
using Math = System.Math;
using Object = UnityEngine.Object;
using System.Text;

public partial class Game : MonoBehaviour
{
    /// <summary>
    /// Picks at most one weather effect from the saved WeatherSeed and sets the matching field
    /// material; both emitters are switched off first so an earlier call's effect does not linger.
    /// </summary>
    public virtual void SetWeather()
    {
        RainPart.gameObject.SetActive(false);
        SnowPart.gameObject.SetActive(false);
        // New horizontal drift values for WindParticles, each in [-1, 1].
        RainX = UnityEngine.Random.Range(-1.0f, 1.0f);
        SnowX = UnityEngine.Random.Range(-1.0f, 1.0f);

        int WeatherSeed = Saver.GetInt("WeatherSeed");
        // The rain test uses the raw seed and the snow test uses its absolute value, so a seed of
        // -160 gives snow at rate (60/50*250)+50 = 350.
        if (WeatherSeed > 150)
        {
            RainDrops.Clear();
            RainBounce.Clear();
            RainPool.Clear();
            // Rates scale linearly with how far the seed is past 150; a seed of 175 gives 275
            // drops, 550 bounces and 275 pool particles.
            RainDrops.emissionRate = ((Mathf.Abs(WeatherSeed) - 150) / 50.0f * 450) + 50;
            RainBounce.emissionRate = ((Mathf.Abs(WeatherSeed) - 150) / 50.0f * 900) + 100;
            RainPool.emissionRate = ((Mathf.Abs(WeatherSeed) - 150) / 50.0f * 450) + 50;
            RainPart.gameObject.SetActive(true);
            if (Mathf.Abs(WeatherSeed) > 175) Field.renderer.material = FieldRain;
            else Field.renderer.material = FieldDefault;
        }
        else if (Mathf.Abs(WeatherSeed) > 100)
        {
            SnowFlakes.Clear();
            // A seed of 125 gives (25/50*250)+50 = 175 flakes per second; only seeds above 125 get
            // the full snow material.
            SnowFlakes.emissionRate = ((Mathf.Abs(WeatherSeed) - 100) / 50.0f * 250) + 50;
            SnowPart.gameObject.SetActive(true);
            if (Mathf.Abs(WeatherSeed) > 125) Field.renderer.material = FieldSnowFull;
            else Field.renderer.material = FieldSnowMedium;
        }
        else
            Field.renderer.material = FieldDefault;
    }

    /// <summary>
    /// Endless coroutine that, every half second, overwrites the horizontal velocity of every live
    /// particle in whichever weather system is active. Rain is checked first and uses twice RainX.
    /// </summary>
    public virtual IEnumerator WindParticles()
    {

        while (true)
        {
            if (RainPart.gameObject.activeInHierarchy)
            {
                // The buffer is sized to the current particle count, and the returned count bounds
                // the loop and SetParticles.
                var particles = new ParticleSystem.Particle[RainDrops.particleCount];
                var count = RainDrops.GetParticles(particles);
                for (var i = 0; i < count; i++)
                {
                    var velocity = particles[i].velocity;
                    velocity.x = RainX * 2;
                    particles[i].velocity = velocity;
                }
                RainDrops.SetParticles(particles, count);
            }
            else if (SnowPart.gameObject.activeInHierarchy)
            {
                var particles = new ParticleSystem.Particle[SnowFlakes.particleCount];
                var count = SnowFlakes.GetParticles(particles);
                for (var i = 0; i < count; i++)
                {
                    var velocity = particles[i].velocity;
                    velocity.x = SnowX;
                    particles[i].velocity = velocity;
                }
                SnowFlakes.SetParticles(particles, count);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Formats with two decimal places by default; values under 1000 show none.
    /// </summary>
    public static string ToUnit(int Value)
    {
        const int DecimalPlaces = 2;
        return ToUnit(Value, DecimalPlaces);
    }

    /// <summary>
    /// Finds the smallest power of 1000, x, that exceeds Value, then shows Value / 1000^x floored
    /// to hundredths plus the symbol for x. For example, 1234567 gives x = 2, hundredths =
    /// floor(123.4567) = 123, and so "1.23M". Below 1000 the plain floored number is returned
    /// without a symbol.
    /// </summary>
    public static string ToUnit(int Value, int DecimalPlaces)
    {
        var Symbol = UnitSymbols();
        {
            for (var x = 0; x < Mathf.Infinity; x++)
            {
                if (Value < Mathf.Pow(1000, x + 1))
                {
                    // Flooring to hundredths rather than rounding keeps 1999 as "1.99K" instead of
                    // "2.00K".
                    var hundredths = (int)Mathf.Floor((Value / Mathf.Pow(1000, x) * 100));
                    if (x == 0)
                        return (hundredths * 0.01f).ToString("F0");
                    // Past the 56-entry table the rank wraps, and the symbol is doubled StackCount
                    // times. For example, x = 57 gives Rank 1 and one doubling, "KK".
                    var StackCount = (int)Mathf.Floor(x / Symbol.Length);
                    var Rank = x - StackCount * Symbol.Length;
                    var LastPart = Symbol[Rank];

                    for (var i = 0; i < StackCount; i++)
                        LastPart = LastPart + LastPart;

                    return (hundredths * 0.01f).ToString("F" + DecimalPlaces) + LastPart;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The unit symbols by power of 1000, shared with Super's text.
    /// </summary>
    public static string[] UnitSymbols()
    {
        // Builds a new array on every call, indexed by power of 1000, so a caller may change its
        // copy without affecting others.
        var Symbol = new string[56];
        {
            Symbol[0] = "E";
            Symbol[1] = "K";
            Symbol[2] = "M";
            Symbol[3] = "B";
            Symbol[4] = "T";
            Symbol[5] = "q";
            Symbol[6] = "Q";
            Symbol[7] = "s";
            Symbol[8] = "S";
            Symbol[9] = "o";
            Symbol[10] = "N";
            Symbol[11] = "d";
            Symbol[12] = "U";
            Symbol[13] = "D";
            Symbol[14] = "x";
            Symbol[15] = "y";
            Symbol[16] = "z";
            Symbol[17] = "*";
            Symbol[18] = "&";
            Symbol[19] = "^";
            Symbol[20] = "#";
            Symbol[21] = "@";
            Symbol[22] = "!";
            Symbol[23] = "w";
            Symbol[24] = "e";
            Symbol[25] = "r";
            Symbol[26] = "i";
            Symbol[27] = "p";
            Symbol[28] = "a";
            Symbol[29] = "f";
            Symbol[30] = "g";
            Symbol[31] = "h";
            Symbol[32] = "c";
            Symbol[33] = "v";
            Symbol[34] = "W";
            Symbol[35] = "E";
            Symbol[36] = "R";
            Symbol[37] = "P";
            Symbol[38] = "A";
            Symbol[39] = "F";
            Symbol[40] = "G";
            Symbol[41] = "H";
            Symbol[42] = "C";
            Symbol[43] = "V";
            Symbol[44] = "~";
            Symbol[45] = "`";
            Symbol[46] = ";";
            Symbol[47] = "k";
            Symbol[48] = "m";
            Symbol[49] = "b";
            Symbol[50] = "t";
            Symbol[51] = "n";
            Symbol[52] = "u";
            Symbol[53] = "X";
            Symbol[54] = "Y";
            Symbol[55] = "Z";
        }
        return Symbol;
    }

    /// <summary>
    /// With Summary set, rounds up to a single unit; otherwise it floors to two units. For 3725
    /// seconds that gives "2h" or "1h2m", and for 125 seconds "3m" or "2m5s". Under a minute, both
    /// modes give plain seconds.
    /// </summary>
    public virtual string SecondsToUnit(int Sec, bool Summary)
    {
        if (Sec >= 60)
        {
            if (Sec >= 3600)
            {
                if (!Summary)
                    return Mathf.Floor(Sec / 3600).ToString() + "h" + Mathf.Floor(Sec / 60 % 60).ToString() + "m";
                else
                    return Mathf.Ceil(Sec / 3600f).ToString() + "h";
            }
            else
            {
                if (!Summary)
                    return Mathf.Floor(Sec / 60).ToString() + "m" + (Sec % 60).ToString() + "s";
                else
                    return Mathf.Ceil(Sec / 60f).ToString() + "m";
            }
        }
        else
            return Sec.ToString() + "s";
    }

    /// <summary>
    /// Per-frame loop that counts taps, handles any pickups hit, and eases the camera toward its
    /// dismiss or normal framing with a small sway and an opponent offset.
    /// </summary>
    public virtual void Update()
    {
        Menu.CheckButtons();

        if (Debug.isDebugBuild)
        {
            if (Input.GetKeyDown("c") == true) StartCoroutine_Auto(CrewAdvance(0, 1));
        }
        if (Debug.isDebugBuild)
        {
            // A fourth touch beginning raises WeatherSeed by 20; the change shows only when
            // SetWeather next runs.
            if (Input.touchCount > 3) if (Input.GetTouch(3).phase == TouchPhase.Began) Saver.Set("WeatherSeed", (Saver.GetInt("WeatherSeed") + 20));
        }
        if (!StartingGame)
        {

            // A touch counts only if it began at least 0.05 s after the last counted one. Since
            // LastTouchTime is set inside the loop, a second touch in the same frame fails that
            // check. In debug builds, while SeenThisGame is false, every touch counts on every
            // frame.
            foreach (CustomTouch touch in Menus.Touches) if ((Menu.Began(touch) && ((Time.time - LastTouchTime) > 0.05f )) || (Debug.isDebugBuild && !Saver.GetBoolean("SeenThisGame")))
            {
                    KickBall(true);
                    Saver.SetInt("Taps", (Saver.GetInt("Taps") + 1));
                    Ray ray = camera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0.0f));
                    var hit = new RaycastHit();
                    // Casts up to 300 units against the given layer mask; only a hit plays the pop
                    // sound and can collect pickups.
                    if (Physics.Raycast(ray, out hit, 300.0f, 1048576))
                    {
                        var Where = hit.collider.gameObject.transform.position;
                        PopSource.pitch = UnityEngine.Random.Range(1.0f, 1.1f);
                        PopSource.Play();
                        for (var i = 0; i < Pickups.Length; i++)
                        {
                            // Each live pickup within 0.5 units of the hit object's position is
                            // counted, so more than one can be collected by a single tap.
                            if (Vector3.Distance(Where, Pickups[i].transform.position) < 0.5f)
                            {
                                if (PickupsLive[i])
                                {
                                    StartCoroutine_Auto(CountPickup(i));
                                }
                            }
                        }
                    }
                    LastTouchTime = Time.time;
           }
        }

        // The two axes advance at different rates (0.65 and 0.5 per second), so the sway below
        // traces a drifting loop rather than a line.
        Wobble.x += Time.deltaTime * 1.3f * 0.5f;
        Wobble.y += Time.deltaTime * 0.5f;

        if (DismissActive)
        {
            // Lerp factor deltaTime*20 is clamped to 1 by Mathf.Lerp, so at 20 fps or slower each
            // value snaps to its target.
            camera.rect = new Rect(camera.rect.x, Mathf.Lerp(camera.rect.y, 0.0f, Time.deltaTime * 20.0f), camera.rect.width, camera.rect.height);
            VerticalLook = Mathf.Lerp(VerticalLook, -0.6f, Time.deltaTime * 20.0f);
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, 60.0f, Time.deltaTime * 20);
        }
        else
        {
            camera.rect = new Rect(camera.rect.x, Mathf.Lerp(camera.rect.y, 0.46f, Time.deltaTime * 20.0f), camera.rect.width, camera.rect.height);
            VerticalLook = Mathf.Lerp(VerticalLook, -0.55f, Time.deltaTime * 20.0f);
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, 50.0f, Time.deltaTime * 20);
        }

        // The emitters follow the camera's x and z, five units ahead, so the weather stays in view
        // as the camera moves.
        RainPart.position = new Vector3(transform.position.x, -0.8569521f, transform.position.z + 5);
        SnowPart.position = new Vector3(transform.position.x, 10f, transform.position.z + 5);

        // Eases sideways by 0.125 times OpponentSide while an opponent is found, and back to
        // centre otherwise.
        if (OpponentFound)
            OpponentOffset = Mathf.Lerp(OpponentOffset, 0.125f * OpponentSide, Time.deltaTime);
        else
            OpponentOffset = Mathf.Lerp(OpponentOffset, 0.0f, Time.deltaTime);

        // Sway of at most ±0.05 around StartingPosition; the look target shifts by the same offset
        // so the view pans rather than turns.
        transform.position = new Vector3(StartingPosition.x + Mathf.Sin(Wobble.x * 0.5f) * 0.05f + OpponentOffset, transform.position.y, transform.position.z);
        transform.position = new Vector3(transform.position.x, StartingPosition.y + Mathf.Cos(Wobble.y * 0.5f) * 0.05f, transform.position.z);
        transform.LookAt(new Vector3(0 + OpponentOffset, VerticalLook, 26));
    }

    /// <summary>
    /// Registers a row that has no CivObj under the given ID.
    /// </summary>
    public virtual void AddToRowDictionary(string ID, GameObject Parent)
    {
        AddToRowDictionary(null, Parent, ID);
    }

    /// <summary>
    /// Registers an object's row under Obj.id; the ID is left empty.
    /// </summary>
    public virtual void AddToRowDictionary(CivObj Obj, GameObject Parent)
    {
        AddToRowDictionary(Obj, Parent, string.Empty);
    }

    /// <summary>
    /// Looks up each child widget by its fixed path; a missing child leaves its field null. With an
    /// Obj, it fills the name and image, wires purchase and row buttons, and stores the row under
    /// Obj.id. Without one, it picks a purchase handler by row kind and stores the row under ID.
    /// </summary>
    public virtual void AddToRowDictionary(CivObj Obj, GameObject Parent, string ID)
    {
        Game.RowContext context = new Game.RowContext();

        context.Id = ID;
        Transform part = null;
        context.Data = new RowData();
        context.Data.Row = Parent;
        context.Data.Obj = Obj;
        context.Data.RowImage = (Image)Parent.GetComponent(typeof(Image));

        part = Parent.transform.Find("RowDescriptionPanel/RowDescription");
        if (part != null)
            context.Data.Description = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowDescriptionPanel/RowDescriptionModifier");
        if (part != null)
            context.Data.DescriptionModifier = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowNamePanel/RowName");
        if (part != null)
            context.Data.Name = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowNamePanel/RowNameModifier");
        if (part != null)
            context.Data.NameModifier = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowLevelPanel");
        if (part != null)
            context.Data.LevelPanel = part.gameObject;

        part = Parent.transform.Find("RowLevelPanel/RowLevelValue");
        if (part != null)
            context.Data.Level = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowImage");
        if (part != null)
            context.Data.Image = (Image)part.GetComponent(typeof(Image));

        part = Parent.transform.Find("PurchaseButton");
        if (part != null)
            context.Data.PurchaseButton = (Button)part.GetComponent(typeof(Button));

        part = Parent.transform.Find("PurchaseButton/PurchaseButtonValue");
        if (part != null)
            context.Data.PurchaseValueText = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("PurchaseButton/Requirements");
        if (part != null)
            context.Data.Requirements = part.gameObject;

        // Requirement arrays hold exactly one amount and one image, filled only when those
        // children exist.
        if (context.Data.Requirements != null)
        {
            context.Data.ReqAmounts = new Text[1];
            part = Parent.transform.Find("PurchaseButton/Requirements/Amount");
            if (part != null)
                context.Data.ReqAmounts[0] = (Text)part.GetComponent(typeof(Text));

            context.Data.ReqImages = new Image[1];
            part = Parent.transform.Find("PurchaseButton/Requirements/Image");
            if (part != null)
                context.Data.ReqImages[0] = (Image)part.GetComponent(typeof(Image));
        }

        part = Parent.transform.Find("RowAgeTitle");
        if (part != null)
            context.Data.AgeTitle = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowAgeValue");
        if (part != null)
            context.Data.AgeValue = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowWeightTitle");
        if (part != null)
            context.Data.WeightTitle = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowWeightValue");
        if (part != null)
            context.Data.WeightValue = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowHeightTitle");
        if (part != null)
            context.Data.HeightTitle = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowHeightValue");
        if (part != null)
            context.Data.HeightValue = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowOverallTitle");
        if (part != null)
            context.Data.OverallTitle = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowOverallValue");
        if (part != null)
            context.Data.OverallValue = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowLevelTitle");
        if (part != null)
            context.Data.LevelTitle = (Text)part.GetComponent(typeof(Text));

        part = Parent.transform.Find("RowLevelValue");
        if (part != null)
            context.Data.LevelValue = (Text)part.GetComponent(typeof(Text));

        // A star row needs children Star0 to Star5 and a PurchaseButtonIcon; these lookups are not
        // guarded like the others.
        part = Parent.transform.Find("RowStars");
        if (part != null)
        {
            context.Data.Stars = new Image[6];
            for (int i = 0; i < context.Data.Stars.Length; i++)
                context.Data.Stars[i] = (Image)part.Find("Star" + i).GetComponent(typeof(Image));

            context.Data.PurchaseValueIcon = (Image)Parent.transform.Find("PurchaseButton/PurchaseButtonIcon").GetComponent(typeof(Image));
        }

        if (Obj != null)
        {
            if (context.Data.Name != null)
                context.Data.Name.text = context.Data.Obj.name.ToUpper();

            if (context.Data.NameModifier != null)
                context.Data.NameModifier.text = ("(" + context.Data.Obj.abbreviation) + ")";

            if (context.Data.Image != null && context.Data.Obj.image != null)
                context.Data.Image.sprite = context.Data.Obj.image;

            // Japanese text gets a fixed font size of 30, which assumes the row has a name text.
            if (Settings.Language == "Japanese")
                context.Data.Name.fontSize = 30;

            if (context.Data.PurchaseButton != null)
                context.Data.PurchaseButton.onClick.AddListener(new DoPurchaseHandler(context, this).Invoke);

            context.Data.RowButton = (Button)context.Data.Row.GetComponent(typeof(Button));
            context.Data.RowButton.onClick.AddListener(new ShowPlayerHandler(this, context).Invoke);

            Rows[Obj.id] = context.Data;
        }
        else
        {
            // The order of checks decides the handler: the stadium tag first, then age fields
            // (sign rows), then stars (achievements), then any plain purchase button (stats). A
            // row with both age fields and stars gets the sign handler.
            if (context.Data.Row.tag == "StadiumRow")
                context.Data.PurchaseButton.onClick.AddListener(new PurchaseStadiumHandler(context, this).Invoke);
            else if (context.Data.AgeValue != null)
            {
                context.Data.PurchaseButton.onClick.AddListener(new SignNewHandler(context, this).Invoke);
                context.Data.PurchaseValueText.text = Loc.L("Sign").ToUpper();
                context.Data.AgeTitle.text = Loc.L("Age").ToUpper();
                context.Data.WeightTitle.text = Loc.L("Weight").ToUpper();
                context.Data.HeightTitle.text = Loc.L("Height").ToUpper();
                context.Data.OverallTitle.text = Loc.L("Ovr").ToUpper();
                context.Data.LevelTitle.text = Loc.L("Lv").ToUpper();
            }
            else if (context.Data.Stars != null)
                context.Data.PurchaseButton.onClick.AddListener(new PurchaseAchievementHandler(this, context).Invoke);
            else if (context.Data.PurchaseButton != null)
                context.Data.PurchaseButton.onClick.AddListener(new PurchaseStatHandler(context, this).Invoke);

            Rows[context.Id] = context.Data;
        }
    }


    /// <summary>
    /// Counts superstars in the offense or defense list. The defense count starts at 2, so three
    /// offense superstars give 3, while one defense superstar also gives 3.
    /// </summary>
    public static int NumberOfSuperstars(bool Offense)
    {
        var Count = 0;
        List<CivObj> Players;
        if (Offense)
        {
            Players = offenseData;
            Count = 0;
        }
        else
        {
            Players = defenseData;
            Count = 2;
        }

        foreach (CivObj Obj in Players)
            if (Obj.superstar)
                Count++;

        return Count;
    }



    /// <summary>
    /// The typed overloads convert with ToString and defer to the string form; bools become "True"
    /// or "False", which bool.Parse reads back.
    /// </summary>
    public virtual void SavePieceAdd(string Name, bool Value)
    {
        SavePieceAdd(Name, Value.ToString());
    }

    public virtual void SavePieceAdd(string Name, float Value)
    {
        SavePieceAdd(Name, Value.ToString());
    }

    public virtual void SavePieceAdd(string Name, int Value)
    {
        SavePieceAdd(Name, Value.ToString());
    }

    /// <summary>
    /// Appends "Name,Value" to SavePiece, preceded by "~" unless the buffer is empty. Names and
    /// values must not contain "," or "~" because OpenGame splits on them.
    /// </summary>
    public virtual void SavePieceAdd(string Name, string Value)
    {
        if (SavePiece.Length != 0) SavePiece.Append("~");
        SavePiece.Append(Name);
        SavePiece.Append(",");
        SavePiece.Append(Value);
    }

    /// <summary>
    /// Writes one record per own-team offense or defense player under its id, for example
    /// "owned,1~nameF,...~stat0,5". It then saves ProgressRemaining and the current time before
    /// flushing Saver.
    /// </summary>
    public virtual void SaveGame()
    {
        SaveCounter = 0;
        foreach (string s in civData.Keys)
        {
            CivObj Obj = civData[s];
            // A fresh buffer per object keeps SavePieceAdd's separator logic correct and stops
            // records leaking into each other.
            SavePiece = new StringBuilder();
            if (Obj.yourTeam)
                if (Obj.type == "offense" || Obj.type == "defense")
                {
                    SavePieceAdd("owned", Obj.owned);

                    if (Obj.type == "offense" || Obj.type == "defense")
                    {
                        SavePieceAdd("nameF", Obj.nameFirst);
                        SavePieceAdd("nameL", Obj.nameLast);
                        SavePieceAdd("age", Obj.age);
                        SavePieceAdd("wt", Obj.weight);
                        SavePieceAdd("ht", Obj.height);
                        SavePieceAdd("signed", Obj.signed);
                        SavePieceAdd("sup", Obj.superstar);

                        // One entry per stat, stat0 up to statN-1; OpenGame expects the same
                        // count.
                        for (int i = 0; i < Obj.stats.Length; i++)
                            SavePieceAdd("stat" + i, Obj.stats[i].Value);
                    }

                    Saver.Set(Obj.id, SavePiece.ToString());
                }
        }

        Saver.Set("ProgressRemaining", ProgressRemaining);

        // Stored in local time text through PlayerPrefs rather than Saver; CheckResume parses it
        // back.
        PlayerPrefs.SetString("PrizeTime", DateTime.Now.ToString());
        Saver.Save();
    }

    /// <summary>
    /// Restores the fields SaveGame wrote, but only for objects that have saved text and are still
    /// own-team offense or defense. A key missing from the record, or text that does not parse,
    /// makes the lookup or Parse throw.
    /// </summary>
    public virtual void OpenGame()
    {
        foreach (string ID in civData.Keys)
        {
            CivObj Obj = civData[ID];
            Dictionary<string, string> Parts = null;
            if (Saver.Get(Obj.id) != string.Empty)
            {
                // Each "~" piece is one "name,value" pair; a repeated name keeps its last value.
                string[] Pieces = Regex.Split(Saver.Get(Obj.id), "~");
                Parts = new Dictionary<string, string>();
                for (int i = 0; i < Pieces.Length; i++)
                {
                    string[] SubPiece = Regex.Split(Pieces[i], ",");
                    Parts[SubPiece[0]] = SubPiece[1];
                }

                if (Obj.yourTeam)
                {
                    if (Obj.type == "offense" || Obj.type == "defense")
                    {
                        Obj.owned = int.Parse(Parts["owned"]);

                        if (Obj.type == "offense" || Obj.type == "defense")
                        {
                            Obj.nameFirst = Parts["nameF"];
                            Obj.nameLast = Parts["nameL"];
                            Obj.age = int.Parse(Parts["age"]);
                            Obj.weight = int.Parse(Parts["wt"]);
                            Obj.height = int.Parse(Parts["ht"]);
                            Obj.signed = bool.Parse(Parts["signed"]);
                            Obj.superstar = bool.Parse(Parts["sup"]);

                            for (int i = 0; i < Obj.stats.Length; i++)
                                Obj.stats[i].Value = int.Parse(Parts["stat" + i]);
                        }
                    }
                }
            }
        }
        ProgressRemaining = Saver.GetSuper("ProgressRemaining");
    }

    /// <summary>
    /// Unity calls this with true when pausing and false when resuming; only a resume checks for
    /// the away reward.
    /// </summary>
    public virtual void OnApplicationPause(bool pause)
    {
        if (pause == true) return;
        CheckResume();
    }

    /// <summary>
    /// Measures whole seconds since the stored PrizeTime and shows the reward only after more than
    /// 120 seconds, outside debug builds. If the stored text does not parse, no reward is given.
    /// Re-stamping at the end makes the next check measure from now.
    /// </summary>
    public virtual void CheckResume()
    {
        var LastTime = new DateTime();
        if (DateTime.TryParse(PlayerPrefs.GetString("PrizeTime"), out LastTime))
        {
            int SecondsAway = (int)DateTime.Now.Subtract(LastTime).TotalSeconds;
            if (SecondsAway > 120 && Debug.isDebugBuild == false)
            {
                StartCoroutine_Auto(ShowResume(SecondsAway));
            }
        }
        PlayerPrefs.SetString("PrizeTime", DateTime.Now.ToString());
    }

    /// <summary>
    /// Waits one frame, then does nothing if a game is starting or running. Otherwise it pays cash
    /// at once and blocks the exit button for 1.5 seconds so the reward is seen.
    /// </summary>
    public virtual IEnumerator ShowResume(int SecondsAway)
    {
        yield return null;

        if (StartingGame == true || InGame == true) yield break;


        // Time away counts for at most 600 seconds. For example, 1000 seconds away gives 600 * 0.2
        // = 120, times the cost growth raised to TotalPractice()+1 and the resume scalar.
        Super Value = Super.Pow(Menus.Tune("TuneCostGrowth"), (TotalPractice() + 1)) * Mathf.Clamp(SecondsAway, 0, 600) * 0.2f * Menus.Tune("TuneResumeCashScalar");

        ResumeMenu.SetActive(true);
        ResumeCashValue.text = ("+" + Value.ToString());

        if (Settings.Language != "English") ResumeExplanation.SetActive(false);

        AddCash(Value);
        ResumeExit.interactable = false;
        yield return new WaitForSeconds(1.5f);
        ResumeExit.interactable = true;
    }

    /// <summary>
    /// Sums the arithmetic series incr*n up to incr*(m-1): (m-n) terms times the sum of the first
    /// and last terms, halved. For incr 2, n 1 and m 4 this gives 3*(2+6)/2 = 12 = 2+4+6.
    /// </summary>
    public virtual float calcArithSum(float incr, int n, int m)
    {
        return (((m - n) * ((n * incr) + ((m - 1) * incr))) / 2);
    }

    /// <summary>
    /// Caps qty at the number of whole units each requirement allows, floor(owned / Amount),
    /// keeping the smallest. For example, owned 10 and Amount 3 allow 3. With no requirements, qty
    /// comes back unchanged.
    /// </summary>
    public virtual int canAfford(Req[] costObj, int qty)
    {
        if (costObj == null)
        {
            return qty;
        }

        for (int i = 0; i < costObj.Length; i++)
            qty = (int)Math.Min(qty, Mathf.Floor(civData[costObj[i].id].owned /
                    costObj[i].Amount));

        return qty;
    }

    /// <summary>
    /// Starts from 999999999, so a cost with no requirements returns that value.
    /// </summary>
    public virtual int canAfford(Req[] costObj)
    {
        return canAfford(costObj, 999999999);
    }

    /// <summary>
    /// The bool is ignored; starting from -1 gives -1 unless some requirement's quotient is lower.
    /// </summary>
    public virtual int canAfford(Req[] costObj, bool qty)
    {
        return canAfford(costObj, -1);
    }

    /// <summary>
    /// True when there are no prerequisites or every one is met; returns false at the first id
    /// whose owned count is below its Amount. An empty array also gives true.
    /// </summary>
    public virtual bool meetsPrereqs(Req[] prereqObj)
    {
        if (prereqObj == null)
        {
            return true;
        }

        for (int i = 0; i < prereqObj.Length; i++)
            if (civData[prereqObj[i].id].owned < prereqObj[i].Amount)
            {
                return false;
            }

        return true;
    }
}
