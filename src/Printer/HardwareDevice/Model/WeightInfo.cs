/*
 * WeightData holds one scale reading: its status, weight and tare. PropertySortAttribute tags a
 * member with a fixed sort position, which is read back through SortPosition.
 */
using Newtonsoft.Json;
using HardwareDevice.Enums;

namespace Printer.HardwareDevice.Model
{
    public class WeightData
    {
        public WeightStatusNew Status { set; get; }
        public decimal Weight { set; get; }
        public decimal Tare { set; get; }
    }

    public class PropertySortAttribute : System.Attribute
    {
        private readonly int mSort;
        public PropertySortAttribute(int sort)
        {
            mSort = sort;
        }
        public int SortPosition
        {
            get { return mSort; }
        }
    }
}
