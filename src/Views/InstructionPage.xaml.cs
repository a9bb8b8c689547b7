using System;
using ElveLor.MobileSetup.Helpers;
using ElveLor.MobileSetup.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElveLor.MobileSetup.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InstructionPage : ContentPage
	{
		public InstructionPage()
		{
			InitializeComponent();
		}

		public void GoToWiFiSettingsPage(object sender, EventArgs e)
		{
			// Opened through the platform implementation registered for IWifiSettingsPage.
			DependencyService.Get<IWifiSettingsPage>().GetWifiSettingsPage();
		}

		public async void NavigateToConnectionsPage(object sender, EventArgs e)
		{
			// Built inside the try so that the scan's TimeoutException becomes an alert; other
			// exceptions leave this handler uncaught.
			try
			{
				var connectionsPage = new ConnectionsPage();
				await NavHelper.PushModalAsync(connectionsPage);
			}
			catch (TimeoutException ex)
			{
				await DisplayAlert("Alert", "A Connection Error Occurred", "OK");
			}
		}
	}
}
