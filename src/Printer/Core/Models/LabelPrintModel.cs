/*
 * Holds one product's label data, with the print count kept as text for editing. Setting
 * PrintCountString fires a static callback shared by all instances, and PrintCount parses that
 * text on each read.
 */
using System;

namespace Printer.Core.Models
{
    public class LabelPrintModel
    {
        /// <summary>
        /// Static, so one handler serves every instance; it is called after any label's count text
        /// changes, without saying which label, and assigning it replaces the handler for all
        /// labels.
        /// </summary>
        public static System.Action printCountChangedAction;
        public string name { get; set; }
        /// <summary>
        /// Starts as "1", so a new label prints once until edited.
        /// </summary>
        private string _printCountString = "1";

        public int PrintCount
        {
            get
            {
                return GetInt();
            }
        }

        /// <summary>
        /// Text that does not parse as an int, such as "", "abc" or null, yields 1; "0" or "-3"
        /// parse and come back unchanged.
        /// </summary>
        private int GetInt()
        {
            int i;

            if (int.TryParse(PrintCountString, out i))
            {
                return i;
            }
            return 1;
        }

        public string PrintCountString
        {
            get
            {
                return _printCountString;
            }
            set
            {
                // The value is stored before the callback runs, so a handler that reads PrintCount
                // sees the new count; the callback fires even when the text is unchanged.
                _printCountString = value;
                printCountChangedAction?.Invoke();
            }
        }
        public decimal Price { get; set; }
        public decimal? VipPrice { get; set; }
        public decimal SpecialPrice { get; set; }
        public string SpecialTime { get; set; }
        public string LaunchDate { get; set; }
        public string Spec { get; set; }
        public string Unit { get; set; }
        public string Place { get; set; }
        public string PBarCode { get; set; }
        public string ScaleBarCode { get; set; }
        public string LifeDate { get; set; }
        public string ProduceDate { get; set; }
        public long SpecId { get; set; }
        public string WeightText { get; set; }
        public decimal Amount { get; set; }
        public string PackageDate { get; set; }
        public string CategoryPath { get; set; }
        public long CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int weightWay { get; set; }
        public string BrandName { get; set; }
        public string SupplierCode { get; set; }
        public string SupplierName { get; set; }
        public string OwnCoding { get; set; }
        public decimal PurchaseSpec { get; set; }
        public string RequesterName { get; set; }
        public decimal RequestQuantity { get; set; }
        public decimal PickingQuantity { get; set; }
        public decimal Quantity { get; set; }      

    }
}
