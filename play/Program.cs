// The start: builds the level, then runs a command a line from standard input and prints the state.
using System.Globalization;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Game.Start();
for (string line; !Game.Over && (line = Console.ReadLine()) != null;)
    Console.WriteLine(Game.Run(line));
