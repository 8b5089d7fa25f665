/*
 * Starts the game in the Menu scene, or in the scene named as the argument, and reads the typed
 * commands one a line until the input ends or the game quits.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "Menu");
        Console.WriteLine("Commands: " + Host.commands);
        string line;
        while (!UnityEngine.Application.quitting && (line = Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
        // As Unity does when the player quits, the keys are written once more.
        UnityEngine.PlayerPrefs.Save();
    }
}
