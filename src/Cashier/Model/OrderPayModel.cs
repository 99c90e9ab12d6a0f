/*
 * Carries the amounts and identity of one order payment as bindable properties on BaseModel: paid
 * amount, change amount, wallet amount, name and number. Each setter returns early when the
 * incoming value equals the stored one. Otherwise it stores the value and passes the property's
 * own name to OnPropertyChanged.
 */
using System;
using Cashier.Infrastructure.Model;

#nullable enable
namespace Cashier.Model;

public class OrderPayModel : BaseModel
{
    private decimal paidAmount;
    /// <summary>
    /// 已支付了多少？举例，10，就是支付了10元
    /// </summary>
    public decimal PaidAmount
    {
        get => paidAmount; set
        {
            // Decimal equality ignores scale. With 10 stored, setting 10.00 compares equal and
            // returns early, so the stored value keeps its old scale and nothing is reported.
            if (paidAmount == value)
            {
                return;
            }
            this.paidAmount = value;
            this.OnPropertyChanged(nameof(PaidAmount));
        }
    }
    private decimal changeAmount;
    /// <summary>
    /// ChangeAmount is stored as given; nothing in this class derives it from PaidAmount.
    /// </summary>
    public decimal ChangeAmount
    {
        get => changeAmount; set
        {
            if (changeAmount == value)
            {
                return;
            }
            this.changeAmount = value;
            this.OnPropertyChanged(nameof(ChangeAmount));
        }
    }
    private string? name;

    public string? Name
    {
        get => name; set
        {
            // string.Equals is ordinal and case-sensitive, and null replacing null counts as
            // equal, so no notification is raised.
            if (string.Equals(name,value))
            {
                return;
            }
            this.name = value;
            this.OnPropertyChanged(nameof(Name));
        }
    }
    private string? no;
    public string? No
    {
        get => no; set
        {
            if (string.Equals(no,value))
            {
                return;
            }
            this.no = value;
            this.OnPropertyChanged(nameof(No));
        }
    }

    /// <summary>
    /// 钱包是一个虚拟存在，在支付里属于一个特殊的方式
    /// </summary>
    private decimal walletAmount;
    public decimal WalletAmount
    {
        get => walletAmount; set
        {
            if (walletAmount == value)
            {
                return;
            }
            this.walletAmount = value;
            this.OnPropertyChanged(nameof(WalletAmount));
        }
    }
}
