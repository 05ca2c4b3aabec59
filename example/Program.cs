using System;

/// <summary>
/// Starts the game at HomeScreen and reads typed commands from standard input. The first argument
/// is the file that keeps PlayerPrefs.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "game.prefs");
        Console.Write(Host.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Run(line)) return;
        }
        Host.Quit();
    }
}
