using System;
using Xamarin.Forms;
using System.Net.Http;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ElveLor.MobileSetup.ViewModels;
using ElveLor.MobileSetup.Models;

namespace ElveLor.MobileSetup.Views
{
    public partial class ConnectionDetailPage : ContentPage
    {
        /// <summary>
        /// Set only by the second constructor, so the handlers rely on that constructor having been
        /// used.
        /// </summary>
        private ConnectionDetailViewModel viewModel;

        public ConnectionDetailPage()
        {
            InitializeComponent();
        }

        public ConnectionDetailPage(ConnectionDetailViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = this.viewModel = viewModel;
            // Connections parsed from JSON keep the password box visible and are judged by Auth
            // instead of Sec.
            if (!viewModel.Connection.ConnectionsWasParsedFromJson)
            {
                CheckIfConnectionIsSecure();
            }
        }

        void ConnectAndNavigateToStepFive(object sender, EventArgs e)
        {
            // Clearing first stops a leftover "Please enter a password" from an earlier tap
            // blocking navigation now.
            lblResult.Text = String.Empty;
            PrepareRegularConnection();
            // Nothing was sent when a secure network's password is empty: stay on its message.
            if (lblResult.Text != "Please enter a password")
            {
                NavigateToStepFive();
            }
        }

        public async void GoBack(object sender, EventArgs e)
        {
            ConnectionsPage connectionsPage = new ConnectionsPage();
            // Replacing MainPage rather than pushing leaves no back stack to return through.
            App.Current.MainPage = connectionsPage;
        }

        public void PrepareRegularConnection()
        {
            if (!viewModel.Connection.ConnectionsWasParsedFromJson)
            {
                // Values are URL-encoded, so a name like "My Net" is sent as "My+Net".
                string sendData = "as0=" + WebUtility.UrlEncode(viewModel.Connection.ConnectionName) + "&at0=" + WebUtility.UrlEncode(viewModel.Connection.SecVal);
                // Only Sec 1 demands a password; any other value sends an empty ap0.
                if (viewModel.Connection.Sec == 1)
                {
                    // Warning if blank and WiFi is secure
                    if (txtPassWord.Text != String.Empty && txtPassWord.Text != null)
                    {
                        // Append password apOpt
                        sendData = sendData + "&ap0=" + WebUtility.UrlEncode(txtPassWord.Text);

                        //BuildUrl
                        var url = "http://192.168.0.1/connect?" + sendData;
                        lblResult.Text = viewModel.Connection.RequestToConnect(url);
                        return;
                    }
                    else
                    {
                        lblResult.Text = "Please enter a password";
                        return;
                    }
                } else {
                // Append a blank password
                    sendData = sendData + "&ap0=";

                    //BuildUrl
                    var url = "http://192.168.0.1/connect?" + sendData;
                    lblResult.Text = viewModel.Connection.RequestToConnect(url);
                    return;
                }
            }
            else 
            {
                //WARNING IF BLANK, unless the network is open (Auth 0)
                if (viewModel.Connection.Auth == 0 || txtPassWord.Text != String.Empty && txtPassWord.Text != null)
                {
                    // Sub routine to build config for json
                    ConfigurationSettingsSetDataContract config = new ConfigurationSettingsSetDataContract();
                    // Reached when Auth is 0 or the password is non-empty, since && binds tighter
                    // than ||.
                    config.config = new ConfigDataContract();

                    config.config.wifi = new WifiDataContract();

                    config.config.wifi.ap = new WifiAPDetailsDataContract();
                    // With the access point off and station mode on, the device joins the chosen
                    // network instead of hosting its own.
                    config.config.wifi.ap.enable = false;

                    config.config.wifi.sta = new WifiSTADetailsDataContract();
                    config.config.wifi.sta.enable = true;
                    config.config.wifi.sta.ssid = viewModel.Connection.SSID;
                    // A null password becomes "" so the JSON carries an empty string.
                    config.config.wifi.sta.pass = txtPassWord.Text ?? String.Empty;

                    var json = JsonConvert.SerializeObject(config);

                    HttpClient client = new HttpClient();
                    var uri = "http://192.168.0.1/rpc/Config.Set";
                    Task<HttpResponseMessage> response = client.PostAsync(new Uri(uri), new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
                    // Blocking here keeps Config.Save from being sent before Config.Set finishes.
                    // The response is not inspected, so lblResult stays empty and navigation
                    // follows.
                    response.Wait();

                    var saveconfigobj = new ConfigurationSettingsSaveDataContract();
                    // Asks the device to restart after saving.
                    saveconfigobj.reboot = true;
                    var saveJson = JsonConvert.SerializeObject(saveconfigobj);

                    var saveuri = "http://192.168.0.1/rpc/Config.Save";
                    response = client.PostAsync(new Uri(saveuri), new StringContent(saveJson, System.Text.Encoding.UTF8, "application/json"));
                    response.Wait();
                    return;
                }
                else
                {
                    // ConnectAndNavigateToStepFive matches this exact text to stay on the page.
                    lblResult.Text = "Please enter a password";
                    return;
                }
            }
        }

        public void CheckIfConnectionIsSecure()
        {
            // Sec 0 is the case with no password, so the box is hidden.
            if (viewModel.Connection.Sec == 0)
            {
                txtPassWord.IsVisible = false;
            }
        }

        void NavigateToStepFive()
        {
            StepFivePage stepFivePage = new StepFivePage();
            // The next step replaces the whole main page as well.
            App.Current.MainPage = stepFivePage;
        }
    }
}
