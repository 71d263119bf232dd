using UnityEngine;

/// <summary>
/// Device settings that the game reads: its language, its graphics quality and its id.
/// </summary>
public static class Settings
{
    /// <summary>
    /// The system language when the game ships texts for it, English otherwise.
    /// </summary>
    public static string Language
    {
        get
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.German: return "German";
                case SystemLanguage.Spanish: return "Spanish";
                case SystemLanguage.French: return "French";
                case SystemLanguage.Japanese: return "Japanese";
                case SystemLanguage.Russian: return "Russian";
                case SystemLanguage.Chinese: return "Chinese";
                default: return "English";
            }
        }
    }

    public static int Quality
    {
        get { return QualitySettings.GetQualityLevel(); }
    }

    public static string DeviceID
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }
}
