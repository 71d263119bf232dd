// The start: plays Unity's part for the game. With no argument it loads the game's scene and runs
// it on typed commands, one a line; with "FormatNames" it runs a scene that holds only FormatNames.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "FormatNames")
        {
            Scene.LaunchFormatNames();
            return;
        }
        Session session = new Session();
        string line;
        while ((line = Console.ReadLine()) != null && session.Execute(line))
        {
        }
    }
}
