// The host's start: opens the Top scene and reads commands from standard input, one a line, until
// the input ends or "quit"; after each it prints what was logged and played.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host host = new Host();
        Console.Write(host.Do("scene Top"));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Console.Write(host.Do(line));
        }
        // Unity writes the keys to disk when the application quits.
        PlayerPrefs.Save();
    }
}
