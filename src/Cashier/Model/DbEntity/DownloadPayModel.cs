using Cashier.Infrastructure.Attr;
using Cashier.Infrastructure.Model.Sync;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 下载的付款方式，存入pos_pay_mode
    /// </summary>
    [DownloadDataMeta(DataCode = "PayMode", DataName = "付款方式")]
    public class DownloadPayModel : DownloadItem
    {
    }
}
