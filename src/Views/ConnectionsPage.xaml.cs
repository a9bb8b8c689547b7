/*
 * Shows the connections from a ConnectionsViewModel and opens a modal page for the one the user
 * taps, choosing the page by the connection's ConnectionType string. The back handler replaces the
 * application's root page instead of popping this page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using ElveLor.MobileSetup.Models;
using ElveLor.MobileSetup.Views;
using ElveLor.MobileSetup.ViewModels;

namespace ElveLor.MobileSetup.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConnectionsPage : ContentPage
    {
        ConnectionsViewModel viewModel;
        public bool IsComplete;
        public bool IsEvolve;

        public ConnectionsPage()
        {
            InitializeComponent();
            // The same view model instance backs both the bindings and the field. IsComplete is
            // copied from it only here, so later changes in the view model do not reach it.
            BindingContext = viewModel = new ConnectionsViewModel();
            if (viewModel.IsComplete)
            {
                IsComplete = true;
            }
        }

        protected override void OnAppearing()
        {
            var navigationStack = Navigation.NavigationStack.ToList();
        }

        public async void GoBack(object sender, EventArgs e)
        {
            // Assigning MainPage replaces the whole root, so this page and its stack are dropped.
            Application.Current.MainPage = new EvolveStepTwoPage();
        }

        protected override void OnDisappearing()
        {
            var navigationStack = Navigation.NavigationStack.ToList();
        }

        async void OnConnectionSelected(object sender, SelectedItemChangedEventArgs args)
        {
            try
            {
                var connection = args.SelectedItem as Connection;
                if (connection == null)
                    return;

                // These are exact, case-sensitive string matches. A type matching none of them
                // opens nothing, but the selection is still cleared.
                if (connection.ConnectionType == "Regular")
                {
                    await Navigation.PushModalAsync(new ConnectionDetailPage(new ConnectionDetailViewModel(connection)));
                }

                if (connection.ConnectionType == "Manual")
                {
                    await Navigation.PushModalAsync(new ManualConnectionPage(new ConnectionDetailViewModel(connection)));
                }

                if (connection.ConnectionType == "WPS")
                {
                    await Navigation.PushModalAsync(new WPSConnectionPage(new ConnectionDetailViewModel(connection)));
                }

                // Clearing the selection lets the same row be tapped again. It re-raises this
                // handler with a null item, which the null check above returns from.
                ConnectionsListView.SelectedItem = null;

            }
            catch(Exception)
            {
                throw;
            }
        }
    }
}
