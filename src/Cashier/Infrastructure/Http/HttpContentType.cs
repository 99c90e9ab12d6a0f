/*
 * Request body content types, each tied to its MIME string by the EnumMeta Name; JSON and CSV
 * include a UTF-8 charset.
 */
using Cashier.Common.Enums;

namespace Cashier.Infrastructure.Http
{
    public enum HttpContentType
    {
        [EnumMeta(Name = "application/json;charset=utf-8")]
        Json,
        [EnumMeta(Name = "application/x-www-form-urlencoded")]
        FormUrlEncoded,
        [EnumMeta(Name = "multipart/form-data")]
        FormData,
        [EnumMeta(Name = "text/csv;charset=utf-8")]
        Csv
    }
}
