/*
 * Serializable crew member: name, id, weekly and career totals.
 */
using System;

[Serializable]
public class CrewMember
{
    public string Name;

    public int Weekly;

    public int Career;

    public int ID;
}
