/*
 * Cancellation codes; only OperationCancel (1) has a description, and DEFAULT, Error and
 * RefreshPromotion continue as 2–4.
 */
using Cashier.Common.Enums;

namespace Cashier.Infrastructure.ExceptionHandling
{
    public enum MiveDorErrorCode
    {
        None = 0,

        [EnumMeta(Description = "取消操作")]
        OperationCancel = 1,
        DEFAULT,
        Error,
        RefreshPromotion
    }
}
