/*
 * Drives the app through the text screen from the home page to the network list, then through four
 * routes from there. The routes are manual entry, WPS, pull to refresh, and connecting to a
 * secured network. PhoneSession finds each control by the text the screen shows for it. The
 * valve's request log shows what each step sent.
 */
using System.IO;
using System.Linq;
using ElveLor.MobileSetup.Views;
using Xunit;

namespace ElveLor.MobileSetup.Tests
{
    public class NetworkPagesTests
    {
        [Fact]
        public void ManualEntryOpensAPageThatSendsTheNameAndSecurityCode()
        {
            using var s = new PhoneSession();
            s.WalkToNetworkList();

            s.Tap("Add network manually");
            Assert.IsType<ManualConnectionPage>(s.Top);
            s.Tap("Connect");
            // An empty name leaves the page showing this prompt.
            Assert.Contains("Please enter a Network Name", s.Screen.Render());

            s.Do("type", "(Network Name)", "Barn Wi-Fi");
            s.Do("type", "(Password)", "hay");
            // Picker index 6 is what yields at0=4194308 in the request below.
            s.Do("pick", "picker", "6");
            s.Tap("Connect");

            // The space in the name is sent escaped as %20, and the reply the valve echoes is then
            // shown on the page.
            Assert.Equal("GET /connect?as0=Barn%20Wi-Fi&at0=4194308&ap0=hay", s.Valve.Requests.Last());
            Assert.Contains("as0=Barn%20Wi-Fi&at0=4194308&ap0=hay", s.Screen.Render());
        }

        [Fact]
        public void WpsEntryOpensAPageWhoseTwoButtonsSendTheirRequests()
        {
            using var s = new PhoneSession();
            s.WalkToNetworkList();

            s.Tap("Add Via WPS");
            Assert.IsType<WPSConnectionPage>(s.Top);
            // Two Connect buttons sit around a pin entry that has no placeholder; only their
            // numbers tell the buttons apart, so raw commands follow.
            Assert.Equal("[1] button Connect\n[2] entry (): \n[3] button Connect\n",
                string.Concat(s.Screen.Render().Split('\n').Where(line => line.StartsWith("[")).Select(line => line + "\n")));

            // The second Connect with an empty pin shows a prompt and sends nothing.
            s.Screen.Execute("tap 3");
            Assert.Contains("Please enter a pin", s.Screen.Render());
            s.Screen.Execute("tap 1");
            s.Screen.Execute("type 2 12345670");
            s.Screen.Execute("tap 3");

            // Skip(2) passes over the two scan requests of the text firmware; each WPS path
            // travels inside the connect query.
            Assert.Equal(new[] { "GET /connect?/wps_go?", "GET /connect?/wps_go?pin=12345670" }, s.Valve.Requests.Skip(2));
        }

        [Fact]
        public void PullToRefreshShowsTheValvesNewList()
        {
            using var s = new PhoneSession();
            s.WalkToNetworkList();
            // The valve rereads the file at each scan, so this one-record list serves the next
            // refresh.
            File.WriteAllText(s.Valve.NetworkListFile, "Networks\n7\n4261726E\n0\nNONE\n-60\n3\naa:bb:cc:00:00:07\n0\n");

            s.Do("refresh", "list");

            var screen = s.Screen.Render();
            // The open network shows without "locked", and the special entries still follow the
            // new list.
            Assert.Contains("Barn  Good Signal\n", screen);
            Assert.DoesNotContain("HomeNet", screen);
            Assert.Contains("Add Via WPS", screen);
        }

        [Fact]
        public void AnEmptyPasswordForASecuredNetworkStaysOnItsPage()
        {
            using var s = new PhoneSession(".json", ValveStart.JsonNetworks);
            s.WalkToNetworkList();
            // Office has auth 3, so it counts as secured and needs a password.
            s.Tap("Office");

            s.Tap("CONNECT");

            Assert.IsType<ConnectionDetailPage>(s.Top);
            Assert.Contains("Please enter a password", s.Screen.Render());
            // The empty password sent nothing beyond the scan.
            Assert.Equal(new[] { "GET /rpc/wifi.scan" }, s.Valve.Requests);

            s.Do("type", "(Password)", "secret");
            s.Tap("CONNECT");
            // With a password typed, the app moves on to step five.
            Assert.IsType<StepFivePage>(s.Top);
        }
    }
}
