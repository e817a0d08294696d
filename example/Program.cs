// The example's start: plays the game from the scene named on the command line (menu by default),
// reading one command a line from standard input until it ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? string.Join(" ", args) : "menu");
        string line;
        while (!EngineHost.quit && (line = Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
    }
}
