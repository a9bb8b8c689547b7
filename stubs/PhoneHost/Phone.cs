// Stand-in for the phone's own services: its Wi-Fi settings screen (where the dealer joins the
// valve's Wi-Fi), its close-app service and its alert dialogs, printed to the text screen.
using System;
using System.IO;
using ElveLor.MobileSetup.Helpers;
using StandInValve;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public sealed class Phone : IWifiSettingsPage, ICloseApplication, IDisposable
    {
        const string AlertSignalName = "Xamarin.SendAlert";
        readonly Valve valve;
        readonly TextWriter output;

        public Phone(Valve valve, TextWriter output)
        {
            this.valve = valve;
            this.output = output;
            var platform = new PlatformServices(output);
            Device.PlatformServices = platform;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(platform);
            DependencyService.RegisterSingleton<IWifiSettingsPage>(this);
            DependencyService.RegisterSingleton<ICloseApplication>(this);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, AlertSignalName, ShowAlert);
        }

        public bool Closed { get; private set; }

        public void GetWifiSettingsPage()
        {
            output.WriteLine("[phone] Wi-Fi settings opened; the phone joined the valve's Wi-Fi.");
            valve.PhoneJoined();
        }

        public void CloseApplication()
        {
            output.WriteLine("[phone] the app closed.");
            Closed = true;
        }

        void ShowAlert(Page page, AlertArguments alert)
        {
            output.WriteLine($"[alert] {alert.Title}: {alert.Message} [{alert.Accept ?? alert.Cancel}]");
            // A real phone shows the dialog and waits for a tap; here the result is set at once,
            // true whenever the alert has an accept button.
            alert.SetResult(alert.Accept != null);
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, AlertSignalName);
        }
    }
}
