using System;
using UnityEngine;
using System.Text.RegularExpressions;

public partial class FormatNames : MonoBehaviour
{
    public virtual void Start()
    {
        // Each list is a comma-separated string split into one name per entry; an empty source
        // string still yields one empty entry, which gets printed as "".
        string[] array = Regex.Split(LastNames,",");
        string text = string.Empty;
        int num = 0;
        int num2 = 0;
        while (num2 < array.Length)
        {
            // Only every eleventh last name is kept: entries 0, 11, 22 and so on, because num
            // cycles 0..10 and resets at 11.
            if (num == 0)
            {
                // The comma goes before every name except the first, so the printed list has no
                // leading or trailing comma.
                if (text != string.Empty)
                {
                    text = text + ",";
                }
                text = text + "\"" + array[num2] + "\"";
            }
            num++;
            if (num == 11)
            {
                num = 0;
            }
            num2++;
        }
        print(text);
        array = Regex.Split(FirstNames,",");
        text = string.Empty;
        float num3 = default(float);
        num2 = 0;
        while (num2 < array.Length)
        {
            // Entries that parse as a number are dropped, so only the non-numeric tokens reach the
            // printed list.
            if (!float.TryParse(array[num2], out num3))
            {
                if (text != string.Empty)
                {
                    text = text + ",";
                }
                text = text + "\"" + array[num2] + "\"";
            }
            num2++;
        }
        print(text);
        array = Regex.Split(FirstNamesFemale,",");
        text = string.Empty;
        num2 = 0;
        while (num2 < array.Length)
        {
            if (!float.TryParse(array[num2], out num3))
            {
                if (text != string.Empty)
                {
                    text = text + ",";
                }
                text = text + "\"" + array[num2] + "\"";
            }
            num2++;
        }
        print(text);
    }

    public virtual void Main()
    {
    }
}
