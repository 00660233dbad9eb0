using System;
using System.Linq;

// The start: plays the host's part. Arguments: [scene] [seed]. Each line of standard input is a
// command: "N name[=value] ..." holds inputs for N frames, "click METHOD" presses a UI button,
// "show" lists what the screen shows; "#" starts a comment. A status line follows each command.
Play.Start(args.Length > 0 ? args[0] : "MainMenu", args.Length > 1 ? int.Parse(args[1]) : null);
Console.WriteLine(Play.Status());
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "show")
    {
        Console.WriteLine(Play.Show());
    }
    else if (words[0] == "click" && words.Length > 1)
    {
        Play.Click(words[1]);
    }
    else if (int.TryParse(words[0], out int frames))
    {
        Play.Hold(frames, words.Skip(1).ToArray());
    }
    else
    {
        Console.WriteLine("unknown command: " + line);
        continue;
    }
    Console.WriteLine(Play.Status());
}
