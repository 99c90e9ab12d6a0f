using System.ComponentModel.DataAnnotations;

namespace Order.Core.Models.TakeOrder;

public partial class Take_OrderMain
{
    /// <summary>
    /// 主键
    /// </summary>
    public string id {get;set;} 

    /// <summary>
    /// 订单号
    /// </summary>
    [StringLength(64)]
    public string orderNo {get;set;} 

    /// <summary>
    /// 门店编码
    /// </summary>
    [StringLength(64)]
    public string shopId {get;set;} 

    /// <summary>
    /// 店铺名称
    /// </summary>
    [StringLength(64)]
    public string shopName {get;set;} 

    /// <summary>
    /// 平台类型(美团,饿了么)
    /// </summary>
    [StringLength(64)]
    public string configType {get;set;} 

    /// <summary>
    /// 打印状态
    /// </summary>
    public int? printStatus {get;set;} 

    /// <summary>
    /// 订单第三方状态
    /// </summary>
    public int? orderStatus {get;set;} 

    /// <summary>
    /// 订单APP来源
    /// </summary>
    public string appSource {get;set;} 

    /// <summary>
    /// 创建时间
    /// </summary>
    public long? createTime {get;set;} 

    /// <summary>
    /// 构建模型
    /// </summary>
    public long? buildTime {get;set;} 

    /// <summary>
    /// 最后更新模型
    /// </summary>
    public long? lastUpdateTime {get;set;} 

    /// <summary>
    /// 骑手名称
    /// </summary>
    public string  riderName {get;set;}

    /// <summary>
    /// 骑手电话
    /// </summary>
    public string  riderPhone {get;set;}
}
