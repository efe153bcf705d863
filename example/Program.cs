// The start: plays the game from the Intro scene, taking typed commands (see README.md).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!Player.quitRequested && null != (line = Console.ReadLine()))
        {
            Host.Do(line);
        }
        // the end of input quits too: the game gets OnApplicationQuit, as from Unity's player
        if (!Player.quitRequested) Player.Quit();
    }
}
