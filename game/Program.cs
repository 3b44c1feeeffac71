// The start: the Unity player's part. Loads the first scene (or the one named on the command line),
// then reads commands from standard input, one a line, until the input ends or the game quits.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Host.Setup(Path.Combine(Directory.GetCurrentDirectory(), "data"));
        if (!Host.Start(args.Length > 0 ? args[0] : null))
        {
            Console.Error.WriteLine("No scene named " + args[0] + ". Scenes: " + string.Join(", ", Engine.SceneNames));
            return 2;
        }
        Engine.Frame(); // the first frame is shown before the user can give input
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Host.Command(line);
        return 0;
    }
}
