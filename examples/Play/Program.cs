// The start: builds the PlayGame scene and plays it from typed commands.
//   dotnet run --project examples/Play [typePlay] [seed]
// Commands: tap R C (board cell, row 0 at the bottom), tap NAME (a button), wait S (seconds).
using System;
using System.Globalization;
using UnityEngine;

int typePlay = args.Length > 0 ? int.Parse(args[0]) : 1;
UnityEngine.Random.InitState(args.Length > 1 ? int.Parse(args[1]) : 1);
PlayScene.Build(typePlay);
PlayScene.Run(PlayScene.settle);
Console.WriteLine(PlayScene.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	Console.WriteLine("> " + line);
	if (word.Length == 3 && word[0] == "tap") PlayScene.TapCell(int.Parse(word[1]), int.Parse(word[2]));
	else if (word.Length == 2 && word[0] == "tap")
	{
		GameObject button = GameObject.Find(word[1]);
		if (button == null) { Console.WriteLine("no " + word[1] + " on screen"); continue; }
		PlayScene.Tap(button.transform.position);
	}
	else if (word.Length == 2 && word[0] == "wait") PlayScene.Run(float.Parse(word[1], CultureInfo.InvariantCulture));
	else { Console.WriteLine("commands: tap R C | tap NAME | wait S"); continue; }
	Console.WriteLine(PlayScene.Screen());
}
