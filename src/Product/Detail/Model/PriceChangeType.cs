/*
 * Plain price-change option with an id, a display name and a checked flag, raising no change
 * notifications.
 */
namespace Product.Detail.Model
{
    public class PriceChangeType
    {
        public string? Id { get; set; }
        public string? Name { get; set; }

        public bool IsCheck { get; set; }
    }
}
