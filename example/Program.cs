using System;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. It loads the menu, then reads one command a line from
/// standard input until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Commands.Boot();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string output = Commands.Run(line);
            if (output != null)
                Console.WriteLine(output);
        }
    }
}
