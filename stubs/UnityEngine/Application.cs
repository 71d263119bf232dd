// Stand-in for Unity's Application, SystemInfo and SystemLanguage: platform facts read from environment variables.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Unity reports the device language; here UNITY_LANGUAGE decides, else English.
                string value = Environment.GetEnvironmentVariable("UNITY_LANGUAGE");
                if (Enum.TryParse(value, true, out SystemLanguage language) && Enum.IsDefined(language) && !char.IsDigit(value[0]))
                {
                    return language;
                }
                return SystemLanguage.English;
            }
        }

        public static void OpenURL(string url)
        {
            // Unity opens the URL; this stub only prints it.
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
                return string.IsNullOrEmpty(id) ? "local-device" : id;
            }
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        French,
        German,
        Japanese,
        Russian,
        Spanish
    }
}
