/*
 * Dialog image choices with implicit values: None 0, Warn 1, Error 2 and Info 3.
 */
namespace Cashier.Model.Enums;

//弹框里面的图片
public enum MessageImageType
{
    None,
    Warn,
    Error,

    Info

}
