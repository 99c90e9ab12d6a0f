/*
 * An empty helper type with only a parameterless constructor.
 */
using NLog;
using Newtonsoft.Json.Linq;
using System.Drawing.Imaging;
using System.Net.Http.Headers;
namespace Cashier.Service.AIR
{
    public class YuTooAiHelper
    {
        public YuTooAiHelper() { }
    }
}
