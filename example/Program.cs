/*
 * Runs the menu as a console loop: it sets the data folder, builds the menu, runs a frame and
 * reports whether Continue is offered. Each input line becomes a stick direction, a button press
 * or a pointer event. Then the host runs a frame and clears the axes, and it advances time until
 * the menu's lockout or fade-out is over. The loop prints Describe after each command and exits
 * with 0 once the game quits, the scene changes or input ends.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the main menu and drives it with typed commands, one a line, printing what it shows.
/// An optional argument names the data folder that holds the save.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // The folder is set before the menu is built, so the first frame looks for the save in it.
        if (args.Length > 0)
            Host.SetDataFolder(args[0]);
        Console.WriteLine("data folder: " + Application.persistentDataPath);
        MenuScene menu = MenuScene.Build();
        Host.Frame();
        Console.WriteLine(menu.Continue.color == Color.white ? "a save was found: Continue is offered" : "no save: Continue is not offered");
        Console.WriteLine(menu.Describe());

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Commands ignore case and extra spaces, so "  Click   2 " counts as "click 2".
            string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            int item = -1;
            if (words[0] == "hover" || words[0] == "click")
            {
                // Only hover and click need an index, which must lie from 0 to 5 because Items has
                // six entries.
                if (words.Length < 2 || !int.TryParse(words[1], out item) || item < 0 || item >= menu.Items.Length)
                {
                    Console.WriteLine("which item? 0 Start, 1 Continue, 2 Controls, 3 Exit, 4 No, 5 Yes");
                    continue;
                }
            }
            switch (words[0])
            {
                // Up is negative because positive vertical moves down the menu's list.
                case "up": Host.SetAxis("Vertical", -1f); break;
                case "down": Host.SetAxis("Vertical", 1f); break;
                case "left": Host.SetAxis("Horizontal", -1f); break;
                case "right": Host.SetAxis("Horizontal", 1f); break;
                case "a": Host.Press("A"); break;
                case "b": Host.Press("B"); break;
                case "start": Host.Press("Start"); break;
                case "hover": menu.Hover(item); break;
                case "click": menu.Click(item); break;
                case "back": menu.Back.OnPointerClick(null); break;
                default:
                    Console.WriteLine("commands: up, down, left, right, a, b, start, hover N, click N, back");
                    continue;
            }
            // One frame of input, then the menu's lockout passes; a fade-out runs to its end.
            Host.Frame();
            // The axes are zeroed after a single frame so that one command moves the selection
            // only once.
            Host.SetAxis("Vertical", 0f);
            Host.SetAxis("Horizontal", 0f);
            Host.Run(0.5f);
            if (menu.FadeRaycaster.enabled)
                Host.Run(2f);
            Console.WriteLine(menu.Describe());
            if (Host.QuitRequested || SceneManager.GetActiveScene().name != MenuScene.Scenes[0])
                return 0;
        }
        return 0;
    }
}
