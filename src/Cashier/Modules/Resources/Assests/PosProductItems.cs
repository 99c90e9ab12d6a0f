/*
 * An ItemsControl that only stores display settings for its style or item template to bind to.
 * These are a Rows by Columns size, item width and height, a picture-mode switch, and switches for
 * showing price, bar code and unit. No code in the class reads these values. They keep their
 * defaults until the host sets them. With the defaults, Rows 4 times Columns 6 gives 24 slots of
 * 110 by 110 if a panel lays the items out as a grid.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Modules.Resources.Assests
{
    /// <summary>
    /// pos商品项
    /// </summary>
    public class PosProductItems : ItemsControl
    {
        /// <summary>
        /// No validation callback is registered, so zero or negative values are accepted and passed
        /// on to whatever binds Rows. The same holds for Columns and the item sizes.
        /// </summary>
        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register(
           "Rows",
           typeof(int),
           typeof(PosProductItems),
           new PropertyMetadata(4)
           );

        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register(
           "Columns",
           typeof(int),
           typeof(PosProductItems),
           new PropertyMetadata(6)
           );

        /// <summary>
        /// False by default, while the three Show flags below default to true, so price, bar code
        /// and unit appear unless turned off.
        /// </summary>
        public static readonly DependencyProperty ShowPictureModeProperty = DependencyProperty.Register(
          "ShowPictureMode",
          typeof(bool),
          typeof(PosProductItems),
          new PropertyMetadata(false)
          );

        public static readonly DependencyProperty ShowPriceProperty = DependencyProperty.Register(
          "ShowPrice",
          typeof(bool),
          typeof(PosProductItems),
          new PropertyMetadata(true)
          );

        public static readonly DependencyProperty ShowBarCodeProperty = DependencyProperty.Register(
         "ShowBarCode",
         typeof(bool),
         typeof(PosProductItems),
         new PropertyMetadata(true)
         );

        public static readonly DependencyProperty ShowUnitProperty = DependencyProperty.Register(
        "ShowUnit",
        typeof(bool),
        typeof(PosProductItems),
        new PropertyMetadata(true)
        );

        /// <summary>
        /// Height and width both default to 110, giving square items. Like Rows and Columns they
        /// are int, and a binding to a double size such as Height converts them.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register(
            "ItemHeight",
            typeof(int),
            typeof(PosProductItems),
            new PropertyMetadata(110)
            );

        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register(
          "ItemWidth",
          typeof(int),
          typeof(PosProductItems),
          new PropertyMetadata(110)
          );

        public PosProductItems()
        {

        }

        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        public bool ShowPictureMode
        {
            get { return (bool)GetValue(ShowPictureModeProperty); }
            set { SetValue(ShowPictureModeProperty, value); }
        }

        public bool ShowPrice
        {
            get { return (bool)GetValue(ShowPriceProperty); }
            set { SetValue(ShowPriceProperty, value); }
        }

        public bool ShowBarCode
        {
            get { return (bool)GetValue(ShowBarCodeProperty); }
            set { SetValue(ShowBarCodeProperty, value); }
        }

        public bool ShowUnit
        {
            get { return (bool)GetValue(ShowUnitProperty); }
            set { SetValue(ShowUnitProperty, value); }
        }
        public int ItemHeight
        {
            get { return (int)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        public int ItemWidth
        {
            get { return (int)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }
    }
}
