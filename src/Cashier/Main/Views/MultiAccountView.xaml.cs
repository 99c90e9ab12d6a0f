/*
 * Shows one account as a card with its account name, a role label, a store line and a button
 * caption. Clicking the button text raises LoginEvent with the user info and token given to the
 * constructor.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Common.Model;
using Shared.Language.Helper;

namespace Cashier.Main.Views;

/// <summary>
/// MultiAccountView.xaml 的交互逻辑
/// </summary>
public partial class MultiAccountView : UserControl
{
    /// <summary>
    /// 用户信息
    /// </summary>
    private LoginResultData_UserInfo _userInfo;


    /// <summary>
    /// 登录令牌
    /// </summary>
    private string _loginToken;


    public MultiAccountView(LoginResultData_UserInfo userInfo, string loginToken)
    {
        this.InitializeComponent();
        _userInfo = userInfo;
        _loginToken = loginToken;
        this.accountName.Text = userInfo.accountName;
        // The role label is chosen by IsAdmin and looked up through LocalizationHelper by its
        // zh-CN text.
        if (userInfo.IsAdmin)
        {
            this.cashierRoleName.Text = LocalizationHelper.GetStringByValue($"管理员", "zh-CN");
        }
        else
        {
            this.cashierRoleName.Text = LocalizationHelper.GetStringByValue($"收银员", "zh-CN");
        }
        // An account with IsNotOpened shows a not-opened notice instead of the store name, and the
        // button offers to open the account and log in.
        if (userInfo.IsNotOpened)
        {
            this.storeName.Text = LocalizationHelper.GetStringByValue($"未开通扫呗收银", "zh-CN");
            this.btnText.Text = LocalizationHelper.GetStringByValue($"开通并登录", "zh-CN");
        }
        else
        {
            this.storeName.Text = userInfo.storeName;
            this.btnText.Text = LocalizationHelper.GetStringByValue($"登录", "zh-CN");
        }
        // The user info is also the DataContext, so the XAML can bind to its fields.
        this.DataContext = userInfo;
    }

    public delegate void LoginEventHandler(LoginResultData_UserInfo userInfo, string loginToken);

    /// <summary>
    /// 正常登录事件处理程序
    /// </summary>
    public event LoginEventHandler? LoginEvent;


    private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Passes the values stored at construction; does nothing when no handler is attached.
        this.LoginEvent?.Invoke(_userInfo, _loginToken);
    }
}
