/*
 * An ItemsControl subclass for showing product items, carrying grid and display settings as
 * dependency properties: Rows (default 4), Columns (default 6) and ItemHeight (default 110), plus
 * four display flags. ShowPrice, ShowBarCode and ShowUnit default to true. ShowPictureMode
 * defaults to false, so an unconfigured control shows price, barcode and unit but not picture
 * mode. The class only stores these values, and styles, templates or bindings are left to act on
 * them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Product.Data.Modules
{
    public class PosProductItems : ItemsControl
    {

        /// <summary>
        /// The default of 4 rows applies until a style, binding or setter supplies a value, and
        /// Columns has its own default of 6.
        /// </summary>
        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register("Rows", typeof(int), typeof(PosProductItems), new PropertyMetadata(4));


        /// <summary>
        /// Keep the getter and setter as bare GetValue and SetValue calls, because XAML and
        /// bindings set the dependency property directly and bypass this wrapper.
        /// </summary>
        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof(int), typeof(PosProductItems), new PropertyMetadata(6));


        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        /// <summary>
        /// 是否以图片模式显示
        /// </summary>
        public static readonly DependencyProperty ShowPictureModeProperty = DependencyProperty.Register("ShowPictureMode", typeof(bool), typeof(PosProductItems), new PropertyMetadata(false));

        /// <summary>
        /// The stored value is boxed, so the getter casts back to bool, and the metadata default
        /// must stay a bool literal or registration fails.
        /// </summary>
        public bool ShowPictureMode
        {
            get { return (bool)GetValue(ShowPictureModeProperty); }

            set { SetValue(ShowPictureModeProperty, value); }
        }

        /// <summary>
        /// 是否显示价格
        /// </summary>
        public static readonly DependencyProperty ShowPriceProperty = DependencyProperty.Register("ShowPrice", typeof(bool), typeof(PosProductItems), new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true, so prices show unless this is turned off explicitly.
        /// </summary>
        public bool ShowPrice
        {
            get { return (bool)GetValue(ShowPriceProperty); }

            set { SetValue(ShowPriceProperty, value); }
        }

        /// <summary>
        /// 是否显示条码
        /// </summary>

        public static readonly DependencyProperty ShowBarCodeProperty = DependencyProperty.Register("ShowBarCode", typeof(bool), typeof(PosProductItems), new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true, like ShowPrice and ShowUnit.
        /// </summary>
        public bool ShowBarCode
        {
            get { return (bool)GetValue(ShowBarCodeProperty); }

            set { SetValue(ShowBarCodeProperty, value); }
        }

        /// <summary>
        /// 是否显示单位
        /// </summary>
        public static readonly DependencyProperty ShowUnitProperty = DependencyProperty.Register("ShowUnit", typeof(bool), typeof(PosProductItems), new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true, so unit display is on unless it is cleared.
        /// </summary>
        public bool ShowUnit
        {
            get { return (bool)GetValue(ShowUnitProperty); }

            set { SetValue(ShowUnitProperty, value); }
        }

        /// <summary>
        /// 每项显示的高度
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(int), typeof(PosProductItems), new PropertyMetadata(110));

        /// <summary>
        /// This is a separate registration from MivedorItems.ItemHeight, with its own default of
        /// 110.
        /// </summary>
        public int ItemHeight
        {
            get { return (int)GetValue(ItemHeightProperty); }

            set { SetValue(ItemHeightProperty, value); }
        }
    }
}
