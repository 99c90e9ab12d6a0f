/*
 * Receipt template content fields, numbered implicitly from DefaultTemplate = 0, so each value is
 * the field's position in the list. For example, Pname is 9 and Remark, the last member, is 28.
 */
namespace Cashier.Model
{
    public enum PayTicketContentType
    {
        //模板类型
        DefaultTemplate = 0,
        PageType,
        //头部logo
        HeaderLogo,
        //店铺信息
        StorenName,
        TicketType,
        FlowNo,
        OrderNo,
        SaleName,
        SaleTime,
        Pname,
        Quantity,
        Price,
        Amount,
        BarCode,
        OriPrice,
        TotalQuantity,
        PaidAmount,
        OriAmount,
        DiscountAmount,
        MalingAmount,
        PayMode,
        MemberNo,
        MemberName,
        AddPoint,
        TotalPoint,
        TicketBarCodeNo,
        ContanctPhone,
        EndLogo,
        Remark,
    }
}
