/*
 * A setup page whose two event handlers move forward or back by replacing the app's main page, so
 * no navigation history is kept.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElveLor.MobileSetup.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EvolveStepOnePage : ContentPage
	{
		public EvolveStepOnePage()
		{
			// Loads the controls declared in XAML before they are used.
			InitializeComponent();
		}

        async public void NavigateToStepTwo(object sender, EventArgs e)
        {
            Application.Current.MainPage = new EvolveStepTwoPage();
        }

        async public void GoBack(object sender, EventArgs e)
        {
            Application.Current.MainPage = new HomePage();
        }
	}

}
