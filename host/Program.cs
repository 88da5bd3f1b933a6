// The start: builds and activates the scene, runs one frame, prints the screen, then runs the typed
// commands of shared/HOST.md until the input ends or Application.Quit is called.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;

        Scene scene = new Scene();
        scene.Print();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            scene.Command(line);
            scene.Print();
        }
    }
}
