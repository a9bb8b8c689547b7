using System.IO;
using System.Net;
using System.Net.Http;
using StandInValve;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElveLor.MobileSetup.Tests
{
    static class ValveStart
    {
        public const string TextNetworks = "Networks\n"
            + "1\n486F6D654E6574\n4194308\nWPA2 AES\n-75\n6\naa:bb:cc:00:00:01\n0\n"
            + "2\n436166652D4775657374\n0\nNONE\n-48\n11\naa:bb:cc:00:00:02\n0\n";

        public const string JsonNetworks = "[{\"ssid\":\"Office\",\"bssid\":\"aa:bb:cc:00:00:03\",\"auth\":3,\"channel\":1,\"rssi\":-82},"
            + "{\"ssid\":\"Lobby\",\"bssid\":\"aa:bb:cc:00:00:04\",\"auth\":0,\"channel\":6,\"rssi\":-60}]";

        /// <summary>
        /// Starts a valve serving the list from a file of the given extension, and sends the
        /// app's HttpClients to it.
        /// </summary>
        public static Valve Start(string extension, string networks, bool phoneJoined = true)
        {
            // A fresh folder per valve means a test that rewrites its list file touches no other
            // test's file.
            var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "networks" + extension);
            File.WriteAllText(file, networks);
            var valve = new Valve(file);
            HttpClient.DefaultProxy = new WebProxy(valve.Address);
            if (phoneJoined)
                valve.PhoneJoined();
            return valve;
        }
    }
}
