/*
 * A Xamarin.Forms page that sends WPS connection requests through the view model's Connection and
 * shows the returned text in a result label. One button sends the base request, and the other
 * appends the typed pin.
 */
using System;
using ElveLor.MobileSetup.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElveLor.MobileSetup.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WPSConnectionPage : ContentPage
	{
		ConnectionDetailViewModel viewModel;

		public WPSConnectionPage()
		{
		    InitializeComponent();
		}
		public WPSConnectionPage(ConnectionDetailViewModel viewModel)
		{
		    InitializeComponent();

		    // The connect methods dereference viewModel, so they need the page built through this
		    // constructor.
		    BindingContext = this.viewModel = viewModel;
		}
		public void WPSPinConnect()
		{
			string apiUrl = "http://192.168.0.1/connect?/wps_go?";

			lblResult.Text = viewModel.Connection.RequestToConnect(apiUrl);
		}
		public void WPSConnect()
		{
			// An empty or null pin shows a prompt and sends nothing.
			if (txtPin.Text != string.Empty && txtPin.Text != null)
			{
				// The pin is appended unchanged, so "1234" ends the request as "pin=1234".
				string pin = "pin="+txtPin.Text;

				string url = "http://192.168.0.1/connect?/wps_go?"+pin;

				lblResult.Text = viewModel.Connection.RequestToConnect(url);
			}
			else { lblResult.Text = "Please enter a pin"; }
		}
		private void ConnectButton_Clicked(object sender, EventArgs e)
		{
			WPSPinConnect();
		}
		private void PasswordConnectButton_Clicked(object sender, EventArgs e)
		{
			WPSConnect();
		}
	}
}
