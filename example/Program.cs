// Starts the game and plays the commands read from standard input, one a line, printing after each
// what the screen shows.
using System;
using UnityEngine;

var game = new Game();
Console.WriteLine(game.screen());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Console.WriteLine(game.command(line));
}
