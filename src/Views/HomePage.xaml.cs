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
            GiveImagesClickEvent();
            HideTheTitleBar();
        }
        
        public async void NavigateToEvolveWizard()
        {
            var changePB = new EvolveStepOnePage();
            Application.Current.MainPage = changePB;
            App.IsEvolve = true;
        }

        public async void NavigateToWaterCareWizard()
        {
            var changePB = new WaterCareStepOnePage();
            Application.Current.MainPage = changePB;
            App.IsEvolve = false;
        }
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
