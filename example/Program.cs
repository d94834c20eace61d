// The start: builds the game's scene, then runs one typed command a line (see GameScene.Commands).
using System;

var scene = GameScene.Build();
Console.WriteLine("commands: " + GameScene.Commands);
Console.WriteLine(scene.Status());
for (string line; (line = Console.ReadLine()) != null;)
    Console.WriteLine(scene.Run(line));
