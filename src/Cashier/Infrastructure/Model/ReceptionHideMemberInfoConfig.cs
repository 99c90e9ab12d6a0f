/*
 * Four flags that all default to true, so a fresh instance starts with every flag set.
 */
namespace Cashier.Infrastructure.Model
{
    public class ReceptionHideMemberInfoConfig
    {
        public bool memberNo { get; set; }=true;

        public bool memberPhone { get; set; }=true;

        public bool memberName { get; set; }=true;

        public bool isEnable { get; set; }=true;
    }
}
