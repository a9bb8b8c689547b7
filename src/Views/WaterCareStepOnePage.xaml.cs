/*
 * Code-behind for a XAML page whose handlers switch screens by replacing the app's root page,
 * forward to EvolveStepTwoPage or back to a new HomePage.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace ElveLor.MobileSetup.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaterCareStepOnePage : ContentPage
    {
        public WaterCareStepOnePage()
        {
            InitializeComponent();
        }

        public async void NavigateToStepTwo(object sender, EventArgs e)
        {
            EvolveStepTwoPage contentPage = new EvolveStepTwoPage();
            // Replacing MainPage discards this page, and no navigation stack keeps it.
            Application.Current.MainPage = contentPage;
        }

        public async void GoBack(object sender, EventArgs e)
        {
            HomePage contentPage = new HomePage();
            Application.Current.MainPage = contentPage;
        }
    }
}
