/*
 * Carries a title, placeholder text, a list of ComboxItemModel options and a Reason string.
 */
using System.Collections.Generic;

namespace Product.Model.Stock
{
    public class TypeSelectedPara
    {
        public string Title { get; set; }

        public List<ComboxItemModel> Items { get; set; }

        public string Reason { get; set; }

        public string Placeholder { get; set; }
    }
}
