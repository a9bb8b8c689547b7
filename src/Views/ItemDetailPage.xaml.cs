/*
 * Shows an item's details by binding the page to a supplied view model; the parameterless
 * constructor leaves the binding context and field unset.
 */
using ElveLor.MobileSetup.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElveLor.MobileSetup.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemDetailPage : ContentPage
    {
        ItemDetailViewModel viewModel;

        public ItemDetailPage()
        {
            InitializeComponent();
        }

        public ItemDetailPage(ItemDetailViewModel viewModel)
        {
            InitializeComponent();

            // The field and the binding context refer to the same view model instance.
            BindingContext = this.viewModel = viewModel;
        }
    }
}
