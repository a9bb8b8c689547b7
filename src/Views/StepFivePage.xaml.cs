/*
 * Page whose handlers either replace the app's main page with a new HomePage or close the app
 * through a platform service resolved from DependencyService.
 */
using System;
using ElveLor.MobileSetup.Helpers;
using ElveLor.MobileSetup.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ElveLor.MobileSetup.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StepFivePage : ContentPage
    {
        public StepFivePage()
        {
            InitializeComponent();
        }

        private void ReturnToHomePage(object sender, EventArgs e)
        {
            // Assigning MainPage replaces the whole root page instead of pushing onto the current
            // navigation stack.
            Application.Current.MainPage = new HomePage();
        }
        private void CloseApplication(object sender, EventArgs e)
        {
            DependencyService.Get<ICloseApplication>().CloseApplication();
        }
    }
}
