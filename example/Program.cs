// The console example: starts the game at level 0 and reads commands, one a line, from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        Game.Start();
        Console.Write(Game.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            Console.Write(Game.Run(line));
        }
    }
}
