/*
 * Edits one receipt template module, TemplateModel, and reports each change to its owner through
 * SelectedCommand. Assigning TemplateModel runs OnTemplate, which sets the Required flags and
 * HasSize, and sets which editor parts are visible. For the welcome module, OnTemplate seeds Phone
 * and ModelContent from the model's blocks. For the QR remark module, it seeds QRCodeRemark or
 * hides the whole control. Phone, ModelContent and QRCodeRemark each have a callback that writes
 * the value back into the model or a block before raising SelectedCommand. Those callbacks, and
 * the command handlers, read TemplateModel, so it must be set first. CheckedCommand fires once
 * when an enabled module is first selected.
 */
using Cashier.Common.Global;
using Prism.Commands;
using Prism.Regions;
using Printer.Main.Extensions;
using Printer.Main.Template.Models;
using Shared.Language.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Printer.Core.Enums;

namespace Printer.Template.Contorl
{
    /// <summary>
    /// 小票内容类
    /// </summary>
    public partial class SettingConfig : UserControl
    {
        #region 模板
        /// <summary>
        /// Position of the next preset greeting for Button_Click, wrapped back to 0 after the last
        /// entry.
        /// </summary>
        private int Index = 0;


        /// <summary>
        /// Starts collapsed. OnTemplate and UpdateVisibility later tie it to the module being
        /// checked and being the QR remark module.
        /// </summary>
        public static readonly DependencyProperty QRCodeRemarkVisibilityProperty =
        DependencyProperty.Register(nameof(QRCodeRemarkVisibility), typeof(Visibility), typeof(SettingConfig),
                        new PropertyMetadata(Visibility.Collapsed));

        public Visibility QRCodeRemarkVisibility
        {
            get => (Visibility)GetValue(QRCodeRemarkVisibilityProperty);
            set => SetValue(QRCodeRemarkVisibilityProperty, value);
        }

        public static readonly DependencyProperty QRCodeRemarkProperty =
        DependencyProperty.Register(nameof(QRCodeRemark), typeof(string), typeof(SettingConfig),
                        new PropertyMetadata(OnQRCodeRemark));

        /// <summary>
        /// Runs after every change of QRCodeRemark, including the one OnTemplate makes when it
        /// seeds the value.
        /// </summary>
        private static void OnQRCodeRemark(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SettingConfig).ChangedQRCodeRemark();
        }
        private void ChangedQRCodeRemark()
        {
            // Other modules ignore the remark, so the text is written into Content only for the QR
            // remark module.
            if (TemplateModel.Key.ToPrintKeyType() == PrintKeyType.QRCodeRemark)
            {
                TemplateModel.Content = QRCodeRemark;
                SelectedCommand?.Execute(null);
            }
        }
        public string QRCodeRemark
        {
            get => (string)GetValue(QRCodeRemarkProperty);
            set => SetValue(QRCodeRemarkProperty, value);
        }
        public static readonly DependencyProperty PhoneProperty =
        DependencyProperty.Register(nameof(Phone), typeof(string), typeof(SettingConfig),
                        new PropertyMetadata(OnPhone));
        /// <summary>
        /// Runs after every change of Phone, including the seeding in OnTemplate and the reset
        /// inside ChangedPhone itself.
        /// </summary>
        private static void OnPhone(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SettingConfig).ChangedPhone();
        }
        public string Phone
        {
            get => (string)GetValue(PhoneProperty);
            set => SetValue(PhoneProperty, value);
        }

        public static readonly DependencyProperty ModelContentProperty =
        DependencyProperty.Register(nameof(ModelContent), typeof(string), typeof(SettingConfig),
                        new PropertyMetadata(OnModelContent));
        /// <summary>
        /// Runs after every change of ModelContent, whether it comes from OnTemplate, the preset
        /// button or the bound editor.
        /// </summary>
        private static void OnModelContent(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SettingConfig).ChangedContent();
        }
        public string ModelContent
        {
            get => (string)GetValue(ModelContentProperty);
            set => SetValue(ModelContentProperty, value);
        }

        /// <summary>
        /// Four preset greetings that Button_Click cycles through, built once per control instance.
        /// </summary>
        private List<string> WelcomeList = new List<string>
        {
             LocalizationHelper.GetStringByValue("多谢惠顾，欢迎下次再来！", "zh-CN"),
             LocalizationHelper.GetStringByValue("谢谢您的支持，期待下次见面！", "zh-CN"),
             LocalizationHelper.GetStringByValue("感谢选择我们，祝您一天好心情！", "zh-CN"),
             LocalizationHelper.GetStringByValue("欢迎再次光临！", "zh-CN")
        };
        #endregion

        #region 刻度配置
        /// <summary>
        /// Options for the trace code settings: lengths 1 to 9 and start positions 0 to 8, because
        /// Enumerable.Range(0, 9) yields nine values starting at 0.
        /// </summary>
        public List<int> TraceLengthList { get; } = Enumerable.Range(1, 9).ToList();
        public List<int> TraceStartList { get; } = Enumerable.Range(0, 9).ToList();
        #endregion

        #region Prism依赖注入
        public static readonly DependencyProperty TRegionManagerProperty =
            DependencyProperty.Register(
                "TRegionManager",
                typeof(IRegionManager),
                typeof(SettingConfig),
                new PropertyMetadata());

        public IRegionManager TRegionManager
        {
            get => (IRegionManager)GetValue(TRegionManagerProperty);
            set => SetValue(TRegionManagerProperty, value);
        }

        /// <summary>
        /// Assigned in the constructor to a command that runs OpenMethod with the toggle value.
        /// </summary>
        public static readonly DependencyProperty OpenCommandProperty =
            DependencyProperty.Register(
                "OpenCommand",
                typeof(ICommand),
                typeof(SettingConfig),
                new PropertyMetadata(null));

        public ICommand OpenCommand
        {
            get => (ICommand)GetValue(OpenCommandProperty);
            set => SetValue(OpenCommandProperty, value);
        }

        public static readonly DependencyProperty FontSizeChangedProperty =
            DependencyProperty.Register(
                "FontSizeChanged",
                typeof(ICommand),
                typeof(SettingConfig),
                new PropertyMetadata(null));

        public ICommand FontSizeChanged
        {
            get => (ICommand)GetValue(FontSizeChangedProperty);
            set => SetValue(FontSizeChangedProperty, value);
        }

        /// <summary>
        /// Supplied by the owner and invoked with null after every edit. While unset, the
        /// null-conditional calls do nothing.
        /// </summary>
        public static readonly DependencyProperty SelectedCommandProperty =
            DependencyProperty.Register(
                "SelectedCommand",
                typeof(ICommand),
                typeof(SettingConfig));

        public ICommand SelectedCommand
        {
            get => (ICommand)GetValue(SelectedCommandProperty);
            set => SetValue(SelectedCommandProperty, value);
        }

        /// <summary>
        /// Invoked with the module itself when a module that is enabled but not yet selected gets
        /// selected.
        /// </summary>
        public static readonly DependencyProperty CheckedCommandProperty =
            DependencyProperty.Register(
                "CheckedCommand",
                typeof(ICommand),
                typeof(SettingConfig));

        public ICommand CheckedCommand
        {
            get => (ICommand)GetValue(CheckedCommandProperty);
            set => SetValue(CheckedCommandProperty, value);
        }

        public static readonly DependencyProperty TemplateModelProperty =
            DependencyProperty.Register(
                "TemplateModel",
                typeof(TemplateData),
                typeof(SettingConfig), new PropertyMetadata(OnTemplate));

        public TemplateData TemplateModel
        {
            get => (TemplateData)GetValue(TemplateModelProperty);
            set => SetValue(TemplateModelProperty, value);
        }

        /// <summary>
        /// Runs on every TemplateModel assignment and derives all per-module flags from the module
        /// key. Each step below overwrites values, so reassigning the same kind of module gives the
        /// same result.
        /// </summary>
        private static void OnTemplate(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as SettingConfig;
            var key = control.TemplateModel.Key.ToPrintKeyType();
            if (key == PrintKeyType.StoreWelcome)
            {
                // Takes Content from the first StoreMobile block and the first CustomContent block
                // of the welcome module.
                var phone = control.TemplateModel.Blocks.FirstOrDefault(a => a.Key.ToPrintKeyType() == PrintKeyType.StoreMobile).Content;
                var content = control.TemplateModel.Blocks.FirstOrDefault(a => a.Key.ToPrintKeyType() == PrintKeyType.CustomContent).Content;
                // Empty content falls back to the first preset greeting, and an empty phone falls
                // back to the global store number. Both assignments raise their callbacks, which
                // write the values back into the blocks and raise SelectedCommand.
                control.ModelContent = string.IsNullOrEmpty(content) ? LocalizationHelper.GetStringByValue ("多谢惠顾，欢迎下次再来！", "zh-CN") : content;
                control.Phone = string.IsNullOrEmpty(phone) ? Global.StoreMobile : phone;
            }

            // The logo, ShuffleFileStream and QR remark modules get HasSize false, and all others
            // get true.
            if ((key == PrintKeyType.StoreLogo || key == PrintKeyType.ShuffleFileStream || key == PrintKeyType.QRCodeRemark))
            {
                control.TemplateModel.HasSize = false;
            }
            else
            {
                control.TemplateModel.HasSize = true;
            }

            // Modules and blocks whose key is in this set become optional, and every other module
            // and block becomes required.
            var keys = new HashSet<PrintKeyType>
            {
            PrintKeyType.SubHeader,
            PrintKeyType.MemberInfo,
            PrintKeyType.TraceCode,
            PrintKeyType.DishimgDataText ,
            PrintKeyType.Remark
            };
            control.TemplateModel.Required = !keys.Contains(key);
            if (control.TemplateModel.Blocks is not null)
            {
                foreach (var item in control.TemplateModel.Blocks)
                {
                    var keyType = item.Key.ToPrintKeyType();
                    if (keys.Contains(keyType))
                    {
                        item.Required = false;
                    }
                    else
                    {
                        item.Required = true;
                    }
                }
            }
            // The image message shows only for logo and ShuffleFileStream. The font size message
            // shows only for Header and StoreName. The size section is the inverse of its key set:
            // it is hidden for logo and ShuffleFileStream and shown otherwise.
            control.ImageMessgaeVisibility = (control.ImageVisibleKeys.Contains(key)) ? Visibility.Visible : Visibility.Collapsed;
            control.FontSizeMessgaeVisibility = (control.FontSizeVisibleKeys.Contains(key)) ? Visibility.Visible : Visibility.Collapsed;
            control.HasSizeVisibility = (control.HasSizeVisibleKeys.Contains(key)) ? Visibility.Collapsed : Visibility.Visible;
            if (key == PrintKeyType.QRCodeRemark)
            {
                // Without a global shuffle code, the whole control is collapsed and the remark is
                // not seeded.
                if (string.IsNullOrEmpty(Global.ShuffleCode))
                {
                    control.Visibility = Visibility.Collapsed;
                    return;
                }
                else
                {
                    // An empty Content falls back to the default remark text. Setting QRCodeRemark
                    // then writes that text back into Content through ChangedQRCodeRemark.
                    control.QRCodeRemark = string.IsNullOrEmpty(control.TemplateModel.Content) ? LocalizationHelper.GetStringByValue("可扫描二维码进入线上点单小程序", "zh-CN") : control.TemplateModel.Content;
                    control.QRCodeRemarkVisibility = control.TemplateModel.Checked ?  Visibility.Visible : Visibility.Collapsed;
                }
            }

        }

        public static readonly DependencyProperty TemplateFieldsVisibilityProperty =
            DependencyProperty.Register(
                "TemplateFieldsVisibility",
                typeof(Visibility),
                typeof(SettingConfig),
                new PropertyMetadata(Visibility.Collapsed));

        public Visibility TemplateFieldsVisibility
        {
            get => (Visibility)GetValue(TemplateFieldsVisibilityProperty);
            set => SetValue(TemplateFieldsVisibilityProperty, value);
        }
        /// <summary>
        /// The fields border needs the module to be checked and to have at least one block. The QR
        /// remark border needs the module to be checked and to be the QR remark module.
        /// </summary>
        private void UpdateVisibility()
        {
            if (TemplateModel == null)
            {
                TemplateFieldsVisibility = Visibility.Collapsed;
                return;
            }

            // 原来的 Border 显示
            var show = TemplateModel.Checked &&
                       TemplateModel.Blocks is { Count: > 0 };

            TemplateFieldsVisibility = show ? Visibility.Visible : Visibility.Collapsed;

            // 新 Border 显示
            var showNew = TemplateModel.Checked &&  TemplateModel.Key.ToPrintKeyType() == PrintKeyType.QRCodeRemark;

            QRCodeRemarkVisibility = showNew ? Visibility.Visible : Visibility.Collapsed;
        }




        public static readonly DependencyProperty ImageMessgaeVisibilityProperty =
        DependencyProperty.Register(
        "ImageMessgaeVisibility",
        typeof(Visibility),
        typeof(SettingConfig),
        new PropertyMetadata(Visibility.Collapsed));

        public Visibility ImageMessgaeVisibility
        {
            get => (Visibility)GetValue(ImageMessgaeVisibilityProperty);
            set => SetValue(ImageMessgaeVisibilityProperty, value);
        }
        /// <summary>
        /// Keys whose editor shows the image message.
        /// </summary>
        private HashSet<PrintKeyType> ImageVisibleKeys = new HashSet<PrintKeyType>
            {
            PrintKeyType.StoreLogo,
            PrintKeyType.ShuffleFileStream,
            };

        public static readonly DependencyProperty FontSizeMessgaeVisibilityProperty =
            DependencyProperty.Register(
                "FontSizeMessgaeVisibility",
                typeof(Visibility),
                typeof(SettingConfig),
                new PropertyMetadata(Visibility.Collapsed));

        public Visibility FontSizeMessgaeVisibility
        {
            get => (Visibility)GetValue(FontSizeMessgaeVisibilityProperty);
            set => SetValue(FontSizeMessgaeVisibilityProperty, value);
        }
        /// <summary>
        /// Keys whose editor shows the font size message.
        /// </summary>
        private HashSet<PrintKeyType> FontSizeVisibleKeys = new HashSet<PrintKeyType>
            {
            PrintKeyType.Header,
            PrintKeyType.StoreName
            };


        public static readonly DependencyProperty HasSizeVisibilityProperty =
            DependencyProperty.Register(
                "HasSizeVisibility",
                typeof(Visibility),
                typeof(SettingConfig),
                new PropertyMetadata (Visibility.Collapsed));

        public Visibility HasSizeVisibility
        {
            get => (Visibility)GetValue(HasSizeVisibilityProperty);
            set => SetValue(HasSizeVisibilityProperty, value);
        }
        /// <summary>
        /// Keys whose editor hides the size section; HasSizeVisibility is Collapsed for these.
        /// </summary>
        private HashSet<PrintKeyType> HasSizeVisibleKeys = new HashSet<PrintKeyType>
        {
            PrintKeyType.StoreLogo,
            PrintKeyType.ShuffleFileStream

        };
        #endregion

        public SettingConfig()
        {
            InitializeComponent();
            // The commands are created after InitializeComponent.
            FontSizeChanged = new DelegateCommand<object>(FontSizeChangedMethod);
            OpenCommand = new DelegateCommand<object>(OpenMethod);
        }

        private void FontSizeChangedMethod(object size)
        {
            // The incoming size goes through ToInt before it is stored on the module's font style,
            // and the owner is notified afterwards.
            TemplateModel.FontStyle.FontSize = size.ToInt();
            SelectedCommand?.Execute(null);
        }
        private void OpenMethod(object value)
        {
            // The toggle value goes through ToBoolean with false as its fallback. Visibility is
            // updated before SelectedCommand, so the owner sees the new state.
            TemplateModel.Checked = value.ToBoolean(false);
            UpdateVisibility();
            SelectedCommand?.Execute(null);
        }

        private void ChangedPhone()
        {
            if (TemplateModel.Key.ToPrintKeyType() == PrintKeyType.StoreWelcome)
            {
                // A phone longer than 11 characters, or one that ToLong turns into 0 (null too), is
                // replaced by the previous number kept in the StoreMobile block. That reassignment
                // calls this method again. The loop stops because setting an unchanged value raises
                // no callback.
                if (Phone?.Length > 11 || Phone.ToLong() == 0)
                {
                    Phone = TemplateModel.Blocks.FirstOrDefault(a => a.Key.ToPrintKeyType() == PrintKeyType.StoreMobile)?.Content;
                    return;
                }
                else
                {
                    // A number of at most 11 characters that ToLong turns into a non-zero value is
                    // stored only in the first StoreMobile block.
                    foreach (var item in TemplateModel.Blocks)
                    {
                        if (item.Key.ToPrintKeyType() == PrintKeyType.StoreMobile)
                        {
                            item.Content = Phone;
                            SelectedCommand?.Execute(null);
                            break;
                        }
                    }
                }
            }
        }
        private void ChangedContent()
        {
            // Only the welcome module keeps its greeting in a CustomContent block, and only the
            // first such block is updated.
            if (TemplateModel.Key.ToPrintKeyType() == PrintKeyType.StoreWelcome)
            {
                foreach (var item in TemplateModel.Blocks)
                {
                    if (item.Key.ToPrintKeyType() == PrintKeyType.CustomContent)
                    {
                        item.Content = ModelContent;
                        SelectedCommand?.Execute(null);
                        break;
                    }
                }
            }
        }
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The wrap is checked before reading, so with four greetings clicks show entries 0, 1,
            // 2, 3, 0 and so on. Setting ModelContent then stores the text through ChangedContent.
            if (Index >= WelcomeList.Count)
            {
                Index = 0;
            }
            ModelContent = WelcomeList[Index];
            Index++;
        }



        private void border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // 如果模块已开启但尚未选中，才执行选中回调
            if (TemplateModel.Checked && !TemplateModel.IsChecked)
            {
                // IsChecked is set before CheckedCommand runs, so later clicks on the same module
                // do not fire it again.
                TemplateModel.IsChecked = true;
                CheckedCommand?.Execute(TemplateModel);
            }

        }

        private void CheckBox_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The refresh is queued at Render priority, so it runs after this handler and the
            // pending binding updates. It then re-reads the visibility bindings of the three
            // borders.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                RefreshVisibilityBinding(nameof(RemarkBorder));
                RefreshVisibilityBinding(nameof(StorePhoneBorder));
                RefreshVisibilityBinding("TraceBorder");
            }), System.Windows.Threading.DispatcherPriority.Render);

            // 如果模块已开启但尚未选中，才执行选中回调
            if (TemplateModel.Checked && !TemplateModel.IsChecked)
            {

                TemplateModel.IsChecked = true;
                CheckedCommand?.Execute(TemplateModel);
            }
            else
            {
                SelectedCommand?.Execute(null);
            }
        }

        /// <summary>
        /// Looks the element up by name in the control's name scope. A missing name or an element
        /// that is not a Border is ignored, and UpdateTarget re-reads the bound source value.
        /// </summary>
        private void RefreshVisibilityBinding(string elementName)
        {
            if (FindName(elementName) is Border border)
            {
                var expression = BindingOperations.GetBindingExpression(
                    border, UIElement.VisibilityProperty);
                expression?.UpdateTarget();
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes that arrive while no module is bound are ignored, and all others
            // only notify the owner.
            if (TemplateModel is null)
            {
                return;
            }

            SelectedCommand?.Execute(null);

        }
    }
}
