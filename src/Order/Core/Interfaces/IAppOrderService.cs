/*
 * Contract for the order service. Members that take no order number, such as IsEmptyOrder,
 * UpdateOrderAmt and OrderSettlement, act on whichever order the implementation currently holds,
 * which is exposed through OrderInfo and the read-only lists. The contract covers building that
 * order (products, pay flows, discounts), settling it, share-pay handling and printing. It also
 * covers reports by shift, time range or order ids, and async calls that sync with the server.
 */
using Cashier.Common.Enums;
using Cashier.Common.Enums.PayEnums;
using Cashier.Common.Model;
using Cashier.Common.Model.Pay;
using Cashier.Dtos.Order;
using Cashier.Dtos.Param;
using Cashier.Dtos.Pay;
using Cashier.Dtos.Statistics;
using Infrastructure.DTO.Product;
using Order.Core.Models.OrderEntitys;
using Order.Core.Models.Response;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Order.Core.Interfaces
{
    public interface IAppOrderService
    {
        void PrepareDb();

        void DataTransfer();
        void ClearOrderData();
        /// <summary>
        /// These read-only views offer no Add or Remove, so changes to the held order go through
        /// the dedicated members below.
        /// </summary>
        SymeDorOrderDto OrderInfo { get; }
        SymeDorOrderExtDto SymeDorOrderExt { get; }

        IReadOnlyList<SymeDorOrderDetailDto> OrderProducts { get; }

        IReadOnlyList<SymeDorOrderFlowDto> OrderFlows { get; }

        IReadOnlyList<SymeDorOrderDiscountDto> OrderDiscounts { get; }

        bool IsEmptyOrder();

        bool IsExistOrderNo(string orderNo);

        bool Save(OrderParamter orderParamter);

        PaymentStatus QueryResult();

        void CreateOrder();
        /// <summary>
        /// 删除未完成的订单
        /// </summary>
        /// <returns></returns>
        Task<bool> DeleteOrder(string orderNo);

        /// <summary>
        /// These three getters all look up by order number and return either the LsOrderEntityDto
        /// view or the raw OrderEntity; only GetOrder has forceChangeCurOrder, which is false by
        /// default.
        /// </summary>
        LsOrderEntityDto GetOrder(string orderNo, bool forceChangeCurOrder = false);
        OrderEntity GetOrderEntity(string orderNo);
        LsOrderEntityDto GetOrderEntityDto(string orderNo);
        void UpdateOrderAmt();
        void ClearAll();
        /// <summary>
        /// 设置离线码流水
        /// </summary>
        /// <param name="payFlowNo"></param>
        /// <returns></returns>
        bool SetOfflineOrder(string payFlowNo);

        /// <summary>
        /// The cart items arrive as a single string, alongside the quantity, the memo and a pay
        /// flag.
        /// </summary>
        void AddOrUpdateProductToOrder(string ShopCartProductItems, int orderQuantity, string orderMemo, bool isPay);

        /// <summary>
        /// The two overloads accept a pay flow either as creation parameters or as a finished flow
        /// DTO.
        /// </summary>
        void AddPayFlow(CreteFlowParam param);
        void AddPayFlow(SymeDorOrderFlowDto param);

        void SetMobilePaySuccess(PayResultDataDto dto);

        void SetMobilePayFail(PayResultDataDto dto);

        void RemovePayFlow(string payFlowNo);

        List<SymeDorOrderFlowDto> GetPaySuccessFlowList();
        bool IsExistGroupFlow();
        bool IsAllGroupBuyFlow();

        /// <summary>
        /// Only the first four arguments are required; productSaleNo, discountRatio, memo and
        /// labelType default to null, while activityNumber and actName default to empty strings.
        /// </summary>
        void AddDiscount(DiscountObject discountType, DiscountMode discountMode, int activityType, decimal discAmt, string productSaleNo = null, decimal? discountRatio = null, string memo = null, string activityNumber = "", string actName = "", int? labelType = null);


        /// <summary>
        /// Discounts can be removed all at once, by id, by activity number or by ActivityType.
        /// </summary>
        void RemoveDiscounts();

        void RemoveDiscount(long discountId);

        void RemoveDiscountByActivityNumber(string activityNumber);

        void RemoveDiscountByType(ActivityType activityType);
        /// <summary>
        /// 创建快速支付订单
        /// </summary>
        void CreateQuickPayOrder(decimal Amount, PosProductModelDto productDto);

        /// <summary>
        /// Both flags are optional: isOffLineOrder defaults to false and isEditPayStatus to true.
        /// </summary>
        void OrderSettlement(bool isOffLineOrder = false, bool isEditPayStatus = true);
        /// <summary>
        /// 分享付订单共享优惠信息（分享付共享应该在本地订单快照后，详情前）
        /// </summary>
        void ShareOrderShareDiscount();
        /// <summary>
        /// 执行分享
        /// </summary>
        void ExecuteShare(OrderEntity order);

        void ExecuteShare(string order);
        /// <summary>
        /// 更新订单本地状态为线下支付
        /// </summary>
        /// <returns></returns>
        bool SetOrderInfoLocalStatus(string orderNo);

        void SetSharePayCodeUrl(string orderNo, string url);

        /// <summary>
        /// isSuccess defaults to true and iotData to null, so a bare call passes a successful
        /// status with no IoT data.
        /// </summary>
        bool UpdateSharePayOrderStatus(string orderNo, bool isSuccess = true, IotSharePayOrderInfoDto iotData = null);

        List<SymeDorOrderDto> GetNoUploadOrderList();

        List<SymeDorOrderDto> GetNoUploadSharePayOrderList();
        
        void Print(string orderNo, bool isRecover);
        void SharePayPrePrint(string orderNo, bool isQueryOrder = false);
        /// <summary>
        /// 用小票模板打印纸质小票
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        Task PrintOrderInfoByServiceData(string orderNo);

        void SetCancelPay(string orderNo);

        ( int,List<CasherSureOrderModelDto>)GetErrorOrders(CasherSureQueryParamDto verificationListParam);

        /// <summary>
        /// The begin time is passed here as a string, whereas GetOrdersByTime and GetTop10Products
        /// take DateTime bounds.
        /// </summary>
        List<SymeDorOrderDto> GetOrderListByBeginTime(string beginTime);

        bool SetErrorOrderResult(CasherSureOrderModelDto orderModelDto, ResponsePayDto data, bool isSuccess);

        bool RemoveOrderExtInfo(string orderNo);

        Task<bool> OrderComplete(OrderCompleteReqestDto request);

        Task<(bool,string)> IsOrderPaySuccess(string orderNo);

        List<SymeDorOrderDto> GetOrdersByShiftId(long shiftId);

        /// <summary>
        /// The three batch getters take a list of order ids and return flows, products or discounts
        /// for all of them in one call.
        /// </summary>
        List<SymeDorOrderFlowDto> GetOrderPaysByOrderIds(List<string> lst);

        List<SymeDorOrderDetailDto> GetOrderProductsByOrderIds(List<string> lst);

        List<SymeDorOrderDiscountDto> GetOrderDiscsByOrderIds(List<string> lst);

        TodayStatisticsInfoDto QueryTodayStatistics();

        List<SymeDorOrderDto> GetOrdersByTime(DateTime startTime, DateTime endTime);

        List<Top10RankDto> GetTop10Products(DateTime startTime, DateTime endTime, bool IsTypeRank);

        List<SymeDorOrderDto> SearchOrdersByOption(PaymentStatisticsParam paymentStatisticsParam);

        /// <summary>
        /// 保存其他订单，用于展示
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="scrOrderNo"></param>
        /// <returns></returns>
        Task<bool> SaveOtherOrder(string orderNo, string scrOrderNo);
        /// <summary>
        /// 主动拉取服务器信息保存本地
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        Task<bool> SaveServerOrder(string orderNo);

        /// <summary>
        /// 查询服务端订单状态
        /// </summary>
        /// <param name="orderno"></param>
        /// <returns></returns>
        Task<QueryOrderResp> GetServiceOrder(string orderno);

        /// <summary>
        /// 获取支付码
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        Task<SharePayCodeResultModel> GetSharePayCode(string orderNo);
        /// <summary>
        /// 代付单关闭
        /// </summary>
        /// <param name="orderNo"></param>
        Task<bool> SharePayCancel(string orderNo);
        /// <summary>
        /// 闪小云端，桌台待支付订单数
        /// </summary>
        /// <returns></returns>
        Task<int> GetOrderPendingPayCount();


        /// <summary>
        /// 闪小云端，订单来源
        /// </summary>
        /// <returns></returns>
        Task<string> QueryOrderSourceList();
        /// <summary>
        /// 更新会员余额积分
        /// </summary>
        bool UpadteMemberInfo(string orderNo, decimal curBalance, int curScore, int usePoint, int givePoint, int giveExperience, bool isUpdateBalance = true);
    }
}
