// Plays the engine's part: builds the named game's scene in code, runs its frames and turns typed commands into input.
using System;

string game = args.Length > 0 ? args[0] : "memory";
if (!Player.Start(game))
{
    Console.WriteLine("games: " + string.Join(", ", SceneRegistry.Names()));
    return 1;
}
string line;
while ((line = Console.ReadLine()) != null && Player.Do(line)) { }
return 0;
