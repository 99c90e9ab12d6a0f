/*
 * Declares the scale module's prompt dialogs: plain, failure-styled and image tips, each taking
 * button texts and returning a bool.
 */
namespace Scales.Share.Interface
{
    /// <summary>
    /// 电子秤模块的弹框提示
    /// </summary>
    public interface IScaleOperate
    {
        bool ShowTip(string mainTitle, string subTitle, string cancelText, string confirmText);

        bool ShowTipWithFail(string mainTitle, string subTitle, string cancelText, string confirmText);

        bool ShowImgTip(string mainTitle, double ImgWidth, double ImgHeight, string ImgSource, string cancelText);
    }
}
