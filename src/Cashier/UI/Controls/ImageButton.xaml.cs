/*
 * Clickable image control that turns a short emoji key into an image resource URI and reports
 * clicks through a command. Setting ImageSource fires OnImageSourceChanged, which calls InitImage.
 * InitImage looks the key up in the static Picture table and writes the matching pack URI into
 * Image. A mouse press on the root element executes SelectedCommand with the control itself as the
 * parameter, so one shared command can tell which button was pressed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// ImageButton.xaml 的交互逻辑
    /// </summary>
    public partial class ImageButton : UserControl
    {

        /// <summary>
        /// Maps each emoji key to a pack URI for a 2x icon in the Cashier assembly's
        /// Images/Setting/Icon folder, and is shared by all instances. Keys are matched by exact
        /// string equality, so an emoji must be passed with the same code points as written here,
        /// including any trailing variation selector.
        /// </summary>
        static Dictionary<string, string> Picture = new Dictionary<string, string>
        {
            { "🆕", "pack://application:,,,/Cashier;component/Images/Setting/Icon/🆕@2x.png" },
            { "💥", "pack://application:,,,/Cashier;component/Images/Setting/Icon/💥@2x.png" },
            { "🎉", "pack://application:,,,/Cashier;component/Images/Setting/Icon/🎉@2x.png" },

            { "⚡️", "pack://application:,,,/Cashier;component/Images/Setting/Icon/⚡️@2x.png" },
            { "👀", "pack://application:,,,/Cashier;component/Images/Setting/Icon/👀@2x.png" },
            { "✨", "pack://application:,,,/Cashier;component/Images/Setting/Icon/✨@2x.png" },
            { "👑", "pack://application:,,,/Cashier;component/Images/Setting/Icon/👑@2x.png" },
            { "👍", "pack://application:,,,/Cashier;component/Images/Setting/Icon/👍@2x.png" },
            { "⭐️", "pack://application:,,,/Cashier;component/Images/Setting/Icon/⭐️@2x.png" },
            { "🏆", "pack://application:,,,/Cashier;component/Images/Setting/Icon/🏆@2x.png" },

            { "🔥", "pack://application:,,,/Cashier;component/Images/Setting/Icon/🔥@2x.png" },
            { "❤️", "pack://application:,,,/Cashier;component/Images/Setting/Icon/❤️@2x.png" },
            { "💎", "pack://application:,,,/Cashier;component/Images/Setting/Icon/💎@2x.png" },
            { "🐟", "pack://application:,,,/Cashier;component/Images/Setting/Icon/🐟@2x.png" },
            { "🍞", "pack://application:,,,/Cashier;component/Images/Setting/Icon/🍞@2x.png" },
            { "🍎", "pack://application:,,,/Cashier;component/Images/Setting/Icon/🍎@2x.png" },
            { "🦐", "pack://application:,,,/Cashier;component/Images/Setting/Icon/🦐@2x.png" },
            { "🍫", "pack://application:,,,/Cashier;component/Images/Setting/Icon/🍫@2x.png" },
            { "🥬", "pack://application:,,,/Cashier;component/Images/Setting/Icon/🥬@2x.png" }
        };
        public static readonly DependencyProperty SelectedCommandProperty =
            DependencyProperty.Register("SelectedCommand", typeof(ICommand), typeof(ImageButton), new PropertyMetadata(null));



        /// <summary>
        /// This PropertyMetadata overload takes only a change callback and leaves the default value
        /// null. The callback runs only on an actual change, so the initial null never calls
        /// InitImage.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(string), typeof(ImageButton), new PropertyMetadata(OnImageSourceChanged));

        /// <summary>
        /// Registered without metadata, so its value stays null until InitImage assigns a URI.
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
     DependencyProperty.Register("Image", typeof(string), typeof(ImageButton));


        public ICommand SelectedCommand
        {
            get { return (ICommand)GetValue(SelectedCommandProperty); }
            set { SetValue(SelectedCommandProperty, value); }
        }

        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
        private static void OnImageSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (ImageButton)d;
            button.InitImage();
        }

        private void InitImage()
        {
            // An empty or unknown key leaves Image untouched, so it keeps the previous icon's URI
            // instead of clearing it. For example, "🍎" sets Image to the .../🍎@2x.png URI, while
            // "abc" changes nothing.
            if (!string.IsNullOrEmpty(ImageSource) && Picture.ContainsKey(ImageSource))
            {
                this.Image = Picture[ImageSource];
            }
        }
        public ImageButton()
        {
            InitializeComponent();
        }

        private void root_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SelectedCommand?.Execute(this);
            // Marking the event handled stops MouseDown from bubbling up, so an ancestor with its
            // own mouse handler does not react as well.
            e.Handled = true;
        }
    }
}
