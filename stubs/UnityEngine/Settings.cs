// Stand-in for Unity's RenderSettings, Screen and QualitySettings: fixed values of this stand-in player.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 640; }
        }

        public static int height
        {
            get { return 1136; }
        }
    }

    public static class QualitySettings
    {
        public static int GetQualityLevel()
        {
            return 5;
        }
    }
}
