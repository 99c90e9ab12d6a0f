using Cashier.Model.RequestParam.Pay;
using System.Threading.Tasks;

namespace Cashier.Interfaces;

/// <summary>
/// Groups the checks that are run before cashier and payment actions.
/// </summary>
public interface IOperationCheck
{
    /// <summary>
    /// 收银操作
    /// </summary>
    void OperationCheck<T>(T vm);
    /// <summary>
    /// 支付会员卡抵扣校验
    /// </summary>
    Task PayVoucherCouponCheck();
    /// <summary>
    /// 激活校验
    /// </summary>
    /// <param name="opType">0 线上业务不允许关掉界面 1 线下可以关掉</param>
    Task ActivetionCheck(int opType = 0 );
    /// <summary>
    /// Takes the same opType values as ActivetionCheck but reports the result as a bool.
    /// </summary>
    Task<bool> ActivetionUserCheck(int opType = 0);
    /// <summary>
    /// 支付通道检查
    /// </summary>
    Task AccessCheck(int opType = 0,System.Action<object> breakCallBack = null,object obj = null);

    /// <summary>
    /// 检查支付授权存活情况
    /// </summary>
    Task<MobilePayAuthResult> CheckPayAuth(string type);
    /// <summary>
    /// 脱机功能校验
    /// </summary>
    void OfflineFuncCheck();
}
