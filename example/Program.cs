using System;
using UnityEngine;

/// <summary>
/// Starts the game and plays the commands read from standard input, one a line, until the input
/// ends or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Host host = new Host();
        host.Start();
        string line;
        while (!Application.HasQuit && (line = Console.In.ReadLine()) != null)
        {
            host.Run(line);
        }
        return 0;
    }
}
