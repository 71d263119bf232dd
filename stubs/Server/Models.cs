// Stand-in of the game's server: state in memory, for local runs and tests.
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    internal class Player
    {
        public string DeviceId;
        public string Name = "";
        public int MemberId;
        public int Weekly;
        public int Career;
        public int CrewId;
        public string Secret;
        public bool SecretHanded;
    }

    internal class ChatMessage
    {
        public int Id;
        public string Name;
        public string Text;
    }

    internal class Crew
    {
        public int Id;
        public string Name;
        public string Tag;
        public int Icon;
        public string Motto;
        public bool IsPrivate;
        public string InviteCode;
        public string FoundingDate;
        public Player Admin;
        public readonly List<Player> Members = new List<Player>();
        public readonly List<ChatMessage> Messages = new List<ChatMessage>();

        public int Weekly => Members.Sum(m => m.Weekly);
        public int Career => Members.Sum(m => m.Career);
    }
}
