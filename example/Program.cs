using System;
using UnityEngine;

// The game's start: scene 0 runs and reads one command a line until the input ends or the game
// quits. The saved values live in the file given as the first argument, else playerprefs.json.
PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "playerprefs.json";
var host = new Host();
for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
    Console.Write(host.Do(line));
