using System;
using System.Net.Http;

namespace ElveLor.MobileSetup.Models
{
    /// <summary>
    /// A network that the valve sees, or a special entry ("Manual", "WPS"). The JSON firmware's
    /// wifi.scan entries fill SSID, BSSID, Auth, Channel and RSSI by name.
    /// </summary>
    public class Connection
    {
        public int ID { get; set; }
        public string SSID { get; set; }
        public string ConnectionName { get; set; }
        public string BSSID { get; set; }
        public int Channel { get; set; }
        public int RSSI { get; set; }
        public int Auth { get; set; }
        public int Sec { get; set; }
        public string SecVal { get; set; }
        public string SecName { get; set; }
        public int Remembered { get; set; }
        public bool Found { get; set; }
        public int NewLoc { get; set; }
        public string SignalStrength { get; set; }
        public string SignalStrengthImageSource { get; set; }
        public string IsSecureImageSource { get; set; }
        public string ConnectionType { get; set; }
        public bool ConnectionsWasParsedFromJson { get; set; }

        /// <summary>
        /// Sends a connect request to the valve and returns its reply, or a failure message.
        /// </summary>
        public string RequestToConnect(string url)
        {
            var httpClient = new HttpClient();
            httpClient.Timeout = TimeSpan.FromSeconds(2);

            try
            {
                var response = httpClient.GetAsync(url);
                response.Wait();

                if (response.Result.IsSuccessStatusCode)
                {
                    var stringResponse = response.Result.Content.ReadAsStringAsync();
                    stringResponse.Wait();
                    return stringResponse.Result;
                }
                return "Failed to connect: " + response.Result.StatusCode;
            }
            catch (AggregateException)
            {
                return "Failed to connect to device.";
            }
        }
    }
}
