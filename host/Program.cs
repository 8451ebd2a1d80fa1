using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game on the engine stand-in and plays it from commands, one a line: click PATH,
/// wait SECONDS, show [TEXT], pause, resume, quit.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TomatoFactories");
        GameScene scene = new GameScene();
        Simulation.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            if (words[0] == "quit")
            {
                break;
            }
            else if (words[0] == "click")
            {
                string problem = scene.Click(argument);
                if (problem != null)
                {
                    Console.WriteLine(problem);
                }
            }
            else if (words[0] == "wait" && double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
            {
                Simulation.Run(seconds);
            }
            else if (words[0] == "show")
            {
                foreach (string shown in scene.Show(argument))
                {
                    Console.WriteLine(shown);
                }
            }
            else if (words[0] == "pause" || words[0] == "resume")
            {
                Simulation.Broadcast("OnApplicationPause", words[0] == "pause");
            }
            else if (words[0] != "")
            {
                Console.WriteLine("unknown command: " + line.Trim());
            }
        }
        Simulation.Broadcast("OnApplicationQuit");
    }
}
