/*
 * Pairs each BaudRate enum value with its Description text, using the enum name when no
 * description is present.
 */
using HardwareDevice.Common.Enums;
using System.ComponentModel;
using System.Reflection;

namespace HardwareDevice.Helper;

public static class BaudRateHelper
{
    public static List<KeyValuePair<int, string>> GetBaudRateList()
    {
        List<KeyValuePair<int, string>> res = new();

        foreach (BaudRate item in Enum.GetValues(typeof(BaudRate)))
        {
            FieldInfo? field = item.GetType().GetField(item.ToString());
            // Looks up the enum member's field to read its DescriptionAttribute, e.g. a member
            // without the attribute is listed under its own name.
            string? desc = (field?.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute)?.Description ?? item.ToString();
            res.Add(new KeyValuePair<int, string>((int)item, desc));
        }

        return res;
    }
}
