/*
 * Wraps one Item for a detail page, uses the item's Text as the title, and has a Quantity that
 * starts at 1 and notifies on change.
 */
using ElveLor.MobileSetup.Models;

namespace ElveLor.MobileSetup.ViewModels
{
    public class ItemDetailViewModel : BaseViewModel
    {
        public Item Item { get; set; }
        int quantity = 1;
        public ItemDetailViewModel(Item item = null)
        {
            Title = item?.Text;
            Item = item;
        }

        public int Quantity
        {
            get { return quantity; }
            set { SetProperty(ref quantity, value); }
        }
    }
}
