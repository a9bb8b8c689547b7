using ElveLor.MobileSetup.Models;
using ElveLor.MobileSetup.ViewModels;
using ElveLor.MobileSetup.Views;
using Xamarin.Forms;
using Xunit;

namespace ElveLor.MobileSetup.Tests
{
    // Pages and view models that no page opens, used as a caller would.
    public class OfferedPagesTests
    {
        [Fact]
        public void WaterCareStepTwoAlertsUntilThePhoneJoinedThenShowsTheNetworks()
        {
            using var s = new PhoneSession();
            s.App.MainPage = new WaterCareStepTwoPage();

            s.Tap("Next");
            Assert.IsType<WaterCareStepTwoPage>(s.Top);
            Assert.Contains("A Connection Error Occurred", s.Output.ToString());

            // WiFi Settings reaches Phone.GetWifiSettingsPage, which joins the valve.
            s.Tap("WiFi Settings");
            s.Tap("Next");
            Assert.IsType<ConnectionsPage>(s.Top);
        }

        [Fact]
        public void InstructionPageJoinsTheValveThenPushesTheNetworksModally()
        {
            using var s = new PhoneSession();
            s.App.MainPage = new InstructionPage();

            s.Tap("Continue");
            Assert.IsType<InstructionPage>(s.Top);
            Assert.Contains("A Connection Error Occurred", s.Output.ToString());

            // After Connect To Valve the same Continue succeeds, so that button joins the valve.
            s.Tap("Connect To Valve");
            s.Tap("Continue");
            Assert.IsType<ConnectionsPage>(s.Top);

            // Back lands here because ConnectionsPage was pushed modally over InstructionPage, and
            // Screen's back pops only modal pages.
            s.Screen.Execute("back");
            Assert.IsType<InstructionPage>(s.Top);
        }

        [Fact]
        public void NewItemPageSaveSendsTheItemAndPopsToRoot()
        {
            using var s = new PhoneSession();
            // Saving pops to the root, which needs a NavigationPage; its root HomePage is what the
            // last assert checks.
            var navigation = new NavigationPage(new HomePage());
            s.App.MainPage = navigation;
            var page = new NewItemPage();
            navigation.PushAsync(page);
            Item added = null;
            // Subscribed just before Save and unsubscribed right after, so only this page's
            // message is captured and later tests receive nothing.
            MessagingCenter.Subscribe<NewItemPage, Item>(this, "AddItem", (sender, item) => added = item);

            ((IMenuItemController)page.ToolbarItems[0]).Activate();

            MessagingCenter.Unsubscribe<NewItemPage, Item>(this, "AddItem");
            // The message carries the page's own Item instance.
            Assert.Same(page.Item, added);
            // Nothing was typed, so this is the page's initial text.
            Assert.Equal("Item name", added.Text);
            Assert.IsType<HomePage>(navigation.CurrentPage);
        }

        [Fact]
        public void ItemDetailPageShowsTheItem()
        {
            using var s = new PhoneSession();
            var viewModel = new ItemDetailViewModel(new Item { Text = "Salt", Description = "Refill monthly" });
            s.App.MainPage = new ItemDetailPage(viewModel);

            Assert.Equal("Salt", s.Top.Title);
            // The item's text and description appear as lines in that order.
            Assert.Contains("Salt\nRefill monthly", s.Screen.Render());
            // Quantity starts at one.
            Assert.Equal(1, viewModel.Quantity);
        }

        [Fact]
        public void AboutOpenWebCommandOpensItsPageInTheBrowser()
        {
            using var s = new PhoneSession();

            new AboutViewModel().OpenWebCommand.Execute(null);

            // PlatformServices.OpenUriAction prints the address instead of opening a browser.
            Assert.Contains("the browser opens https://xamarin.com/platform", s.Output.ToString());
        }
    }
}
