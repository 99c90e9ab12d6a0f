/*
 * Pairs an image URL with its remaining time, both held as strings.
 */
namespace Cashier.Model.ViceScreen
{
    public class ImageItem
    {
        public string Url { get; set; }

        public string RemainTime { get; set; }
    }
}
