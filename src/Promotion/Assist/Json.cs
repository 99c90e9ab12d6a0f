/*
 * Holds the shared JSON serializer that Config sets and CalculateManager reads statically.
 */
using Promotion.Interface;

namespace Promotion.Assist;
public class Json
{
    /// <summary>
    /// Json组件
    /// </summary>
    public static IPromotionJsonConvert JsonConver { get; private set; }


    public static void Config(IPromotionJsonConvert json)
    {
        Json.JsonConver = json;
    }
}
