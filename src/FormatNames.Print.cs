/*
 * On start, prints three comma-separated lists of quoted names to the Unity console. The first
 * holds every eleventh LastNames entry; the second and third hold the FirstNames and
 * FirstNamesFemale entries that do not parse as numbers.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;

public partial class FormatNames : MonoBehaviour
{
    public virtual void Start()
    {
        // The split is on a plain comma with no trimming, so any spaces around names stay inside
        // the quotes.
        string[] entries = Regex.Split(LastNames,",");
        string list = string.Empty;
        int column = 0;
        int i = 0;
        while (i < entries.Length)
        {
            // Only every eleventh last name is kept: entries 0, 11, 22 and so on, because column
            // cycles 0..10 and resets at 11.
            if (column == 0)
            {
                // A comma is added only before the second and later items, so the list has no
                // leading separator.
                if (list != string.Empty)
                {
                    list = list + ",";
                }
                list = list + "\"" + entries[i] + "\"";
            }
            column++;
            if (column == 11)
            {
                column = 0;
            }
            i++;
        }
        print(list);
        entries = Regex.Split(FirstNames,",");
        list = string.Empty;
        float number = default(float);
        i = 0;
        while (i < entries.Length)
        {
            // Entries that parse as floats are dropped: "Smith" is kept, while "0.5" is left out.
            if (!float.TryParse(entries[i], out number))
            {
                if (list != string.Empty)
                {
                    list = list + ",";
                }
                list = list + "\"" + entries[i] + "\"";
            }
            i++;
        }
        print(list);
        entries = Regex.Split(FirstNamesFemale,",");
        list = string.Empty;
        i = 0;
        while (i < entries.Length)
        {
            if (!float.TryParse(entries[i], out number))
            {
                if (list != string.Empty)
                {
                    list = list + ",";
                }
                list = list + "\"" + entries[i] + "\"";
            }
            i++;
        }
        print(list);
    }

    public virtual void Main()
    {
    }
}
