/*
 * Pairs a display Name with a DateType value; holds no logic.
 */
using Cashier.Common.Enums;

namespace Order.Main.Models.Entities
{
    public class DateMenu
    {
        public string Name { get; set; }

        public DateType DateType { get; set; }
    }
}
