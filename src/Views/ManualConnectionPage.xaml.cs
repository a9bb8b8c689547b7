/*
 * Turns a typed network name, a picked security type and a password into a connect request URL,
 * with the escaped name as as0, the numeric security code as at0 and the escaped password as ap0.
 * The view-model constructor fills the picker from a code-to-label table, and the connect button
 * sends the built URL through the view model's connection and shows the returned string.
 */
using System;
using System.Collections.Generic;
using ElveLor.MobileSetup.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElveLor.MobileSetup.Views
{
    public partial class ManualConnectionPage : ContentPage
    {
        private ConnectionDetailViewModel viewModel;
        /// <summary>
        /// Maps each numeric security code sent as at0 to its picker label; when connecting, the
        /// selected label is looked up to recover its code.
        /// </summary>
        private Dictionary<int, string> EncryptionTypes;

        public ManualConnectionPage()
        {
            InitializeComponent();
        }
        public ManualConnectionPage(ConnectionDetailViewModel viewModel) {
            InitializeComponent();

            BindingContext = this.viewModel = viewModel;
            EncryptionTypes = new Dictionary<int, String>();
            PrepareSecurityPicker();
        }

        public void ManualConnect() {
            if(txtNetworkName.Text != string.Empty && txtNetworkName.Text != null) {
                string network_query = "as0=" + Uri.EscapeDataString(txtNetworkName.Text);

                // Index 0 is "None", so an open network sends only as0, with no at0 or ap0.
                if(pckrSecurity.SelectedIndex != 0 /* Security type was None, i.e. 0 = open network */ ) {
                    foreach(KeyValuePair<int, string> item in EncryptionTypes) {
                        if(pckrSecurity.SelectedItem.ToString() == item.Value) {
                            // For example, choosing "WPA AES" appends at0=2097156, since (1 << 21)
                            // + 4 = 2097152 + 4.
                            network_query += "&at0=" + item.Key.ToString();
                            if(item.Key == 0) {
                                break;
                            } else {
                                // A null password is sent as an empty ap0 value.
                                network_query += "&ap0=" + Uri.EscapeDataString(txtPassword.Text ?? string.Empty);
                                break;
                            }
                        }
                    }
                }

                string full_url = "http://192.168.0.1/connect?" + network_query;
                lblResult.Text = viewModel.Connection.RequestToConnect(full_url);
            } else {
                lblResult.Text = "Please enter a Network Name";
            }
        }

        private void ConnectButton_Clicked(object sender, EventArgs e) {
            ManualConnect();
        }

        private void PrepareSecurityPicker() {
            EncryptionTypes.Add(0, "None");
            EncryptionTypes.Add(1, "WEP");
            EncryptionTypes.Add((1 << 15) + 1, "WEP Shared");
            EncryptionTypes.Add((1 << 21) + 2, "WPA TKIP");
            EncryptionTypes.Add((1 << 21) + 4, "WPA AES");
            EncryptionTypes.Add((1 << 22) + 2, "WPA2 TKIP");
            EncryptionTypes.Add((1 << 22) + 4, "WPA2 AES");
            EncryptionTypes.Add((1 << 22) + 6, "Mixed");

            foreach(string item in EncryptionTypes.Values) {
                pckrSecurity.Items.Add(item);
            }

            // Starts on "None", so the network counts as open until another type is picked.
            pckrSecurity.SelectedIndex = 0;
        }
    }
}
