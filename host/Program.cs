using System;
using System.IO;

namespace Host
{
    /// <summary>
    /// Loads the scene GameStart and runs the typed commands from standard input, or from the
    /// file named as the argument, printing what the game logs.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = Environment.GetEnvironmentVariable("GAME_DATA")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PoolGame");
            SceneTable.Start(data);
            Commands commands = new Commands(Console.Out);
            using (TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
                commands.Run(input);
        }
    }
}
