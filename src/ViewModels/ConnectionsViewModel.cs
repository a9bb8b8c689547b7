/*
 * Loads the list of Wi-Fi networks a device has scanned and prepares it for display. The
 * constructor and the pull-to-refresh command both call LoadConnections. That method fetches a raw
 * scan over HTTP, parses it either as JSON or as a text format with eight lines per network, sorts
 * it by signal strength and appends two fixed entries for manual and WPS setup. Each parsed
 * network gets its signal text, bar image, lock icon and, for the text format, a name decoded from
 * a hex SSID. All network calls block the calling thread, and failures reach the caller as
 * exceptions.
 */
using System;
using System.Collections.Generic;
using ElveLor.MobileSetup.Helpers;
using ElveLor.MobileSetup.Models;
using ElveLor.MobileSetup.Services;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace ElveLor.MobileSetup.ViewModels
{
    public class ConnectionsViewModel : BaseViewModel
    {
        /// <summary>
        /// Replaced as a whole on each load and raises no change notification itself, so a refresh
        /// must call OnPropertyChanged for it.
        /// </summary>
        public List<Connection> Connections { get; set; }

        /// <summary>
        /// Becomes true after the first successful load and is never set back to false here.
        /// </summary>
        public bool IsComplete { get; set; }

        public Command LoadItemsCommand { get; set; }

        public ConnectionsViewModel()
        {
            Title = "Connections";
            IsComplete = false;
            LoadItemsCommand = new Command(ExecuteLoadItemsCommand);
            // Runs the blocking fetch inside the constructor, so creating this view model waits on
            // HTTP and throws when no networks are found.
            LoadConnections();
        }

        /// <summary>
        /// Pull to refresh: scans again and shows the new list.
        /// </summary>
        void ExecuteLoadItemsCommand()
        {
            IsBusy = true;
            try
            {
                LoadConnections();
                // Needed because Connections is a plain property; without this call the bound list
                // would keep showing the old scan.
                OnPropertyChanged(nameof(Connections));
            }
            finally
            {
                // Clears the busy flag even when LoadConnections throws, and the exception still
                // propagates out of the command.
                IsBusy = false;
            }
        }

        void LoadConnections()
        {
            // Prepare our dictionary of list of API connections urls
            var connectionsRequestUrls = new Dictionary<int, string>();
            // Keys must run 0, 1, 2 and so on without gaps, because FetchConnections reads them by
            // index; key 1 is only requested after key 0 returns a failure status.
            connectionsRequestUrls.Add(0, "http://192.168.0.1/rpc/wifi.scan");
            connectionsRequestUrls.Add(1, "http://192.168.0.1/scan_results.txt");

            var unParsedConnections = FetchConnections(connectionsRequestUrls);
            if (unParsedConnections != "" && unParsedConnections != null)
            {
                Connections = ParseConnections(unParsedConnections);
                // ParseConnections returns an empty list on any parse error, so a malformed scan
                // also ends up here.
                if (!Connections.Any())
                {
                    throw new Exception("No connections found.");
                }
                // Added after ParseConnections has sorted the list, so the manual and WPS entries
                // always appear last.
                Connections.AddRange(CreateSpecialConnections());
                IsComplete = true;
            }
            else
            {
                throw new Exception("There are no connections found.");
            }
        }

        public string FetchConnections(Dictionary<int, string> connectionsRequestUrls)
        {
            // Fetch our various connections
            var httpClient = new HttpClient();
            httpClient.Timeout = TimeSpan.FromSeconds(2);

            try
            {
                for (int i = 0; i < connectionsRequestUrls.Count; i++)
                {
                    var currentRequestUrl = connectionsRequestUrls[i];

                    // Wait blocks until the request ends, and any failure inside the task surfaces
                    // as an AggregateException.
                    var response = httpClient.GetAsync(currentRequestUrl);
                    response.Wait();

                    if (response.Result.IsSuccessStatusCode)
                    {
                        var stringResponse = response.Result.Content.ReadAsStringAsync();
                        stringResponse.Wait();

                        // The first URL that answers with a success status wins, and the remaining
                        // URLs are not requested.
                        return stringResponse.Result;
                    }
                    else
                    {
                        continue;
                    }
                }

                // Reached only when every URL answered with a non-success status; this exception
                // is not an AggregateException, so the handler below lets it pass.
                throw new Exception("Unable to find WIFI list, please make sure you are connected to a supported valve.");
            }
            catch (AggregateException ag)
            {
                // A request that exceeds the two-second timeout cancels its task, so a
                // TaskCanceledException at the base means the device did not answer. A timeout
                // also ends the loop, so later URLs are not tried; other errors are rethrown
                // unchanged.
                if (ag.GetBaseException() is TaskCanceledException)
                {
                    // unable to connect
                    throw new TimeoutException("Failed to connect to device.", ag);
                }
                throw;
            }
        }

        public List<Connection> ParseConnections(string unParsedConnections)
        {
            var connections = new List<Connection>();
            try
            {
                // Only a leading "[{" selects JSON; any other text is read as the line format.
                if (unParsedConnections.StartsWith("[{")) // it looks like we are getting back json
                {
                    connections = JsonConvert.DeserializeObject<List<Connection>>(unParsedConnections);

                    foreach (var connection in connections)
                    {
                        connection.ConnectionsWasParsedFromJson = true;
                        // JSON SSIDs are used as the name directly, whereas the text format
                        // carries SSIDs as hex.
                        connection.ConnectionName = connection.SSID;
                        connection.IsSecureImageSource = connection.Auth != 0 ? "lock.png" : string.Empty;

                        TranslateSignalStrength(connection);
                        CheckConnectionIfSecure(connection);
                        connection.ConnectionType = "Regular";

                    }
                }
                else
                {
                    // Each network takes eight lines after one skipped leading line: ID, hex SSID,
                    // SecVal, SecName, RSSI, channel, BSSID and Remembered.
                    var WiFiArray = unParsedConnections.Split('\n');

                    // The bound rounds the line count down to a multiple of eight and adds one.
                    // For a leading line plus two records (17 lines) the bound is 17, so i takes
                    // the values 1 and 9.
                    for (var i = 1; i < (WiFiArray.Length / 8 * 8) + 1; i += 8)
                    {
                        var c = new Connection();

                        // Interprate our found connections into our connections object
                        c.ID = Convert.ToInt32(WiFiArray[i]);
                        c.RSSI = Convert.ToInt32(WiFiArray[i + 4]);
                        c.Remembered = Convert.ToInt32(WiFiArray[i + 7]);
                        c.SecVal = WiFiArray[i + 2];
                        c.SecName = WiFiArray[i + 3];
                        c.Found = false;
                        c.NewLoc = 0;
                        c.SSID = WiFiArray[i + 1];
                        // A SecName shorter than three characters makes Substring throw, and the
                        // catch below then discards the whole list.
                        if (c.SecName.Substring(0, 3) == "WPA" || c.SecName.Substring(0, 3) == "WEP")
                            c.Sec = 1;
                        else
                            c.Sec = 0;

                        // Found marks an ID that is already in the list. NewLoc ends as one past
                        // the last earlier entry with a stronger RSSI and an equal or higher
                        // Remembered value, or 0 if there is none.
                        for (var k = 0; k < connections.Count; k++)
                        {
                            if (connections[k].ID == c.ID)
                                c.Found = true;
                            if (connections[k].RSSI > c.RSSI && connections[k].Remembered >= c.Remembered)
                                c.NewLoc = k + 1;
                        }
                        // A repeated ID is not added to the list, but the steps below still run on
                        // that discarded copy.
                        if (!c.Found)
                        {
                            c.BSSID = WiFiArray[i + 6];
                            c.Channel = Convert.ToInt32(WiFiArray[i + 5]);
                            connections.Add(c);
                        }

                        // Update the data with translated data for printing and displaying
                        TranslateSignalStrength(c);
                        CheckConnectionIfSecure(c);
                        // An odd-length or non-hex SSID throws here and empties the result.
                        GetConnectionNamesFromHexedSSID(c);
                        c.ConnectionType = "Regular";
                    }
                }
            }
            catch (Exception)
            {
                // An error anywhere in parsing drops every network parsed so far.
                return new List<Connection>();
            }
            
            // Strongest signal first: an RSSI of -50 sorts ahead of -70.
            return connections.OrderByDescending(o => o.RSSI).ToList();
        }

        public void GetConnectionNamesFromHexedSSID(Connection connection)
        {
            // Iterate over our hexed SSID and convert to ASCII
            var ConnectionNameBuilder = new List<char>();
            // Reads two hex digits per character, so "4142" becomes "AB"; each character code lies
            // between 0 and 255.
            for (int i = 0; i < connection.SSID.Length; i += 2)
            {
                string ch = connection.SSID.Substring(i, 2);
                var integer = int.Parse(ch, NumberStyles.HexNumber);
                char encoded = (char)integer;
                ConnectionNameBuilder.Add(encoded);
            }
            connection.ConnectionName = String.Concat(ConnectionNameBuilder.ToArray());
        }

        public void TranslateSignalStrength(Connection connection)
        {
            // A reading of 0 or more is no real reading and keeps whatever strength text and image
            // it already had.
            if (connection.RSSI < 0)
            {
                // Example: -60 fails the > -55 test but passes > -70, giving "Good Signal" with
                // three bars. A value exactly on a boundary, such as -55, falls into the weaker
                // band.
                if (connection.RSSI > -55)
                {
                    connection.SignalStrength = "Very Good Signal";
                    connection.SignalStrengthImageSource = "fourbars.png";
                }
                else if (connection.RSSI > -70)
                {
                    connection.SignalStrength = "Good Signal";
                    connection.SignalStrengthImageSource = "threebars.png";
                }
                else if (connection.RSSI > -80)
                {
                    connection.SignalStrength = "Poor Signal";
                    connection.SignalStrengthImageSource = "twobars.png";
                }
                else if (connection.RSSI > -87)
                {
                    connection.SignalStrength = "Very Poor Signal";
                    connection.SignalStrengthImageSource = "onebars.png";
                }
                else
                {
                    // Covers -87 and anything weaker.
                    connection.SignalStrength = "No Signal";
                    connection.SignalStrengthImageSource = "zerobars.png";
                }
            }
        }

        public List<Connection> CreateSpecialConnections()
        {
            var connections = new List<Connection>();
            // Neither special entry has an SSID or an RSSI; only ConnectionType tells them apart
            // from scanned networks.
            var manual_add = new Connection();
            manual_add.ConnectionName = "Add network manually";
            manual_add.ConnectionType = "Manual";
            connections.Add(manual_add);

            var wps = new Connection();
            wps.ConnectionName = "Add Via WPS";
            wps.ConnectionType = "WPS";
            wps.SignalStrengthImageSource = "wps_icon.png";
            connections.Add(wps);

            return connections;
        }

        public void CheckConnectionIfSecure(Connection connection)
        {
            // Only ever sets the lock icon and never clears it, so an icon set earlier from Auth
            // in the JSON branch stays.
            if (connection.Sec == 1)
            {
                connection.IsSecureImageSource = "lock.png";
            }
        }
    }
}
