/*
 * A plain text-and-description pair with no behavior of its own.
 */
namespace ElveLor.MobileSetup.Models
{
    public class Item
    {
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
