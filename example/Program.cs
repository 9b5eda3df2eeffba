// The start: loads GameScene, then reads typed actions from standard input, one a line (shared/HOST.md).
// An optional argument seeds the random numbers, so that a session plays the same way again.
using System;

Play play = Play.Start(args.Length > 0 ? int.Parse(args[0]) : (int?)null);
Console.WriteLine("GameScene loaded. Actions: tap, drag DX, wait S, click OBJECT METHOD [ARG], event OBJECT METHOD [ARG], state OBJECT STATE, touch OBJECT OTHER, show");
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine()) {
	string said = play.Do(line);
	if (said != "") Console.WriteLine(said);
}
