/*
 * Two plain data holders: one pairs an id with a single decimal value, the other pairs an id with
 * a weighted value and an assigned value.
 */
namespace Cashier.Infrastructure.Model.Algorithm
{
    public class QuantitiveItem
    {
        /// <summary>
        /// The parameterless constructor leaves Id null and Value zero until they are set.
        /// </summary>
        public QuantitiveItem()
        {
        }

        public QuantitiveItem(string id, decimal value)
        {
            Value = value;
            Id = id;
        }

        public string Id { get; set; }
        public decimal Value { get; set; }
    }

    public class WeightedItem
    {
        public string Id { get; set; }
        public decimal WeightedValue { get; set; }
        public decimal AssignedValue { get; set; }
    }
}
