using Cashier.Common.Util;
using System.IO;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Image addresses that carry a local path (an installation folder) are read from that path, not downloaded.</summary>
    public class MediaCacheTests
    {
        [Fact]
        public void AnEncodedLocalPathIsReadDecoded()
        {
            Assert.Equal(Path.GetFullPath("C:/Program Files/Cashier/ad.png"), MediaCache.GetCacheOrRemote("http://127.0.0.1/C:/Program%20Files/Cashier/ad.png"));
        }
    }
}
