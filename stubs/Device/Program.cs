// The launcher that plays the phone: starts the activity marked MainLauncher = true (an optional
// link argument becomes its Intent.Data), then reads typed commands from standard input.
using System;
using PhoneStandIn;

Phone.Start(typeof(BELVOVEX.Droid.MainActivity).Assembly, args.Length > 0 ? args[0] : null);
string line;
while (!Phone.Finished && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    Phone.Command(line);
}
