// Stand-in of the game's server: state in memory, for local runs and tests.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using ServerStandIn;

public class CrewServer : IDisposable
{
    const int MaxMembers = 20;
    const string CodeChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
    const string SecretChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
    static readonly string[] EscapedFields = { "PlayerName", "CrewName", "CrewTag", "CrewMotto", "Message" };

    readonly object sync = new object();
    readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    readonly Dictionary<int, Crew> crews = new Dictionary<int, Crew>();
    int nextMemberId = 1, nextCrewId = 1, nextMessageId = 1;

    readonly Dictionary<string, Func<NameValueCollection, Player, string>> handlers;
    readonly HttpListener listener = new HttpListener();
    readonly Thread thread;
    volatile bool stopping;

    public CrewServer(int port)
    {
        handlers = new Dictionary<string, Func<NameValueCollection, Player, string>>
        {
            ["CrewCheck.php"] = CrewCheck,
            ["CrewUnfilled.php"] = CrewUnfilled,
            ["CrewSearch.php"] = CrewSearch,
            ["CrewJoin.php"] = CrewJoin,
            ["CrewCreate.php"] = CrewCreate,
            ["CrewLeave.php"] = CrewLeave,
            ["CrewKick.php"] = CrewKick,
            ["GetMessages.php"] = GetMessages,
            ["SendMessage.php"] = SendMessage,
            ["CrewBoards.php"] = CrewBoards,
            ["CrewAdvance.php"] = CrewAdvance,
            ["CrewMottoP.php"] = CrewMottoP,
            ["FindOpponent.php"] = FindOpponent,
            ["ServerTime.php"] = ServerTime,
        };
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        thread = new Thread(Serve) { IsBackground = true, Name = "CrewServer" };
        thread.Start();
    }

    public void Dispose()
    {
        if (stopping) return;
        stopping = true;
        listener.Close();
        thread.Join();
    }

    void Serve()
    {
        while (!stopping)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; } // listener closed
            ThreadPool.QueueUserWorkItem(_ => Handle(context));
        }
    }

    void Handle(HttpListenerContext context)
    {
        int status = 200;
        string body;
        try
        {
            string path = context.Request.Url.AbsolutePath;
            string route = path.Substring(path.LastIndexOf('/') + 1);
            NameValueCollection fields = ReadFields(context.Request);
            if (!handlers.TryGetValue(route, out var handler))
            {
                status = 404;
                body = "not found";
            }
            else
            {
                lock (sync) body = handler(fields, Touch(fields));
            }
        }
        catch (ArgumentException e) { status = 400; body = e.Message; }
        catch (Exception e) { status = 500; body = e.Message; }
        try
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
        catch (Exception) { } // client gone or server stopped
    }

    static NameValueCollection ReadFields(HttpListenerRequest request)
    {
        NameValueCollection fields = HttpUtility.ParseQueryString(request.Url.Query);
        if (request.HasEntityBody)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            string type = request.ContentType ?? "application/x-www-form-urlencoded";
            if (type.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                NameValueCollection form = HttpUtility.ParseQueryString(body);
                foreach (string key in form.AllKeys)
                    if (key != null) fields[key] = form[key];
            }
        }
        foreach (string key in EscapedFields)
            if (fields[key] != null) fields[key] = Uri.UnescapeDataString(fields[key]);
        return fields;
    }

    // Creates the player on first contact with a DeviceID and keeps its name current.
    Player Touch(NameValueCollection f)
    {
        string deviceId = f["DeviceID"];
        if (string.IsNullOrEmpty(deviceId)) return null;
        if (!players.TryGetValue(deviceId, out Player p))
        {
            p = new Player { DeviceId = deviceId, MemberId = nextMemberId++, Secret = RandomText(SecretChars, 16) };
            players[deviceId] = p;
        }
        string name = f["PlayerName"];
        if (!string.IsNullOrEmpty(name)) p.Name = name;
        return p;
    }

    // The secret for a reply, which the device keeps from then on.
    static string Handed(Player p)
    {
        p.SecretHanded = true;
        return p.Secret;
    }

    static Player Need(Player p) => p ?? throw new ArgumentException("missing DeviceID");

    static int Int(NameValueCollection f, string key) =>
        int.TryParse(f[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;

    static string RandomText(string chars, int length)
    {
        var sb = new StringBuilder(length);
        for (int i = 0; i < length; i++) sb.Append(chars[Random.Shared.Next(chars.Length)]);
        return sb.ToString();
    }

    Crew CrewOf(Player p) => p != null && crews.TryGetValue(p.CrewId, out Crew c) ? c : null;

    Crew FindCrew(NameValueCollection f) => crews.TryGetValue(Int(f, "CrewID"), out Crew c) ? c : null;

    static bool SameCode(Crew c, string code) => string.Equals(c.InviteCode, code, StringComparison.OrdinalIgnoreCase);

    void Leave(Player p)
    {
        Crew c = CrewOf(p);
        p.CrewId = 0;
        if (c == null) return;
        p.Weekly = 0;
        c.Members.Remove(p);
        if (c.Members.Count == 0) crews.Remove(c.Id);
        else if (c.Admin == p) c.Admin = c.Members[0];
    }

    string MessagesReply(Crew c, int lastMid, Player me)
    {
        List<ChatMessage> newer = c.Messages.Where(m => m.Id > lastMid).ToList();
        if (newer.Count > 50) newer = newer.GetRange(newer.Count - 50, 50);
        int lastId = newer.Count > 0 ? newer[newer.Count - 1].Id : lastMid;
        return "1:" + lastId + ":" + Layout.Messages(newer) + ":" + Handed(me);
    }

    string CrewCheck(NameValueCollection f, Player me)
    {
        Crew c = CrewOf(Need(me));
        return c == null ? "-1:" + Handed(me) : "1:" + Layout.Crew(c, me, true) + ":" + Handed(me);
    }

    string CrewUnfilled(NameValueCollection f, Player me) =>
        Layout.CrewList(crews.Values.Where(c => !c.IsPrivate && c.Members.Count < MaxMembers)
            .OrderByDescending(c => c.Weekly).ThenBy(c => c.Id).Take(10), null);

    string CrewSearch(NameValueCollection f, Player me)
    {
        Crew c = crews.Values.FirstOrDefault(x => SameCode(x, f["InviteCode"]));
        return c == null ? "0" : Layout.CrewList(new[] { c }, null);
    }

    string CrewJoin(NameValueCollection f, Player me)
    {
        Need(me);
        Crew c = FindCrew(f);
        if (c == null || (c.IsPrivate && !SameCode(c, f["InviteCode"]))) return "-1";
        if (!c.Members.Contains(me))
        {
            if (c.Members.Count >= MaxMembers) return "-2";
            Leave(me);
            c.Members.Add(me);
            me.CrewId = c.Id;
        }
        return "1:" + Layout.Crew(c, me, true);
    }

    string CrewCreate(NameValueCollection f, Player me)
    {
        Need(me);
        string name = f["CrewName"] ?? "", tag = f["CrewTag"] ?? "";
        if (name.Length == 0 || tag.Length == 0
            || crews.Values.Any(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)))
            return "-1";
        Leave(me);
        string code;
        do code = RandomText(CodeChars, 6); while (crews.Values.Any(x => x.InviteCode == code));
        var c = new Crew
        {
            Id = nextCrewId++, Name = name, Tag = tag, Icon = Int(f, "CrewIcon"), Motto = f["CrewMotto"] ?? "",
            IsPrivate = f["CrewPrivacy"] == "1", InviteCode = code,
            FoundingDate = DateTime.UtcNow.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), Admin = me,
        };
        c.Members.Add(me);
        me.CrewId = c.Id;
        crews[c.Id] = c;
        return "1:" + Layout.Crew(c, me, true);
    }

    string CrewLeave(NameValueCollection f, Player me)
    {
        Leave(Need(me));
        return "1";
    }

    string CrewKick(NameValueCollection f, Player me)
    {
        Need(me);
        Crew c = FindCrew(f);
        if (c == null || c.Admin != me) return "-1";
        int kickNum = Int(f, "KickNum");
        Player target = c.Members.FirstOrDefault(m => m.MemberId == kickNum);
        if (target == null || target == me) return "-2";
        Leave(target);
        return Layout.Crew(c, me, true);
    }

    string GetMessages(NameValueCollection f, Player me)
    {
        Need(me);
        Crew c = FindCrew(f);
        if (c == null || !c.Members.Contains(me)) return "-1:" + Handed(me);
        return MessagesReply(c, Int(f, "LastMID"), me);
    }

    string SendMessage(NameValueCollection f, Player me)
    {
        Need(me);
        Crew c = FindCrew(f);
        if (c == null || !c.Members.Contains(me)) return "-1:" + Handed(me);
        c.Messages.Add(new ChatMessage { Id = nextMessageId++, Name = me.Name, Text = f["Message"] ?? "" });
        return MessagesReply(c, Int(f, "LastMID"), me);
    }

    string CrewBoards(NameValueCollection f, Player me)
    {
        Need(me);
        bool career = f["IsCareer"] == "1";
        List<Crew> board = crews.Values.OrderByDescending(c => career ? c.Career : c.Weekly).ThenBy(c => c.Id).ToList();
        Crew mine = CrewOf(me);
        int rank = mine == null ? 0 : board.IndexOf(mine) + 1;
        string near = rank > 11 ? Layout.CrewList(new[] { mine, board[rank - 2] }, me) : "";
        DateTime now = DateTime.UtcNow;
        int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
        long secondsLeft = (long)(now.Date.AddDays(days == 0 ? 7 : days) - now).TotalSeconds;
        return string.Join("`", Layout.CrewList(board.Take(10), me), near, rank, secondsLeft, board.Count);
    }

    string CrewAdvance(NameValueCollection f, Player me)
    {
        // A device that was never handed its secret has none to send, and is not refused.
        if (Need(me).SecretHanded && f["Secret"] != me.Secret) return "-1:" + Handed(me);
        me.Weekly += Int(f, "Progress");
        me.Career += Int(f, "Progress2");
        return "1:" + Handed(me);
    }

    string CrewMottoP(NameValueCollection f, Player me)
    {
        Need(me);
        Crew c = FindCrew(f);
        if (c == null || c.Admin != me) return "-1";
        c.Motto = f["CrewMotto"] ?? "";
        c.IsPrivate = f["CrewPrivacy"] == "1";
        return "1";
    }

    string FindOpponent(NameValueCollection f, Player me)
    {
        Need(me);
        List<Player> pool = players.Values
            .Where(p => p != me && p.Name.Length > 0 && (me.CrewId == 0 || p.CrewId != me.CrewId)).ToList();
        if (pool.Count == 0) return "0";
        Player o = pool[Random.Shared.Next(pool.Count)];
        Crew c = CrewOf(o);
        return string.Join("`", "1", Layout.Escape(o.Name), Layout.Escape(c?.Tag), Layout.Escape(c?.Name), c?.Icon ?? 0);
    }

    string ServerTime(NameValueCollection f, Player me) =>
        DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
}
