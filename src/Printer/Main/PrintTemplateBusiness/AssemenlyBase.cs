/*
 * Base class for template assemblers: subclasses share a ticket and a growing list of row
 * templates. They also get helpers that map an integer size code to a font style and parse date
 * strings against a fixed format list.
 */
using Printer.Template.Enums;
using Printer.Template.Models;
using Printer.Template.Receipt.Template;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Printer.Main.PrintTemplateBusiness
{
    public class AssemenlyBase
    {
        protected TicketBase ticket =new TicketBase();

        protected List<RowTemplate> result = new List<RowTemplate>();
        /// <summary>
        /// Formats are tried in order, so an ambiguous value such as "09/12/2024" matches
        /// "dd/MM/yyyy" first and becomes 9 December.
        /// </summary>
        readonly string[] DateFormats = {
            "yyyy-MM-dd",              // 2024-12-09
            "dd/MM/yyyy",              // 09/12/2024
            "MM/dd/yyyy",              // 12/09/2024
            "yyyyMMdd",                // 20241209
            "dd MMM yyyy",             // 09 Dec 2024 (localized month names, e.g., "Sep" for "September")
            "yyyy-MM-ddTHH:mm:ss",     // 2024-12-10T15:07:11 (ISO-like without timezone)
            "yyyy-MM-dd HH:mm:ss"      // 2024-12-10 15:07:11
};
        /// <summary>
        /// 字号 
        /// </summary>
        /// <param name="fontsize"></param>
        /// <returns></returns>
        protected FontStyle ToFontStyle(int fontsize)
        {
            // Any code other than 0 or 1, including negatives, falls through to W_H_Bold.
            switch(fontsize)
            {
                case 0:return FontStyle.NomalFont;
                case 1:return FontStyle.HeightBold;
                
                default :return FontStyle.W_H_Bold;
            }
        }
        protected DateTime ToDateTime(string value, DateTime? defaultValue = null)
        {
            if (value is null)
                return defaultValue ?? DateTime.MinValue;

            // The input is trimmed, and AssumeLocal marks results as local time; an unlisted form
            // like "2024.12.09" fails and falls back to the default.
            if (!DateTime.TryParseExact(
                value.ToString().Trim(),
                DateFormats,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeLocal,
                out DateTime result))
            {
                return defaultValue ?? DateTime.MinValue;
            }

            return result;
        }
    }
}
