using System;
using System.Linq;
using ElveLor.MobileSetup.Models;
using ElveLor.MobileSetup.ViewModels;
using Xunit;

namespace ElveLor.MobileSetup.Tests
{
    public class ConnectionsViewModelTests
    {
        [Fact]
        public void TextFirmwareListFallsBackFromWifiScanAndIsShownStrongestFirstThenTheSpecialEntries()
        {
            // The text list is a Networks header and two eight-line records; with a .txt file the
            // valve answers /scan_results.txt and gives 404 to /rpc/wifi.scan.
            using var valve = ValveStart.Start(".txt", ValveStart.TextNetworks);

            var connections = new ConnectionsViewModel().Connections;

            // The view model asks /rpc/wifi.scan first, and only after the 404 requests
            // /scan_results.txt.
            Assert.Equal(new[] { "GET /rpc/wifi.scan", "GET /scan_results.txt" }, valve.Requests);
            // Strongest first: Cafe-Guest at -48 comes before HomeNet at -75, and the manual and
            // WPS entries follow the scanned networks.
            Assert.Equal(new[] { "Cafe-Guest", "HomeNet", "Add network manually", "Add Via WPS" }, connections.Select(c => c.ConnectionName));
            connections = connections.Take(2).ToList();
            // Worked labels: -48 gives Very Good Signal with four bars, and -75 gives Poor Signal
            // with two.
            Assert.Equal(new[] { "Very Good Signal", "Poor Signal" }, connections.Select(c => c.SignalStrength));
            Assert.Equal(new[] { "fourbars.png", "twobars.png" }, connections.Select(c => c.SignalStrengthImageSource));
            // Only the secured record gets lock.png; the open one keeps null on the text path,
            // while the JSON path below gives an empty string.
            Assert.Equal(new[] { null, "lock.png" }, connections.Select(c => c.IsSecureImageSource));
            // SecVal carries the record's third line unchanged, as text.
            Assert.Equal("4194308", connections[1].SecVal);
        }

        [Fact]
        public void JsonFirmwareListIsShownStrongestFirstThenTheSpecialEntries()
        {
            using var valve = ValveStart.Start(".json", ValveStart.JsonNetworks);

            var connections = new ConnectionsViewModel().Connections;

            // A JSON-firmware valve answers wifi.scan, so no fallback request follows.
            Assert.Equal(new[] { "GET /rpc/wifi.scan" }, valve.Requests);
            // Lobby at -60 comes before Office at -82.
            Assert.Equal(new[] { "Lobby", "Office", "Add network manually", "Add Via WPS" }, connections.Select(c => c.ConnectionName));
            connections = connections.Take(2).ToList();
            // -60 gives Good Signal with three bars, and -82 gives Very Poor Signal with one.
            Assert.Equal(new[] { "Good Signal", "Very Poor Signal" }, connections.Select(c => c.SignalStrength));
            Assert.Equal(new[] { "threebars.png", "onebars.png" }, connections.Select(c => c.SignalStrengthImageSource));
            // Lobby, with auth 0, gets an empty string; Office, with auth 3, gets the lock.
            Assert.Equal(new[] { string.Empty, "lock.png" }, connections.Select(c => c.IsSecureImageSource));
            Assert.All(connections, c => Assert.True(c.ConnectionsWasParsedFromJson));
        }

        [Fact]
        public void ATextRecordRepeatingAnIdIsListedOnce()
        {
            // A third record reuses ID 1 with a weaker -80, yet only two scanned networks remain,
            // so the repeat adds no entry.
            using var valve = ValveStart.Start(".txt", ValveStart.TextNetworks + "1\n486F6D654E6574\n4194308\nWPA2 AES\n-80\n6\naa:bb:cc:00:00:01\n0\n");

            var connections = new ConnectionsViewModel().Connections;

            Assert.Equal(new[] { "Cafe-Guest", "HomeNet", "Add network manually", "Add Via WPS" }, connections.Select(c => c.ConnectionName));
        }

        [Fact]
        public void ScanFailsWhenTheValveDoesNotAnswerOrHasNoUsableList()
        {
            // An unjoined valve holds each request for up to three seconds, past the two-second
            // client timeout, so the constructor throws TimeoutException.
            using (ValveStart.Start(".txt", ValveStart.TextNetworks, phoneJoined: false))
                Assert.Throws<TimeoutException>(() => new ConnectionsViewModel());

            // An empty list file gives this message, which differs from the message for an
            // unreadable list below.
            using (ValveStart.Start(".txt", ""))
                Assert.Equal("There are no connections found.", Assert.Throws<Exception>(() => new ConnectionsViewModel()).Message);

            // A security name shorter than three characters makes the whole list unreadable.
            using (ValveStart.Start(".txt", ValveStart.TextNetworks.Replace("NONE", "NO")))
                Assert.Equal("No connections found.", Assert.Throws<Exception>(() => new ConnectionsViewModel()).Message);
        }

        [Fact]
        public void RequestToConnectReturnsTheValveReplyOrAFailureMessage()
        {
            const string url = "http://192.168.0.1/connect?as0=HomeNet&at0=4194308&ap0=secret";

            using (var valve = ValveStart.Start(".txt", ValveStart.TextNetworks))
            {
                // The valve echoes the query string, so the reply equals the parameters sent.
                Assert.Equal("as0=HomeNet&at0=4194308&ap0=secret", new Connection().RequestToConnect(url));
                Assert.Equal(new[] { "GET /connect?as0=HomeNet&at0=4194308&ap0=secret" }, valve.Requests);
            }

            // The request times out, and the AggregateException from Wait becomes the fixed
            // failure message.
            using (ValveStart.Start(".txt", ValveStart.TextNetworks, phoneJoined: false))
                Assert.Equal("Failed to connect to device.", new Connection().RequestToConnect(url));
        }
    }
}
