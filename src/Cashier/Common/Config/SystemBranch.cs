/*
 * Reports the build branch. IsMini always returns true and CurrentSign always returns Mini_Sign,
 * which PosInfo.AppResourceSign passes on.
 */
namespace Cashier.Common.Config
{
    public static class SystemBranch
    {
        public const string Pro_Sign = "Pro";
        public const string Mini_Sign = "Mini";

        public static bool IsMini
        {
            get
            {
                return IsSystemVersion();
            }
        }

        private static bool IsSystemVersion()
        {
            return true;
        }

        public static string CurrentSign
        {
            get
            {
                return Mini_Sign;
            }
        }
    }
}
