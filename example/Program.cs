// The start: does the host's part of the engine. It loads "MainMenu", then takes one
// typed command a line (see Host.cs) until the input ends or the game quits.
using System;
using UnityEngine;

Scenes.Register();
Engine.Load("MainMenu");
string line;
while (!Engine.Quitted && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected)
        Console.WriteLine("> " + line);
    try
    {
        Host.Do(line);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}
