// The start: `dotnet run --project host`, commands on standard input (README.md lists them).
using System;
using UnityEngine;

public static class program
{
    public static int Main()
    {
        world.start();
        string line;
        while (!Engine.quit_requested && (line = Console.ReadLine()) != null)
        {
            try
            {
                string said = commands.run(line);
                if (said.Length > 0) Console.WriteLine(said);
            }
            catch (Exception e)
            {
                Console.WriteLine("command failed: " + line + ": " + e.Message);
            }
        }
        return 0;
    }
}
