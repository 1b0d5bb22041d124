using System;
using UnityEngine;

/// <summary>
/// The start: registers the scenes and prefabs that Unity would load, loads "loader", runs its frames
/// and then reads commands from standard input until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
            Commands.Execute(line);
        return 0;
    }

    /// <summary>Registers everything and loads the first scene, as the device does when the app opens.</summary>
    public static void Start()
    {
        LoaderScene.Register();
        MenuScene.Register();
        BattleScene.Register();
        Host.LoadScene("loader");
        Host.Frame();
    }
}
