/*
 * User control code-behind exposing three list and selection pairs, Province, City and Area, as
 * dependency properties so XAML and view models can bind them. The lists are plain List<string>,
 * so bindings see a change only when the whole list is replaced, not when items are added to the
 * same list. No property has a change callback, so this class does not link a selection to the
 * next list or check that a selection is in its list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Product.Controls.Controls.Roll
{
    public partial class AreaRoll : UserControl
    {
        public AreaRoll()
        {
            InitializeComponent();
        }

        public List<string> Province
        {
            get { return (List<string>)GetValue(ProvinceProperty); }
            set { SetValue(ProvinceProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the default is null and bindings are one-way unless they
        /// set Mode=TwoWay. The same holds for each Selected property.
        /// </summary>
        public static readonly DependencyProperty ProvinceProperty =
            DependencyProperty.Register("Province", typeof(List<string>), typeof(AreaRoll));

        public string SelectedProvince
        {
            get { return (string)GetValue(SelectedProvinceProperty); }
            set { SetValue(SelectedProvinceProperty, value); }
        }

        /// <summary>
        /// To get the user's choice back into a view model, bind this with Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty SelectedProvinceProperty =
            DependencyProperty.Register("SelectedProvince", typeof(string), typeof(AreaRoll));

        public List<string> City
        {
            get { return (List<string>)GetValue(CityProperty); }
            set { SetValue(CityProperty, value); }
        }

        public static readonly DependencyProperty CityProperty =
            DependencyProperty.Register("City", typeof(List<string>), typeof(AreaRoll));

        public string SelectedCity
        {
            get { return (string)GetValue(SelectedCityProperty); }
            set { SetValue(SelectedCityProperty, value); }
        }

        public static readonly DependencyProperty SelectedCityProperty =
            DependencyProperty.Register("SelectedCity", typeof(string), typeof(AreaRoll));



        public List<string> Area
        {
            get { return (List<string>)GetValue(AreaProperty); }
            set { SetValue(AreaProperty, value); }
        }

        public static readonly DependencyProperty AreaProperty =
            DependencyProperty.Register("Area", typeof(List<string>), typeof(AreaRoll));



        public string SelectedArea
        {
            get { return (string)GetValue(SelectedAreaProperty); }
            set { SetValue(SelectedAreaProperty, value); }
        }

        // Using a DependencyProperty as the backing store for SelectedArea.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedAreaProperty =
            DependencyProperty.Register("SelectedArea", typeof(string), typeof(AreaRoll));
    }
}
