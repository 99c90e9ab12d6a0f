/*
 * Holds a shift handover summary for PrintShift: header strings, decimal amounts, double
 * quantities and lists of string tuples for the tabular sections. Every list is null until
 * assigned.
 */
using System.Collections.Generic;

namespace Printer.Core.Models
{
    public class PrintShiftModel
    {
        public string StoreName { get; set; }
        public string UserName { get; set; }
        public string TerminalNo { get; set; }
        public string Position { get; set; }
        public string UserId { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string PosNo { get; set; }
        public string FirstOrderTime { get; set; }
        public string LastOrderTime { get; set; }
        public string ShiftTime { get; set; }
        public string ShiftRemak {  get; set; }

        public decimal BackAmount { get; set; }

        /// <summary>
        /// Defaults to -1 rather than 0, unlike the other amounts, so an unassigned value can be
        /// told apart from a real zero.
        /// </summary>
        public decimal ActualAmount { get; set; } = -1;
        public decimal DiscProdAmt { get; set; }
        public decimal DiscOrderAmt { get; set; }
        public decimal DiscPayAmt { get; set; }
        public decimal DiscTotalAmt { get; set; }

        public string CheckAmountTitle { get; set; }

        public double Quantity { get; set; }
        public double BackQuantity { get; set; }
        public double TotalQuantity { get; set; }
        public string ShiftDate { get; set; }

        /// <summary>
        /// Rows are unnamed string tuples, so the meaning of Item1 to Item3 rests on the order the
        /// filling and printing code agree on.
        /// </summary>
        public List<System.Tuple<string, string, string>> PayWays { get; set; }

        public List<System.Tuple<string, string, string>> RechageList { get; set; }

        /// <summary>
        /// Only this list has two columns per row.
        /// </summary>
        public List<System.Tuple<string, string>> CashList { get; set; }

        public List<System.Tuple<string, string, string>> ProductList { get; set; }

        public List<System.Tuple<string, string, string>> CategoryList { get; set; }

        public List<System.Tuple<string, string, string>> ShiftCategoryProductList { get; set; }
    }
}
