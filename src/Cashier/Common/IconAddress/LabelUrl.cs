/*
 * Maps each label emoji to the pack URI of its 2x icon image inside the Cashier assembly, so a
 * label can be shown as a picture.
 */
using System.Collections.Generic;

namespace Cashier.Common.IconAddress
{
    /// <summary>
    /// Holds only static data, so one map is shared across the process.
    /// </summary>
    public static class LabelUrl
    {
        /// <summary>
        /// Keys match by exact string, so an emoji without its trailing U+FE0F variation selector,
        /// such as a bare heart, misses the entry that has it. The indexer throws
        /// KeyNotFoundException on a missing key, while TryGetValue returns false. The field is
        /// public and writable, so any code can add entries or replace the map.
        /// </summary>
        public static Dictionary< string, string> Picture = new Dictionary< string, string>
        {
            { "🆕","pack://application:,,,/Cashier;component/Images/Setting/Icon/🆕@2x.png"},
            { "💥","pack://application:,,,/Cashier;component/Images/Setting/Icon/💥@2x.png"},
            { "🎉","pack://application:,,,/Cashier;component/Images/Setting/Icon/🎉@2x.png"},
            { "⚡\uFE0F","pack://application:,,,/Cashier;component/Images/Setting/Icon/⚡\uFE0F@2x.png"},
            { "👀","pack://application:,,,/Cashier;component/Images/Setting/Icon/👀@2x.png"},
            { "✨","pack://application:,,,/Cashier;component/Images/Setting/Icon/✨@2x.png"},
            { "👑","pack://application:,,,/Cashier;component/Images/Setting/Icon/👑@2x.png"},
            { "👍","pack://application:,,,/Cashier;component/Images/Setting/Icon/👍@2x.png"},
            { "⭐\uFE0F","pack://application:,,,/Cashier;component/Images/Setting/Icon/⭐\uFE0F@2x.png"},
            { "🏆","pack://application:,,,/Cashier;component/Images/Setting/Icon/🏆@2x.png"},
            { "🔥","pack://application:,,,/Cashier;component/Images/Setting/Icon/🔥@2x.png"},
            { "❤\uFE0F","pack://application:,,,/Cashier;component/Images/Setting/Icon/❤\uFE0F@2x.png"},
            { "💎","pack://application:,,,/Cashier;component/Images/Setting/Icon/💎@2x.png"},
            { "🐟","pack://application:,,,/Cashier;component/Images/Setting/Icon/🐟@2x.png"},
            { "🍞","pack://application:,,,/Cashier;component/Images/Setting/Icon/🍞@2x.png"},
            { "🍎","pack://application:,,,/Cashier;component/Images/Setting/Icon/🍎@2x.png"},
            { "🦐","pack://application:,,,/Cashier;component/Images/Setting/Icon/🦐@2x.png"},
            { "🍫","pack://application:,,,/Cashier;component/Images/Setting/Icon/🍫@2x.png"},
            { "🥬","pack://application:,,,/Cashier;component/Images/Setting/Icon/🥬@2x.png"},
        };
            

    }
}
