// The start: plays the game from the Intro scene, taking typed commands (see README.md).
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!Host.quit && null != (line = Console.ReadLine()))
        {
            Host.Do(line);
        }
        if (!Host.quit) Host.Quit();
    }
}
