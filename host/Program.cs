// The start program: it does the Unity player's part. It loads the DirectorScene and reads one command a line
// from standard input (see README), answering each on standard output.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        var host = new GameHost(Console.Out);
        host.Start();
        string line;
        while (!Player.HasQuit && (line = Console.ReadLine()) != null)
        {
            host.Execute(line);
        }
        if (!Player.HasQuit)
        {
            host.Execute("quit");
        }
        return 0;
    }
}
