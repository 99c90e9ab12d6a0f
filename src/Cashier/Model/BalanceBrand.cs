/*
 * Pairs a scale id with a brand name as a model that notifies on change. Each setter writes its
 * field and calls OnPropertyChanged with the property name only when the value actually differs.
 */
using System.ComponentModel;
using Cashier.Infrastructure.Model;

namespace Cashier.Model;

public class BalanceBrand : BaseModel
{
    private long _balanceId;

    private string _balanceBrandName;

    /// <summary>
    /// 电子秤编号
    /// </summary>
    public long balanceId
    {
        get
        {
            return _balanceId;
        }
        set
        {
            if (_balanceId != value)
            {
                _balanceId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(balanceId)));
            }
        }
    }

    /// <summary>
    /// 电子秤品牌名称
    /// </summary>
    public string balanceBrandName
    {
        get
        {
            return _balanceBrandName;
        }
        set
        {
            // Ordinal, case-sensitive match: setting the same name again is silent, but a change
            // in letter case still notifies.
            if (!string.Equals(_balanceBrandName, value, System.StringComparison.Ordinal))
            {
                _balanceBrandName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(balanceBrandName)));
            }
        }
    }
}
