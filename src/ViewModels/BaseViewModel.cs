/*
 * Base class for the view models shown here. Title and IsBusy raise change notifications through
 * SetProperty, and DataStore fetches the registered item store from DependencyService again on
 * every read.
 */
using Xamarin.Forms;

using ElveLor.MobileSetup.Helpers;
using ElveLor.MobileSetup.Models;
using ElveLor.MobileSetup.Services;
using System.Net.Http;
using Newtonsoft.Json;
using ElveLor.MobileSetup.Views;

namespace ElveLor.MobileSetup.ViewModels
{
    public class BaseViewModel : ObservableObject
    {
        public IDataStore<Item> DataStore => DependencyService.Get<IDataStore<Item>>();

        bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        string title = string.Empty;
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }
    }
}
