/*
 * The phone's part: starts level 0 on the engine stand-in and reads commands, one a line, from its
 * input. X and Y are screen pixels from the top-left, as the screen is printed. After each command
 * it prints the new log lines, then the screen.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    private const string Usage = "commands: wait S, touch X Y, move X Y, release, click X Y, quit";

    public static void Main ()
    {
        Host.Start (Level.Build);
        Console.WriteLine (Usage);
        Host.Frame (); // the first screen
        Print ();
        string line;
        while (!Host.Quit && (line = Console.ReadLine ()) != null)
        {
            string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                Func<int, float> number = i => float.Parse (words[i], CultureInfo.InvariantCulture);
                switch (words[0])
                {
                    case "wait": Host.Wait (number (1)); break;
                    case "touch": Host.Touch (number (1), number (2)); break;
                    case "move": Host.Move (number (1), number (2)); break;
                    case "release": Host.Release (); break;
                    case "click": Host.Click (number (1), number (2)); break;
                    case "quit": return;
                    default: Console.WriteLine (Usage); continue;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine (Usage);
                continue;
            }
            Print ();
        }
    }

    private static int logged; // log lines printed so far

    private static void Print ()
    {
        for (; logged < Host.Log.Count; logged++)
        {
            Console.WriteLine ("log: " + Host.Log[logged]);
        }
        Console.WriteLine ("screen (" + Screen.width + "x" + Screen.height + "):");
        Host.Display ().ForEach (shown => Console.WriteLine ("  " + shown));
    }
}
