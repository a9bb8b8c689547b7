/*
 * Second setup screen: its handlers move forward to the connections page, back to a step-one page,
 * or open the device's Wi-Fi settings through a platform service. Navigation replaces
 * Application.Current.MainPage instead of pushing, so no back stack is kept.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ElveLor.MobileSetup.Helpers;

namespace ElveLor.MobileSetup.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EvolveStepTwoPage : ContentPage
    {
        public EvolveStepTwoPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes a connections page flagged with IsEvolve the app's root page; a TimeoutException
        /// prompts the user to connect to the valve via Wi-Fi Settings first.
        /// </summary>
        public async void NavigateToStepThree(object sender, EventArgs e)
        {
            try
            {
                ConnectionsPage connPage = new ConnectionsPage();
                connPage.IsEvolve = true;
                if (connPage.IsComplete)
                {
                    Application.Current.MainPage = connPage;
                }
                Application.Current.MainPage = connPage;
            }
            catch (TimeoutException)
            {
                await DisplayAlert("Alert", "Prior to hitting next, you must first connect to your valve by clicking WIFI Settings", "OK");
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alert", ex.Message, "OK");
            }
        }
        
        public async void GoBack(object sender, EventArgs e)
        {
            // The app-wide App.IsEvolve flag, not this page's type, picks which step-one page to
            // return to.
            if (App.IsEvolve)
            {
                EvolveStepOnePage stepOne = new EvolveStepOnePage();
                Application.Current.MainPage = stepOne;
            }
            else
            {
                WaterCareStepOnePage stepOne = new WaterCareStepOnePage();
                Application.Current.MainPage = stepOne;
            }
        }
        
        public void GoToWiFiSettingsPage(object sender, EventArgs e)
        {
            // DependencyService resolves the platform-specific implementation that opens system
            // Wi-Fi settings.
            var goToWifiSettings = DependencyService.Get<IWifiSettingsPage>();
            goToWifiSettings.GetWifiSettingsPage();
        }
    }
}
