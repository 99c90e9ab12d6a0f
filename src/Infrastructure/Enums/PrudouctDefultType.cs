/*
 * Codes 0 to 4 are explicit; Normal and WeightCount implicitly become 5 and 6.
 */
namespace Infrastructure.Enums
{
    public enum PrudouctDefultType
    {
        None=0,
        Nomorl=1,
        Weight=2,
        Number=3,
        Combination=4,
        Normal,
        WeightCount
    }
}
