/*
 * Starts one of two games from the command line, then passes each console line to a Driver until
 * input ends or "quit" is read. Main checks the name, points PlayerPrefs at a file and seeds
 * Random before Games.Load registers the scene builder, loads the scene and runs one frame.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Games
    {
        public static void Load(string game)
        {
            // Any other name leaves build null, so the throw below fires before anything is
            // registered.
            Action build = game == "obneria" ? ObneriaScene.Build : game == "lickster" ? LicksterScene.Build : (Action)null;
            if (build == null)
                throw new ArgumentException("unknown game " + game + " (obneria | lickster)");
            SceneManager.Register(game, build);
            SceneManager.LoadScene(game);
            Engine.RunFrame();
        }
    }

    public static class Program
    {
        static int Main(string[] args)
        {
            var game = args.Length > 0 ? args[0] : "";
            if (game != "obneria" && game != "lickster")
            {
                Console.Error.WriteLine("usage: Host obneria|lickster [--seed N]");
                return 2;
            }
            var prefs = Environment.GetEnvironmentVariable("GAMES_PREFS");
            if (string.IsNullOrEmpty(prefs))
                prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "games-host", "prefs.json");
            PlayerPrefs.UseFile(prefs);
            var seed = Array.IndexOf(args, "--seed");
            // The seed is used only when a value follows --seed: "lickster --seed 7" gives 7,
            // while a trailing "--seed" falls back to TickCount.
            UnityEngine.Random.InitState(seed >= 0 && seed + 1 < args.Length ? int.Parse(args[seed + 1]) : Environment.TickCount);
            Games.Load(game);
            var driver = new Driver();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                var output = driver.Execute(line);
                if (output.Length > 0)
                    Console.WriteLine(output);
                // Quit is first passed to the driver and its output printed, then the loop ends
                // and Main returns 0.
                if (line.Trim() == "quit")
                    break;
            }
            return 0;
        }
    }
}
