using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using System.Collections.Generic;

namespace Product.Core.Interfaces;

/// <summary>
/// Orders are listed and cleared per OrderEnum, but PickUpOrder selects by id alone.
/// </summary>
public interface IProductOrderService
{
    /// <summary>
    /// 后订仓
    /// 缺货，不要求提供订货规格
    /// </summary>
    /// <param name="orderEnum"></param>
    /// <param name="Value"></param>
    void Registration(OrderEnum orderEnum, string Value);
    /// <summary>
    /// 取单
    /// 后订仓，先预删除，点取单后，消息queue移除删除，缓存数据替换，挂销售单，补商品，删除缓存数据
    /// </summary>
    /// <param name="id"></param>
    void PickUpOrder(long id);

    /// <summary>
    /// 返回初始化的订单记录
    /// </summary>
    /// <returns></returns>
    List<ProductOrderDto> GetAllOrder(OrderEnum orderEnum);

    /// <summary>
    /// 清空
    /// </summary>
    /// <param name="orderEnum"></param>
    void ClearUpOrder(OrderEnum orderEnum);
}
