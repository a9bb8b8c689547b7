using System;
using System.IO;
using System.Text.RegularExpressions;
using PhoneHost;
using StandInValve;
using Xamarin.Forms;

namespace ElveLor.MobileSetup.Tests
{
    /// <summary>
    /// The app started on the stand-in phone and valve, used as the text screen is: a control is
    /// found by what the screen shows for it.
    /// </summary>
    sealed class PhoneSession : IDisposable
    {
        public readonly StringWriter Output = new StringWriter();
        public readonly Valve Valve;
        public readonly Phone Phone;
        public readonly App App;
        public readonly Screen Screen;

        public PhoneSession(string extension = ".txt", string networks = ValveStart.TextNetworks)
        {
            Valve = ValveStart.Start(extension, networks, phoneJoined: false);
            Phone = new Phone(Valve, Output);
            App = new App();
            Screen = new Screen(App);
        }

        public Page Top => Screen.Top;

        /// <summary>Runs a command on the control whose line on the screen shows the text.</summary>
        public void Do(string command, string shown, string argument = null)
        {
            var match = Regex.Match(Screen.Render(), @"^\[(\d+)\] .*" + Regex.Escape(shown), RegexOptions.Multiline);
            if (!match.Success)
                throw new InvalidOperationException($"No \"{shown}\" on {Top.GetType().Name}");
            Screen.Execute($"{command} {match.Groups[1].Value} {argument}".TrimEnd());
        }

        public void Tap(string shown) => Do("tap", shown);

        /// <summary>From the start to the network list: a brand, step one, Wi-Fi settings, Next.</summary>
        public void WalkToNetworkList()
        {
            Tap("Evolve.png");
            Tap("NEXT");
            Tap("WiFi Settings");
            Tap("Next");
        }

        public void Dispose()
        {
            Phone.Dispose();
            Valve.Dispose();
        }
    }
}
