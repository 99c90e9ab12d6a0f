/*
 * Makes a RadioButton subclass for amount and recharge options. Its normal and selected images,
 * selected background, deduction text, recharge amount and bonus text are dependency properties.
 * The remaining brushes, the border settings, the sizes, the logo and ProductPrice are plain
 * auto-properties: they hold a value set in markup or code but raise no change notice, so a
 * template that reads them sees only the value present at that moment. MiveDorRadionButton
 * declares the same members, except that there RadioButtonSelectedBackground is a plain property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    public class CustomRadionButton : RadioButton
    {
        /// <summary>
        /// A plain decimal, separate from RechargAmount; nothing here keeps the two in step.
        /// </summary>
        public decimal ProductPrice
        {
            get;
            set;
        }

        #region 图片

        /// <summary>
        /// //正常情况下的显示图片
        /// </summary>
        public static readonly DependencyProperty NomalImageSourceProperty = DependencyProperty.Register("NomalImageSource", typeof(ImageSource), typeof(CustomRadionButton), new PropertyMetadata(null));
        /// <summary>
        /// //正常情况下的显示图片
        /// </summary>
        public ImageSource NomalImageSource
        {
            get { return (ImageSource)GetValue(NomalImageSourceProperty); }
            set { SetValue(NomalImageSourceProperty, value); }
        }


        /// <summary>
        /// //选择情况下的显示图片
        /// </summary>
        public static readonly DependencyProperty SelectedImageSourceProperty = DependencyProperty.Register("SelectedImageSource", typeof(ImageSource), typeof(CustomRadionButton), new PropertyMetadata(null));
        /// <summary>
        /// //选择情况下的显示图片
        /// </summary>
        public ImageSource SelectedImageSource
        {
            get { return (ImageSource)GetValue(SelectedImageSourceProperty); }
            set { SetValue(SelectedImageSourceProperty, value); }
        }

        #endregion

        #region 按钮
        /// <summary>
        /// 按钮前面的显示图片
        /// </summary>
        public ImageSource Logo { set; get; }

        /// <summary>
        /// //正常情况下的背景色
        /// </summary>
        public Brush RadioButtonNomalBackground { get; set; }

        /// <summary>
        /// //选择情况下的背景色
        /// </summary>
        public static readonly DependencyProperty RadioButtonSelectedBackgroundProperty = DependencyProperty.Register("RadioButtonSelectedBackground", typeof(Brush), typeof(CustomRadionButton));

        /// <summary>
        /// //选择情况下的背景色
        /// </summary>
        public Brush RadioButtonSelectedBackground
        {
            // Registered without metadata, so it reads null until set. As a dependency property it
            // can be changed at run time by a style trigger or a binding, unlike
            // RadioButtonNomalBackground beside it.
            get { return (Brush)GetValue(RadioButtonSelectedBackgroundProperty); }
            set { SetValue(RadioButtonSelectedBackgroundProperty, value); }
        }

        /// <summary>
        /// //正常情况下的前景色
        /// </summary>
        public Brush RadioButtonNomalForground { get; set; }

        /// <summary>
        /// //选择情况下的前景色
        /// </summary>
        public Brush RadioButtonSelectedForground { get; set; }

        /// <summary>
        /// 外边是框(选中的情况下)
        /// </summary>
        public Thickness SelectedThickness { get; set; }

        /// <summary>
        /// 外边是框的颜色
        /// </summary>
        public Brush SelectedBorderBrush { get; set; }

        /// <summary>
        /// 显示右侧的竖线
        /// </summary>
        public Visibility LineVisibility { get; set; }

        /// <summary>
        /// 更多金额列表高度
        /// </summary>
        public int SubContentHeight { get; set; }
        #region 减去的金额文本

        /// <summary>
        /// 减去的金额文本
        /// </summary>
        public static readonly DependencyProperty TxtProperty = DependencyProperty.Register("Txt", typeof(string), typeof(CustomRadionButton), new PropertyMetadata(""));

        /// <summary>
        /// 减去的金额文本
        /// </summary>
        public string Txt
        {
            get { return (string)GetValue(TxtProperty); }
            set { SetValue(TxtProperty, value); }
        }

        #endregion

        #endregion

        #region 充值
        /// <summary>
        /// 充值金额
        /// </summary>
        public static readonly DependencyProperty RechargAmountProperty = DependencyProperty.Register("RechargAmount", typeof(string), typeof(CustomRadionButton), new PropertyMetadata("￥0.00"));

        /// <summary>
        /// 充值金额
        /// </summary>
        public string RechargAmount
        {
            // Stored as display text with the default ￥0.00, not as a number. The caller's
            // formatting is shown unchanged, and no arithmetic is done on it here.
            get { return (string)GetValue(RechargAmountProperty); }
            set { SetValue(RechargAmountProperty, value); }
        }

        /// <summary>
        /// 哪些参与优惠
        /// </summary>
        public static readonly DependencyProperty RechargGiveInfoProperty = DependencyProperty.Register("RechargGiveInfo", typeof(string), typeof(CustomRadionButton), new PropertyMetadata(""));

        /// <summary>
        /// 哪些参与优惠
        /// </summary>
        public string RechargGiveInfo
        {
            get { return (string)GetValue(RechargGiveInfoProperty); }
            set { SetValue(RechargGiveInfoProperty, value); }
        }
        #endregion

        /// <summary>
        /// 图片Width
        /// </summary>
        public int ImageWidth { get; set; } = 14;

        /// <summary>
        /// 图片Height
        /// </summary>
        public int ImageHeight { get; set; } = 14;

        /// <summary>
        /// 文字Width
        /// </summary>
        public int TextWidth { get; set; } = 44;

        /// <summary>
        /// 圆角
        /// </summary>
        public CornerRadius RadioButonCR { get; set; } = new CornerRadius(12);

        /// <summary>
        /// Sets nothing, so the defaults above stand: a 14 by 14 image, a text width of 44 and a
        /// corner radius of 12 on all four corners. Unlike CustomButton and HotKeyRadioButton, this
        /// button stays focusable.
        /// </summary>
        public CustomRadionButton()
        {
        }

    }
}
