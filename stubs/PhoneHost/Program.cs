// Stand-in for the phone: starts the stand-in valve with the given network list file, sends
// the app's HTTP requests to it, plays the platform for Xamarin.Forms and runs the real App on
// a text screen.
using System;
using System.Net;
using System.Net.Http;
using ElveLor.MobileSetup;
using PhoneHost;
using StandInValve;

if (args.Length != 1)
{
    Console.Error.WriteLine("Usage: dotnet run --project stubs/PhoneHost -- <network list file (.txt or .json)>");
    return 2;
}

using var valve = new Valve(args[0]);
HttpClient.DefaultProxy = new WebProxy(valve.Address);
using var phone = new Phone(valve, Console.Out);
var screen = new Screen(new App());
Console.WriteLine("Commands: tap N, type N TEXT, pick N I, refresh N, back, quit");
while (!phone.Closed)
{
    Console.Write(screen.Render() + "> ");
    var command = Console.ReadLine();
    if (command == null || command.Trim() == "quit")
        break;
    try
    {
        screen.Execute(command);
    }
    catch (Exception e)
    {
        Console.WriteLine("[phone] " + e.Message);
    }
}
return 0;
