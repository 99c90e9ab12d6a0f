/*
 * Pairs a group number with a group name in a read-only value that is set once through the
 * constructor.
 */
namespace Printer.HardwareDevice.Model
{
    internal struct NamedGroup
    {
        public readonly string GroupName;
        public readonly int GroupNumber;

        public NamedGroup(int GroupNumber, string GroupName)
        {
            this.GroupNumber = GroupNumber;
            this.GroupName = GroupName;
        }
    }
}
