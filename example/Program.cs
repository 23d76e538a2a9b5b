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
            // Blank lines are skipped without an echo.
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            // Bad arguments print the error and the command list; any other exception ends the
            // program.
            try { Console.Write(Game.Run(line)); }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.Write(e.Message + "\n" + Game.Run(string.Empty));
            }
        }
    }
}
