/*
 * Login modes, numbered implicitly from Offline = 0; the last member, 酒店, is 5.
 */
namespace Cashier.Model.Enums;

public enum EnumLoginType
{
    Offline,

    AccountPwd,

    Phone,

    WX,

    Silent,
    酒店
}
