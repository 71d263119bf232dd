/*
 * Serializable crew record: identity, invite code, display details, weekly and career totals,
 * admin data and members.
 */
using System;

[Serializable]
public class Crew
{
    public int ID;

    public string Name;

    public CrewMember[] Members;

    public string InviteCode;

    public int Icon;

    public string Tag;

    public string Motto;

    public int Weekly;

    public int Career;

    public string AdminName;

    public bool IsAdmin;

    public string FoundingDate;

    public bool IsPrivate;

    public int IndexYou;

    public int IndexAdmin;
}
