using Xamarin.Forms;
using ElveLor.MobileSetup.Views;

namespace ElveLor.MobileSetup
{
    public class App : Application
    {
        /// <summary>
        /// The brand chosen on HomePage; step two's BACK returns to that brand's step one.
        /// </summary>
        public static bool IsEvolve { get; set; }

        public App()
        {
            MainPage = new HomePage();
        }
    }
}
