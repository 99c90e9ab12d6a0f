/*
 * One price-history row as plain data; ChangeDifference is stored as given and is not computed
 * from BeforeChange and AfterChange here.
 */
namespace Product.Detail.Model
{
    public class PriceHisData
    {
        public string? PriceChangeType { get; set; }
        public decimal AfterChange { get; set; }
        public decimal BeforeChange { get; set; }
        public decimal ChangeDifference { get; set; }
        public string? ChangeReason { get; set; }
        public string? Operator { get; set; }
        public string? OperatorTime { get; set; }
    }
}
