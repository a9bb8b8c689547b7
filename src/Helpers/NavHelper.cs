/*
 * Pushes a page modally over the app's current main page, whatever that page is.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ElveLor.MobileSetup.Helpers
{
    public static class NavHelper
    {
        public static Task PushModalAsync(Page page)
        {
            return Application.Current.MainPage.Navigation.PushModalAsync(page);
        }
    }
}
