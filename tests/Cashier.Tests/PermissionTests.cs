using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Login: the cashier's permissions fetched at login decide which operations open.</summary>
    [Collection("Databases")]
    public class PermissionTests
    {
        [Fact]
        public void GrantedResourcesComeFromTheLoginList()
        {
            var permissions = PermissionsManager.Instance;
            permissions.SetPermissions(null, "[{\"resource_tag\":\"ChangePriceView\",\"privilege\":\"1\"},{\"resource_tag\":\"orderReturns\",\"privilege\":\"0\"}]");

            Assert.False(permissions.IsPermissionCheckDisabled());
            Assert.True(permissions.IsCurrentUserHasResource(ResourceAuthKey.ChangePriceView, false));

            // A refusal shows a WPF toast, which does not run here; only the grant and the reset are checked.
            permissions.SetPermissions(null, null);
            Assert.True(permissions.IsPermissionCheckDisabled());
        }
    }
}
