using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ElveLor.MobileSetup.Helpers;

namespace ElveLor.MobileSetup.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaterCareStepTwoPage : ContentPage
    {
        public WaterCareStepTwoPage()
        {
            InitializeComponent();
        }


        //"Next" button click event handler
        public async void NavigateToStepThree(object sender, EventArgs e)
        {
            try
            {
                // Built inside the try so errors thrown while constructing ConnectionsPage reach
                // the alerts below.
                var next = new ConnectionsPage();

                // Replaces the root page rather than pushing it, so there is no back step; if
                // IsComplete is false, the user stays here with no message.
                if (next.IsComplete)
                    Application.Current.MainPage = next;
            }
            catch (TimeoutException exT)
            {
                await DisplayAlert("Alert", "A Connection Error Occurred", @"OK");
            }
            catch (Exception exG)
            {
                await DisplayAlert("Alert", exG.Message, @"OK");
            }
        }


        //WiFi Settings button click event handler
        //Uses a platform-specific dependency service
        //to open the WiFi settings page on a live device
        public void GoToWiFiSettingsPage(object sender, EventArgs e)
        {
            DependencyService.Get<IWifiSettingsPage>().GetWifiSettingsPage();
        }
    }
}
