using System.Collections.Generic;

/// <summary>
/// Shown texts by key. Keys that are English words already show as they are; the others have an
/// English text here. No translations ship, so every language falls back to English.
/// </summary>
public static class Loc
{
    static readonly Dictionary<string, string> English = new Dictionary<string, string>
    {
        { "SkillTitle0", "No Huddle" },
        { "SkillTitle1", "Fumble Recovery" },
        { "SkillTitle2", "Power Kick" },
        { "SkillTitle3", "Play Action" },
        { "SkillTitle4", "Spread Offense" },
        { "SkillTitle5", "Blitz" },
        { "SkillTitle6", "Double Down" },
        { "SkillTitle7", "Timeout" },
        { "Stadium0", "Scoreboard" },
        { "Stadium1", "Bleachers" },
        { "Stadium2", "Floodlights" },
        { "Stadium3", "Locker Room" },
        { "Stadium4", "Training Facility" },
        { "Stadium5", "Big Screen" },
        { "Stadium6", "Luxury Boxes" },
        { "Stadium7", "Retractable Roof" },
        { "errorServer", "Could not reach the server. Check your connection and try again." },
        { "NoCode", "No team has that invite code." },
        { "Centimeters", " cm" },
        { "Meters", " m" },
    };

    public static string L(string Key)
    {
        string text;
        return English.TryGetValue(Key, out text) ? text : Key;
    }
}
