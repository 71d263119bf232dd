// Stand-in of the game's server: state in memory, for local runs and tests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServerStandIn
{
    // The reply layouts the game's parser reads.
    internal static class Layout
    {
        public static string Escape(string s) => Uri.EscapeDataString(s ?? "");

        // ID|Name|Tag|Icon|Motto|InviteCode|IsPrivate|Weekly|Career|FoundingDate|IndexAdmin|IndexYou|Members
        public static string Crew(Crew c, Player viewer, bool withCode)
        {
            string members = string.Join(";", c.Members.Select(m =>
                Escape(m.Name) + "," + m.MemberId + "," + m.Weekly + "," + m.Career));
            return string.Join("|",
                c.Id, Escape(c.Name), Escape(c.Tag), c.Icon, Escape(c.Motto),
                withCode ? c.InviteCode : "", c.IsPrivate ? 1 : 0, c.Weekly, c.Career, c.FoundingDate,
                c.Members.IndexOf(c.Admin), viewer == null ? -1 : c.Members.IndexOf(viewer), members);
        }

        // <crew>!<crew>!... with the invite codes left empty.
        public static string CrewList(IEnumerable<Crew> crews, Player viewer) =>
            string.Join("!", crews.Select(c => Crew(c, viewer, false)));

        // Name,Text|Name,Text|...
        public static string Messages(IEnumerable<ChatMessage> messages) =>
            string.Join("|", messages.Select(m => Escape(m.Name) + "," + Escape(m.Text)));
    }
}
