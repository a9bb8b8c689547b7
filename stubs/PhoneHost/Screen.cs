// Stand-in for the phone's screen: prints the page on top as text, numbering what can be used,
// and takes the dealer's taps, typing, picks, pulls to refresh and the back button.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ElveLor.MobileSetup.Models;
using Xamarin.Forms;

namespace PhoneHost
{
    public sealed class Screen
    {
        readonly Application app;
        readonly List<(Element control, object item)> controls = new List<(Element, object)>();

        public Screen(Application app)
        {
            this.app = app;
            // As on the phone, a new main page drops the pages pushed modally.
            app.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    while (app.MainPage.Navigation.ModalStack.Count > 0)
                        app.MainPage.Navigation.PopModalAsync();
            };
        }

        /// <summary>The last page pushed modally, else the main page.</summary>
        public Page Top => app.MainPage.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;

        public string Render()
        {
            controls.Clear();
            var page = Top;
            ((IVisualElementController)page).IsPlatformEnabled = true;
            var text = new StringBuilder($"==== {page.GetType().Name} ====\n");
            Show(page, text);
            return text.ToString();
        }

        void Show(Element element, StringBuilder text)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label:
                    var words = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrEmpty(words))
                        text.AppendLine(words);
                    return;
                case InputView input:
                    Add(text, input, null, $"entry ({input.Placeholder}): {input.Text}");
                    return;
                case Button button:
                    Add(text, button, null, "button " + button.Text);
                    return;
                case Image image when image.GestureRecognizers.Any():
                    Add(text, image, null, "image " + image.Source);
                    return;
                case Picker picker:
                    Add(text, picker, null, $"picker {string.Join(" | ", picker.Items)}: {picker.SelectedItem}");
                    return;
                case ListView list:
                    Add(text, list, null, "list (pull to refresh)");
                    foreach (Connection item in list.ItemsSource ?? new ArrayList())
                        Add(text, list, item, $"  {item.ConnectionName}  {item.SignalStrength}{(string.IsNullOrEmpty(item.IsSecureImageSource) ? "" : "  locked")}");
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Show(child, text);
        }

        void Add(StringBuilder text, Element control, object item, string description)
        {
            controls.Add((control, item));
            text.AppendLine($"[{controls.Count}] {description}");
        }

        /// <summary>
        /// tap N, type N TEXT, pick N I, refresh N, back; N as numbered by the last Render.
        /// </summary>
        public void Execute(string command)
        {
            var words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0 && words[0] == "back")
            {
                // Pops the top modal page directly, where Android's back button first asks that
                // page's OnBackButtonPressed; on the main page it does nothing instead of leaving
                // the app.
                if (Top != app.MainPage)
                    app.MainPage.Navigation.PopModalAsync();
                return;
            }
            if (words.Length < 2 || !int.TryParse(words[1], out var number) || number < 1 || number > controls.Count)
                throw new ArgumentException("Use: tap N, type N TEXT, pick N I, refresh N, back, quit");
            var (control, item) = controls[number - 1];
            switch (words[0], control)
            {
                case ("tap", Button button):
                    ((IButtonController)button).SendClicked();
                    break;
                case ("tap", Image image):
                    foreach (var tap in image.GestureRecognizers.OfType<TapGestureRecognizer>())
                        tap.SendTapped(image);
                    break;
                // Sets SelectedItem only, which raises ItemSelected; a real tap also raises
                // ItemTapped, and tapping the row already selected changes nothing here.
                case ("tap", ListView list) when item != null:
                    list.SelectedItem = item;
                    break;
                case ("type", InputView input):
                    input.Text = words.Length > 2 ? words[2] : string.Empty;
                    break;
                case ("pick", Picker picker) when words.Length > 2:
                    picker.SelectedIndex = int.Parse(words[2]);
                    break;
                case ("refresh", ListView list):
                    ((IListViewController)list).SendRefreshing();
                    break;
                default:
                    throw new ArgumentException($"Can't {words[0]} [{number}].");
            }
        }
    }
}
