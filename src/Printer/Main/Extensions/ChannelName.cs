/*
 * Converts a numeric order-channel code into a fixed display name.
 */
namespace Printer.Main.Extensions;

public static class ChannelName
{
    public static string GetChannelName(int orderChannel, int orderSource)
    {
        
        switch (orderChannel)
        {
            case 0:
                return "自营";
            case 1:
                return "抖音";
            case 2:
                return "饿了么";
            case 3:
                return "京东秒送";
            case 4:
                return "扫呗外卖";
            // Every code outside 0–4, including negatives, falls through to this default name.
            default:
                return "美团";
        }      
    }
}
