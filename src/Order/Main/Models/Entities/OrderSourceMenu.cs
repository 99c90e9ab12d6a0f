/*
 * Pairs a display Name with an OrderSourceType value; holds no logic.
 */
using Order.Main.Enums;

namespace Order.Main.Models.Entities
{
    public class OrderSourceMenu
    {
        public string Name { get; set; }

        public OrderSourceType OrderSource { get; set; }
    }
}
