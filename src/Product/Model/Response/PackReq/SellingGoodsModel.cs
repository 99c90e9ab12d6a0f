/*
 * Reply to the unpack-to-sell call, which exposes its payload as OpenProductUnPackResp.
 */
using Cashier.Common.Http;
using Cashier.Model;
using Product.Model.Response.PackRes;

namespace Product.Model.Response.PackReq;

/// <summary>
/// 拆箱售卖（/open/product/contact/unpackToSale）的回复。
/// ActualData 在首次读取时转换继承的 Data 并保留转换结果
/// </summary>
public class SellingGoodsModel : ApiResponse
{
    private readonly CachedProperty<OpenProductUnPackResp> _actualData;
    public OpenProductUnPackResp ActualData => _actualData.Value;
    /// <summary>
    /// The lambda puts off reading Data until ActualData is first accessed, instead of capturing it
    /// at construction.
    /// </summary>
    public SellingGoodsModel() { _actualData = new CachedProperty<OpenProductUnPackResp>(() => Data); }
}
