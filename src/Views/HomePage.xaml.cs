/*
 * Wires tap handlers onto three images defined in XAML. On a tap, it swaps the application's root
 * page for the first step of one of two setup wizards and records the choice in the static
 * App.IsEvolve flag.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ElveLor.MobileSetup.Models;
using ElveLor.MobileSetup.Services;
namespace ElveLor.MobileSetup.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the btn fields it attaches recognizers to
            // are created there and are null before it runs.
            GiveImagesClickEvent();
            HideTheTitleBar();
        }
        
        public async void NavigateToEvolveWizard()
        {
            // Replacing MainPage rather than pushing a page leaves no back stack leading to this
            // page.
            Application.Current.MainPage = new EvolveStepOnePage();
            App.IsEvolve = true;
        }

        public async void NavigateToWaterCareWizard()
        {
            Application.Current.MainPage = new WaterCareStepOnePage();
            App.IsEvolve = false;
        }
        /// <summary>
        /// Each image gets its own recognizer, and btnJalroTix opens the same water care wizard as
        /// btnWaterCare.
        /// </summary>
        public void GiveImagesClickEvent() {
            var tapGestureRecognizer = new TapGestureRecognizer();

            tapGestureRecognizer.Tapped += (sender, e) =>
            {
                NavigateToEvolveWizard();
            };
            btnEvolve.GestureRecognizers.Add(tapGestureRecognizer);

            var tapGestureRecognizerWaterCare = new TapGestureRecognizer();

            tapGestureRecognizerWaterCare.Tapped += (sender, e) =>
            {
                NavigateToWaterCareWizard();
            };
            btnWaterCare.GestureRecognizers.Add(tapGestureRecognizerWaterCare);

            var tapGestureRecognizerAOS = new TapGestureRecognizer();

            tapGestureRecognizerAOS.Tapped += (sender, e) =>
            {
                NavigateToWaterCareWizard();
            };
            btnJalroTix.GestureRecognizers.Add(tapGestureRecognizerAOS);
        }

        public void HideTheTitleBar() {
            NavigationPage.SetHasNavigationBar(this, false);
        }

    }
}
