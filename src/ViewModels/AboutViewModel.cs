/*
 * Sets the page title to "Settings" and exposes a command that opens a fixed web page in the
 * device's browser.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ElveLor.MobileSetup.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public AboutViewModel()
        {
            Title = "Settings";
            OpenWebCommand = new Command(() => Device.OpenUri(new Uri("https://xamarin.com/platform")));
        }

        public ICommand OpenWebCommand { get; }
    }
}
