using Cashier.Common.Enums;

namespace Cashier.Common.Print
{
    /// <summary>
    /// Template value
    /// </summary>
    public class VariableValueTemplate
    {
        /// <summary>
        /// key name
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// data type
        /// </summary>
        public DataType DataType { get; set; }

        /// <summary>
        /// value
        /// </summary>
        public object Value { get; set; }
    }
}
