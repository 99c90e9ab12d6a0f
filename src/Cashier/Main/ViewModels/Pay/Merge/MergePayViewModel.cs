/*
 * Splits one receivable amount across two or three payment-mode blocks and submits the split.
 * OnNavigatedTo reads the amount and member data from navigation parameters. InitPayButton then
 * builds one radio button per mode and the starting blocks. Typing in a block goes through
 * MergePayBlock_TextChanged, which validates, fills another block via AutoCalculate, and updates
 * the remainder and button status in SetRemainingAmount. Choosing a button assigns its mode to the
 * checked block, and MergePayBlock_Selected keeps the buttons in step with the block that gained
 * focus. InputEnterCmd checks the split with CheckPayType, then pays offline, opens a scan, wap or
 * pending view with a MergePayContext, or runs IExecuteMergePay directly.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Cashier.Business;
using Cashier.Business.Context;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Interfaces;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Pay.Home;
using Cashier.Main.Views.Pay.Merge;
using Cashier.Main.Views.Pay.Scan;
using Cashier.Main.Views.Pay.Wap;
using Cashier.Model.DbEntity;
using Cashier.Model.Pay;
using Cashier.Model.Pay.Item;
using Cashier.Model.Pay.New;
using Cashier.Service.Sys;
using Cashier.UI.Controls;
using Cashier.UI.Controls.Pay;
using Cashier.UI.Controls.Pay.Merge;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Member.Share.Models;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using DecimalExtensions = System.DecimalExtensions;
using ValidatorHelper = Cashier.UIPro.Controls.ValidatorHelper;

namespace Cashier.Main.ViewModels.Pay.Merge
{
    /// <summary>
    /// Drives the combined payment screen in the "MaskHost" region. The blocks in MergePayTypePanel
    /// are the state: each block's Tag holds its SymeDorPayMode, null for a placeholder, and
    /// InputMoney holds its share of _receivableMoney.
    /// </summary>
    public class MergePayViewModel : MiveDorViewModelBase, INavigationAware
    {
        /// <summary>
        /// Backing field for QRCodeImage; the setter returns early when the same image is assigned,
        /// so no change notification is raised.
        /// </summary>
        private BitmapImage _qrCodeImage;

        public BitmapImage QRCodeImage
        {
            get => _qrCodeImage;
            set
            {
                if (Equals(_qrCodeImage, value))
                {
                    return;
                }

                SetProperty(ref _qrCodeImage, value);
            }
        }
        /// <summary>
        /// Mirrors _receivableMoney for binding. OnNavigatedTo sets it, and InitPayButton subtracts
        /// the member amount from it to size the scan block.
        /// </summary>
        private decimal mergeAmountReceivable;

        public decimal MergeAmountReceivable
        {
            get => mergeAmountReceivable;
            set
            {
                if (Equals(mergeAmountReceivable, value))
                {
                    return;
                }

                SetProperty(ref mergeAmountReceivable, value);
            }
        }


        private readonly IRegionManager _regionManager;
        private readonly NavManager _navManager;
        private PayHomeViewModel _payHomeViewModel;
        private MergePayContext _mergePayContext;
        /// <summary>
        /// Distance in device-independent units that one left or right click moves the block strip
        /// from its current offset.
        /// </summary>
        private const int ScrollOffset = 200;
        private readonly DispatcherTimer _animationTimer;
        /// <summary>
        /// Animation state shared by StartScrollAnimation, which writes it, and OnAnimationTick,
        /// which reads it on every rendered frame.
        /// </summary>
        private double _animationStart;
        private double _animationEnd;
        private double _animationDuration;
        private DateTime _animationStartTime;

        /// <summary>
        /// Set in OnNavigatedTo; every layout, block and validation method reads its panels, so
        /// OnNavigatedTo must run before any of them.
        /// </summary>
        private Views.Pay.Merge.MergePayView _view;
        private IContainerProvider _containerProvider;
        private readonly IExecuteMergePay _executeMergePay;
        /// <summary>
        /// Four 132-wide buttons with three 9-unit gaps fill exactly this width: 4 × 132 + 3 × 9 =
        /// 555.
        /// </summary>
        private const double SingleRowMaxWidth = 555d;
        private DelegateCommand<ScrollViewer> leftClickCmd;
        /// <summary>
        /// The view passes the ScrollViewer to move as the command parameter, so the view model
        /// holds no fixed reference to it.
        /// </summary>
        public DelegateCommand<ScrollViewer> LeftClickCmd { get => leftClickCmd; private set { if (Equals(leftClickCmd, value)) { return; } leftClickCmd = value; OnPropertyChanged(nameof(LeftClickCmd)); } }

        private DelegateCommand<ScrollViewer> rightClickCmd;
        public DelegateCommand<ScrollViewer> RightClickCmd { get => rightClickCmd; private set { if (Equals(rightClickCmd, value)) { return; } rightClickCmd = value; OnPropertyChanged(nameof(RightClickCmd)); } }

        /// <summary>
        /// These three commands are created lazily on first read and then reused, so bindings
        /// always see the same instances.
        /// </summary>
        public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(PerformCloseCmd));
        public DelegateCommand<MergePayBlock> ClearCmd => clearCmd ?? (clearCmd = new DelegateCommand<MergePayBlock>(PerformClearCmd));
        public ICommand AddPayTypeCmd => addPayTypeCmd ?? (addPayTypeCmd = new DelegateCommand(PerformAddPayTypeCmd));
        private DelegateCommand closeCmd;
        private DelegateCommand<MergePayBlock> clearCmd;
        private DelegateCommand addPayTypeCmd;

        /// <summary>
        /// 构造
        /// </summary>
        public MergePayViewModel(IRegionManager regionManager, IContainerProvider containerProvider,
            PayHomeViewModel payHomeViewModel, PayCommandManager commandManager, IExecuteMergePay executeMergePay, NavManager navManager, MemberViewModel memberViewModel) : base(regionManager)
        {
            _regionManager = regionManager;
            _containerProvider = containerProvider;
            _payHomeViewModel = payHomeViewModel;
            _commandManager = commandManager;
            _navManager = navManager;
            _executeMergePay = executeMergePay;
            this._memberViewModel = memberViewModel;
            // The scroll commands are created eagerly here, while the other commands wait until
            // their first read.
            LeftClickCmd = new DelegateCommand<ScrollViewer>(ScrollLeft);
            RightClickCmd = new DelegateCommand<ScrollViewer>(ScrollRight);
        }

        /// <summary>
        /// Last viewer handed to a scroll command; OnAnimationTick moves this one, not the one
        /// captured when the animation started.
        /// </summary>
        private ScrollViewer _scrollViewer;

        private void ScrollLeft(ScrollViewer scrollViewer)
        {
            _scrollViewer = scrollViewer;
            if (scrollViewer is not null)
            {
                // The target is measured from the offset at the moment of the click, so a click
                // during a running animation restarts from the point reached so far.
                StartScrollAnimation(scrollViewer, scrollViewer.HorizontalOffset - ScrollOffset);
            }
        }

        private void ScrollRight(ScrollViewer scrollViewer)
        {
            _scrollViewer = scrollViewer;
            if (scrollViewer is not null)
            {
                StartScrollAnimation(scrollViewer, scrollViewer.HorizontalOffset + ScrollOffset);
            }
        }

        // 开始滚动动画
        private void StartScrollAnimation(ScrollViewer scrollViewer, double toValue)
        {
            // Records start, end, a 300 ms duration and the start time, then lets OnAnimationTick
            // interpolate between start and end on each frame.
            _animationStart = scrollViewer.HorizontalOffset;
            _animationEnd = toValue;
            _animationDuration = 300; // 动画持续300 毫秒
            _animationStartTime = DateTime.Now;
            // CompositionTarget.Rendering fires once per rendered frame. The handler stays
            // attached until OnAnimationTick sees progress reach 1.
            CompositionTarget.Rendering += OnAnimationTick;
        }

        // 每次渲染时更新滚动视图的水平偏移量
        private void OnAnimationTick(object? sender, EventArgs e)
        {
            if (_scrollViewer is null)
                return;
            // Progress is elapsed time over duration, capped at 1. For example, 150 ms into 300 ms
            // gives 0.5; ease-out quadratic maps that to 0.75, so scrolling from 0 to 200 sets the
            // offset to 150.
            double elapsed = (DateTime.Now - _animationStartTime).TotalMilliseconds;
            double progress = Math.Min(elapsed / _animationDuration, 1);
            double newOffset = _animationStart + (_animationEnd - _animationStart) * new QuadraticEase { EasingMode = EasingMode.EaseOut }.Ease(progress);
            _scrollViewer.ScrollToHorizontalOffset(newOffset);

            // Detaching at progress 1 ends the per-frame updates, leaving the viewer at exactly
            // _animationEnd.
            if (progress >= 1)
            {
                CompositionTarget.Rendering -= OnAnimationTick;
            }
        }

        /// <summary>
        /// Used for up to four buttons. Only the first button has no left gap, and side columns 0
        /// and 2 of grid_type collapse to zero width.
        /// </summary>
        private void SetSingleRowLayout(
    WrapPanel warpPanel,
    IList<RadioButton> buttons)
        {
            warpPanel.Width = SingleRowMaxWidth;
            buttons[0].Margin = new Thickness(0);

            for (int i = 1; i < buttons.Count; i++)
            {
                buttons[i].Margin = new Thickness(9, 0, 0, 0);
            }

            _view.grid_type.ColumnDefinitions[0].Width = new GridLength(0);
            _view.grid_type.ColumnDefinitions[2].Width = new GridLength(0);
        }
        /// <summary>
        /// The panel width is sized to fit exactly firstRowCount buttons, so the wrap panel breaks
        /// there. With 9 buttons and firstRowCount 5 the width is 5 × 132 + 4 × 9 = 696, and the
        /// second row holds 4.
        /// </summary>
        private void SetDoubleRowLayout(
    WrapPanel warpPanel,
    IList<RadioButton> buttons,
    int buttonCount,
    int firstRowCount)
        {
            int secondRowCount = buttonCount - firstRowCount;
            warpPanel.Width = firstRowCount * buttons[0].Width + 9 * (firstRowCount - 1);

            // Up to eight buttons fit without the side columns; larger sets get 16-unit columns on
            // both sides.
            if (buttonCount <= 8)
            {
                _view.grid_type.ColumnDefinitions[0].Width = new GridLength(0);
                _view.grid_type.ColumnDefinitions[2].Width = new GridLength(0);
            }
            else
            {
                _view.grid_type.ColumnDefinitions[0].Width = new GridLength(16);
                _view.grid_type.ColumnDefinitions[2].Width = new GridLength(16);
            }


            for (int i = 0; i < buttonCount; i++)
            {
                // Within each row only the first button gets a zero left margin; the others get 9.
                // Second-row buttons also get an 8-unit top margin, which separates the rows.
                if (i < firstRowCount)
                {
                    // 第一行按钮
                    buttons[i].Margin = (i % firstRowCount == 0)
                        ? new Thickness(0)
                        : new Thickness(9, 0, 0, 0);
                }
                else
                {
                    // 第二行按钮
                    buttons[i].Margin = ((i - firstRowCount) % secondRowCount == 0)
                        ? new Thickness(0, 8, 0, 0)
                        : new Thickness(9, 8, 0, 0);
                }

            }

        }



        /// <summary>
        /// 获取支付方式显示名称
        /// </summary>
        /// <param name="posPayMode">支付方式模型</param>
        /// <returns>
        /// 支付方式显示名称：
        /// 1. 优先返回枚举映射后的系统默认名称
        /// 2. 若为自定义支付方式，返回数据库中的配置名称(PmName属性)
        /// 3. 若名称为空则返回"未知支付方式"
        /// </returns>
        /// <exception cref="ArgumentNullException">当posPayMode参数为null时抛出</exception>
        public static string GetPayModeDisplayName(SymeDorPayMode posPayMode)
        {
            if (posPayMode == null)
                throw new ArgumentNullException(nameof(posPayMode), "支付方式实体不能为null");

            // 精确匹配系统预定义支付方式
            switch (posPayMode.PmSign)
            {
                // Sign codes "01" to "05" map to the shared localized strings; any other sign
                // falls through to the configured name.
                case "01":
                    return Shared.Language.Strings.Strings.扫码支付;
                case "02":
                    return Shared.Language.Strings.Strings.现金支付;
                case "03":
                    return Shared.Language.Strings.Strings.会员支付;
                case "04":
                    return Shared.Language.Strings.Strings.离线码支付;
                case "05": //组合支付
                    return Shared.Language.Strings.Strings.组合支付;

            }
            // 自定义支付方式：显示数据库配置的名称
            return posPayMode.PmName ?? "未知支付方式";
        }

        /// <summary>
        /// Rebuilds the button row and the block panel from the configured modes. Each button
        /// carries its mode in Tag, and the blocks later read and compare those same objects.
        /// </summary>
        private void InitPayButton()
        {

            var warpPanel = _view.ButtonWrapPanel;
            warpPanel.Children.Clear();
            // Modes of type Merge, QrCode and 挂账 never get a button here.
            List<SymeDorPayMode> posPayModes = (_containerProvider.Resolve<PayConfigService>().GetAllPayMasterList()).FindAll(b => StringExtensions.PmsignToPaymentType(b.PmSign) != PmSignType.Merge && StringExtensions.PmsignToPaymentType(b.PmSign) != PmSignType.QrCode && StringExtensions.PmsignToPaymentType(b.PmSign) != PmSignType.挂账 );
            // The Cash mode is moved to index 0 and the 銀聯掃碼 mode is dropped, so Cash becomes the
            // first, pre-checked button.
            SymeDorPayMode firstPayMode = posPayModes.FirstOrDefault(p => StringExtensions.PmsignToPaymentType(p.PmSign) == PmSignType.Cash);
            SymeDorPayMode excludedPayMode = posPayModes.FirstOrDefault(p => StringExtensions.PmsignToPaymentType(p.PmSign) == PmSignType.銀聯掃碼);
            posPayModes.Remove(excludedPayMode);
            posPayModes.Remove(firstPayMode);
            posPayModes.Insert(0, firstPayMode);
            for (int i = 0; i < posPayModes.Count; i++)
            {
                var button = new RadioButton();
                button.Content = GetPayModeDisplayName(posPayModes[i]);
                button.Width = 132;
                button.Height = 52;
                button.Tag = posPayModes[i];
                button.FontSize = 18;
                button.Style = (Style)_view.FindResource("CheckedButtonStyle");
                var rbtn = button;
                //非中文环境时缩小字号
                if (!(WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture.Name == "zh-CN" || WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture.Name == "zh-HK"))
                {
                    rbtn.FontSize = 10;
                }
                // The first button is checked before the Checked handler is attached, so this
                // initial check does not run RadioBtnCheckedEvent.
                if (i == 0)
                    rbtn.IsChecked = true;
                rbtn.Checked += RadioBtnCheckedEvent;
                warpPanel.Children.Add(rbtn);

            }

            IList<RadioButton> buttons = warpPanel.Children.OfType<RadioButton>().ToList();
            int buttonCount = buttons.Count;
            // Layout by count: up to 4 buttons use one row; 5 to 8 put 4 in the first row; more
            // split evenly, rounding up the first row. For example, 9 gives 5 and 4, and 10 gives
            // 5 and 5.
            if (buttonCount <= 4)
            {
                SetSingleRowLayout(warpPanel, buttons);
            }
            else if (buttonCount <= 8)
            {
                SetDoubleRowLayout(warpPanel, buttons, buttonCount, 4);
            }
            else
            {
                SetDoubleRowLayout(warpPanel, buttons, buttonCount, (buttonCount + 1) / 2);
            }



            _view.MergePayTypePanel.Children.Clear();
            // When a member amount was passed, the scan block takes the rest and comes first. For
            // example, receivable 100 and member 30 give scan 70 and member 30. The amounts are
            // written onto the same objects the buttons hold in Tag.
            if (_memberAmount > 0)
            {
                var memberPayMode = posPayModes.FirstOrDefault(p => StringExtensions.PmsignToPaymentType(p.PmSign) == PmSignType.Member);
                memberPayMode.InputMoney = _memberAmount;

                var scanPayMode = posPayModes.FirstOrDefault(p => StringExtensions.PmsignToPaymentType(p.PmSign) == PmSignType.Scan);

                scanPayMode.InputMoney = MergeAmountReceivable - _memberAmount;
                AddPayTypeBlock(scanPayMode);
                AddPayTypeBlock(memberPayMode);
            }
            else
            {
                // Without a member amount the panel starts with a Cash block and a Scan block.
                // AddPayTypeBlock fills in only positive amounts.
                var cashPayMode = posPayModes.FirstOrDefault(p => StringExtensions.PmsignToPaymentType(p.PmSign) == PmSignType.Cash);
                var scanPayMode = posPayModes.FirstOrDefault(p => StringExtensions.PmsignToPaymentType(p.PmSign) == PmSignType.Scan);
                AddPayTypeBlock(cashPayMode);
                AddPayTypeBlock(scanPayMode);
            }

            // The add tile always goes after the blocks, which is why other code filters the
            // panel's children with OfType.
            AddButton();
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            // Snapshots the remainder and each block's mode and amount. Adapt builds a new
            // SymeDorPayMode, so later edits to the live Tag leave the snapshot alone. Placeholder
            // blocks keep only their title, as PmName.
            _saveDataModel = new SaveDataModel();
            // The snapshot replaces any earlier one in _saveDataModel on each call; CheckMeber
            // calls this just before closing the mask to log a member in.
            _saveDataModel.SavedRemainingAmount = RemainingAmount;
            _saveDataModel.MergePayBlocks = new List<MergePayBlock>();
            foreach (var block in _view.MergePayTypePanel.Children.OfType<MergePayBlock>().ToList())
            {
                MergePayBlock newPayBlock = new();
                if (block.Tag != null)
                {
                    newPayBlock.Tag = Mapster.TypeAdapter.Adapt<SymeDorPayMode>(block.Tag as SymeDorPayMode);
                }
                else
                {
                    newPayBlock.Tag = new SymeDorPayMode() { PmName = block.Title };
                }
                newPayBlock.InputMoney = block.InputMoney;
                newPayBlock.IsChecked = block.IsChecked;
                _saveDataModel.MergePayBlocks.Add(newPayBlock);

            }
        }



        /// <summary>
        /// Caps a display name at length characters and adds "...". For example, a 15-character
        /// name with length 12 keeps its first 12 characters plus "...".
        /// </summary>
        private string SubName(string payName, int length)
        {
            string showName = payName;
            if (showName.Length > length)
            {
                showName = payName.Substring(0, length) + "...";
            }

            return showName;
        }

        /// <summary>
        /// Runs when the user checks a mode button. It assigns that mode to the currently checked
        /// block, unless a rule below rejects the choice and unchecks the button.
        /// </summary>
        private void RadioBtnCheckedEvent(object sender, RoutedEventArgs e)
        {
            var btn = sender as RadioButton;
            if (btn == null) return;
            var miveDorPosPayMode = btn.Tag as SymeDorPayMode;
            if (miveDorPosPayMode == null)
            {
                btn.IsChecked = false;
                return;
            }

            var mergePayBlocks = _view.MergePayTypePanel.Children.OfType<MergePayBlock>()
                .ToList();
            // With no checked block there is nothing to assign to, so the button is unchecked and
            // SetFocus runs.
            if (!mergePayBlocks.Any(p => p.IsChecked))
            {
                btn.IsChecked = false;
                SetFocus();
                return;
            }


            //支付方式不允许重复
            if (mergePayBlocks.Any(b => !b.IsChecked && b.Tag is SymeDorPayMode && ((SymeDorPayMode)b.Tag).PmSign == miveDorPosPayMode.PmSign))
            {
                btn.IsChecked = false;
                ResetRadioChecked();
                Toast.Show("支付方式不可重复", IconTypeEnum.Error);
                SetFocus();
                return;
            }

            var payType = StringExtensions.PmsignToPaymentType(miveDorPosPayMode.PmSign);
            // 检查扫码支付和碰一碰冲突
            if (payType == PmSignType.Scan || payType == PmSignType.N7)
            {
                PmSignType conflictingMethod = payType == PmSignType.Scan ? PmSignType.N7 : PmSignType.Scan;
                if (mergePayBlocks.Any(item => !item.IsChecked &&
                    item.Tag is SymeDorPayMode p &&
                    StringExtensions.PmsignToPaymentType(p.PmSign) == conflictingMethod))
                {
                    Toast.Show("扫码支付和碰一碰不可同时使用", IconTypeEnum.Error);
                    btn.IsChecked = false;
                    ResetRadioChecked();
                    SetFocus();
                    return;
                }
            }

            // 检查扫码支付和离线码支付冲突
            if (payType == PmSignType.Scan || payType == PmSignType.QrCode)
            {
                PmSignType conflictingMethod = payType == PmSignType.Scan ? PmSignType.QrCode : PmSignType.Scan;
                if (mergePayBlocks.Any(item => !item.IsChecked &&
                    item.Tag is SymeDorPayMode p &&
                    StringExtensions.PmsignToPaymentType(p.PmSign) == conflictingMethod))
                {
                    Toast.Show("扫码支付和离线码支付不可同时使用", IconTypeEnum.Error);
                    btn.IsChecked = false;
                    ResetRadioChecked();
                    SetFocus();
                    return;
                }
            }

            // If the checked block already has this sign, nothing changes. This happens when
            // MergePayBlock_Selected re-checks the block's own button.
            if (!mergePayBlocks.Any(b => b.IsChecked && b.Tag is SymeDorPayMode && ((SymeDorPayMode)b.Tag).PmSign == miveDorPosPayMode.PmSign))
            {
                // PmName on the shared button Tag is overwritten with its zh-CN value before the
                // block takes it as its title.
                miveDorPosPayMode.PmName = Shared.Language.Helper.LocalizationHelper.GetStringByValue(miveDorPosPayMode.PmName, "zh-CN");
                UpdatePayBlock(miveDorPosPayMode);
            }
        }


        /// <summary>
        /// Comes from the "CashAmount" navigation parameter and is the total that all block amounts
        /// must reach exactly at submit time.
        /// </summary>
        private decimal _receivableMoney;
        /// <summary>
        /// Comes from the "MemberAmount" navigation parameter; a positive value makes InitPayButton
        /// start with a scan block and a member block, split in advance.
        /// </summary>
        private decimal _memberAmount;

        /// <summary>
        /// Checks the first button whose PosPayMode Pmsign equals that of the checked block, then
        /// stops. Buttons or blocks whose Tag is not a PosPayMode are skipped.
        /// </summary>
        private void ResetRadioChecked()
        {

            MergePayBlock payBlock = _view.MergePayTypePanel.Children.OfType<MergePayBlock>().FirstOrDefault(p => p.IsChecked);
            var btns = _view.ButtonWrapPanel.Children.OfType<RadioButton>().ToList();
            for (int i = 0; i < btns.Count; i++)
            {
                var btn = btns[i];
                var posPayMode = btn.Tag as PosPayMode;
                if (posPayMode == null) continue;
                var payBlockPayMode = payBlock.Tag as PosPayMode;
                if (payBlockPayMode == null) continue;
                if (posPayMode.Pmsign == payBlockPayMode.Pmsign)
                {
                    btn.IsChecked = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Writes a mode into a block, by default the checked one. The title is cut to 12
        /// characters, and a member block shows the balance formatted as "0.00" only when a member
        /// is loaded.
        /// </summary>
        private void UpdatePayBlock(SymeDorPayMode posPayMode, MergePayBlock mergePayBlock = null)
        {
            var isCurrentBlock = false;
            if (mergePayBlock == null)
            {
                mergePayBlock = _view.MergePayTypePanel.Children.OfType<MergePayBlock>().FirstOrDefault(p => p.IsChecked);
                isCurrentBlock = true;
            }
            mergePayBlock.Title = SubName(posPayMode.PmName, 12);
            mergePayBlock.ClearCmd = ClearCmd;
            mergePayBlock.CommandParameter = mergePayBlock;
            mergePayBlock.Tag = posPayMode;
            if (StringExtensions.PmsignToPaymentType(posPayMode.PmSign) == PmSignType.Member)
            {
                mergePayBlock.MemberBalance = "0";
                if (_memberInfo != null)
                {
                    mergePayBlock.MemberBalance = _memberInfo.balance.ToString("0.00");
                    mergePayBlock.MemberBalanceVis = true;
                }
            }
            else
            {
                mergePayBlock.MemberBalanceVis = false;
                mergePayBlock.MemberBalance = "0";
            }

            // Only when the checked block was updated does SetFocus run, so the button row follows
            // the new mode.
            if (isCurrentBlock)
            {
                SetFocus();
            }
        }



        /// <summary>
        /// Setting IsChecked to false and then true on the checked block makes its check-change
        /// logic run again, even though it was already checked.
        /// </summary>
        private void SetFocus()
        {
            var currentBlock = _view.MergePayTypePanel.Children.OfType<MergePayBlock>().FirstOrDefault(p => p.IsChecked);
            if (currentBlock != null)
            {
                currentBlock.IsChecked = false;
                currentBlock.IsChecked = true;
            }
        }

        /// <summary>
        /// A null mode creates a placeholder titled "请选择支付方式" with a null Tag. CheckPayType rejects
        /// such a block until the user picks a button.
        /// </summary>
        private void AddPayTypeBlock(SymeDorPayMode posPayMode)
        {
            var isAdd = false;
            if (posPayMode == null)
            {
                isAdd = true;
                posPayMode = new SymeDorPayMode() { PmName = "请选择支付方式" };
            }

            var mergePayBlock = new MergePayBlock();


            // Numbering counts all children. It is correct here because the add tile is either
            // added after the blocks or removed first, and UpdateNumber renumbers after an add.
            mergePayBlock.Number = _view.MergePayTypePanel.Children.Count + 1;
            mergePayBlock.Title = SubName(GetPayModeDisplayName(posPayMode), 12);
            mergePayBlock.Width = 225;
            mergePayBlock.Height = 156;
            // Only the first block has no left margin, which keeps the strip flush on the left.
            if (mergePayBlock.Number != 1)
            {
                mergePayBlock.Margin = new Thickness(8, 0, 0, 0);
            }

            mergePayBlock.ClearVis = false;
            mergePayBlock.MemberBalanceVis = false;
            mergePayBlock.ClearCmd = ClearCmd;
            mergePayBlock.MemberDetialCmd = _memberViewModel.ShowMemberBasicInfoCmd;
            mergePayBlock.CommandParameter = mergePayBlock;

            if (posPayMode.InputMoney > 0)
            {
                mergePayBlock.InputMoney = posPayMode.InputMoney.ToString();
            }
            // These subscriptions are removed in PerformClearCmd, so a removed block no longer
            // feeds amounts or selection into this view model.
            mergePayBlock.Selected += MergePayBlock_Selected;
            mergePayBlock.TextChanged += MergePayBlock_TextChanged;

            if (isAdd)
            {
                mergePayBlock.Tag = null;
                mergePayBlock.MemberBalanceVis = false;
                mergePayBlock.MemberBalance = "0";
            }
            else
            {
                mergePayBlock.Tag = posPayMode;
                // A member block shows the balance only when _memberInfo exists; otherwise its
                // balance text is "0".
                if (StringExtensions.PmsignToPaymentType(posPayMode.PmSign) == PmSignType.Member)
                {
                    if (_memberInfo != null)
                    {
                        mergePayBlock.MemberBalance = _memberInfo.balance.ToString();
                        mergePayBlock.MemberBalanceVis = true;
                    }
                    else
                        mergePayBlock.MemberBalance = "0";
                }
            }
            _view.MergePayTypePanel.Children.Add(mergePayBlock);
        }

        /// <summary>
        /// Clear buttons appear only after a third block is added, and that add also removes the
        /// add tile. So this runs with three blocks and no tile, and the loop's casts only see
        /// blocks. Afterwards two blocks remain, the first is checked, and the tile returns.
        /// </summary>
        private void PerformClearCmd(MergePayBlock obj)
        {
            obj.Selected -= MergePayBlock_Selected;
            obj.TextChanged -= MergePayBlock_TextChanged;
            _view.MergePayTypePanel.Children.Remove(obj);
            for (int i = 0; i < _view.MergePayTypePanel.Children.Count; i++)
            {
                var payBlock = _view.MergePayTypePanel.Children[i] as MergePayBlock;
                payBlock.Number = i + 1;
                payBlock.ClearVis = false;
                if (i == 0)
                {
                    payBlock.IsChecked = true;
                }
            }
            AddButton();
            SetRemainingAmount();
        }



        /// <summary>
        /// The add tile is removed here and comes back only in PerformClearCmd, so the panel never
        /// holds more than three blocks.
        /// </summary>
        private void PerformAddPayTypeCmd()
        {
            RemoveAddButton();
            List<MergePayBlock> mergePayBlocks = _view.MergePayTypePanel.Children.OfType<MergePayBlock>().ToList();
            // The third block's mode depends on the existing ones. Without a member block it adds
            // Member. With one, it adds Cash if Scan is present, otherwise Scan.
            bool isChekcMember = mergePayBlocks.Any(p => StringExtensions.PmsignToPaymentType((p.Tag as SymeDorPayMode)?.PmSign) == PmSignType.Member);
            // Unlike InitPayButton, only Merge is excluded here, so Member, Scan and Cash are all
            // available for lookup.
            List<SymeDorPayMode> posPayModes =
                (_containerProvider.Resolve<PayConfigService>().GetAllPayMasterList()).FindAll(b =>
                        StringExtensions.PmsignToPaymentType(b.PmSign) != PmSignType.Merge)
                    .ToList();
            if (isChekcMember)
            {
                if (mergePayBlocks.Any(p => StringExtensions.PmsignToPaymentType((p.Tag as SymeDorPayMode)?.PmSign) == PmSignType.Scan))
                {
                    AddPayTypeBlock(posPayModes.FirstOrDefault(p => StringExtensions.PmsignToPaymentType(p.PmSign) == PmSignType.Cash));
                }
                else
                {
                    AddPayTypeBlock(posPayModes.FirstOrDefault(p => StringExtensions.PmsignToPaymentType(p.PmSign) == PmSignType.Scan));
                }
            }
            else
            {
                var uPayPayMode = posPayModes.FirstOrDefault(p => StringExtensions.PmsignToPaymentType(p.PmSign) == PmSignType.Member);
                AddPayTypeBlock(uPayPayMode);
            }



            // All amounts are cleared so the three-block marking in SetBlockMark starts over from
            // empty blocks. Clear buttons become visible on every block.
            foreach (var block in _view.MergePayTypePanel.Children)
            {
                var payBlock = block as MergePayBlock;
                payBlock.ClearVis = true;
                payBlock.InputMoney = string.Empty;
            }

            UpdateNumber();
            // The new block is last, and checking it makes it the target for the next button
            // choice.
            _view.MergePayTypePanel.Children.OfType<MergePayBlock>().LastOrDefault().IsChecked = true;

        }

        /// <summary>
        /// 输入金额变更事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private bool _isUpdatingText = false;
        private void MergePayBlock_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_isUpdatingText) return; // 防止递归
            _isUpdatingText = true;
            try
            {
                // 获取当前输入的TextBox
                TextBox textBox = e.Source as TextBox;
                string value = textBox.Text;
                // This runs before any amount logic, so typing into a member block with no member
                // loaded is reverted and aborts the handler by throwing.
                CheckMeber(sender, e);

                // 检测输入值是否为空
                if (string.IsNullOrWhiteSpace(value))
                {
                    HandlerInputEmpty(sender, e);
                    return;
                }
                //验证是否符合数值类型 如10.11
                if (!ValidatorHelper.IsValidAmount(value))
                    return;

                // No single block may exceed the receivable. With receivable 50, typing "5", "0",
                // "0" reaches 500 and is cut back to "50".
                if (value.ToDecimal() > _receivableMoney)
                {
                    RevertLastCharacter(textBox);
                    return;
                }

                AutoCalculate(sender, e);
            }
            finally
            {
                _isUpdatingText = false; // 确保标记重置
            }
        }


        /// <summary>
        /// In typing mode, this acts only for the checked member block with text and no member
        /// loaded. In submit mode it acts whenever no member is loaded. Both modes prompt for login
        /// and then throw OperationCancelledException whatever the answer; with a member loaded it
        /// returns normally.
        /// </summary>
        private void CheckMeber(object sender, TextChangedEventArgs e, bool mergePay = false)
        {
            if (mergePay == false)
            {
                MergePayBlock currentBlock = sender as MergePayBlock;
                if (currentBlock != null)
                {
                    SymeDorPayMode payMode = currentBlock.Tag as SymeDorPayMode;
                    if (payMode != null)
                    {

                        TextBox textBox = e.Source as TextBox;
                        string value = textBox.Text;
                        if (StringExtensions.PmsignToPaymentType(payMode.PmSign)
                            == PmSignType.Member && _memberInfo == null && !string.IsNullOrEmpty(value) && currentBlock.IsChecked)
                        {
                            RevertLastCharacter(textBox);
                            if (CyMessageBox.Show(Shared.Language.Helper.LocalizationHelper.GetString("MemberPayToast2"), Shared.Language.Helper.LocalizationHelper.GetString("MemberPayToast22"), CyMessageBoxButton.OKCancel))
                            {
                                _navManager.CloseMask("MaskHost");
                                _memberViewModel.MemberLoginCmd.Execute(null);
                            }
                            throw new OperationCancelledException();
                        }
                    }
                }
            }
            else
            {
                if (_memberInfo == null)
                {
                    if (CyMessageBox.Show(Shared.Language.Helper.LocalizationHelper.GetString("MemberPayToast2"), Shared.Language.Helper.LocalizationHelper.GetString("MemberPayToast22"), CyMessageBoxButton.OKCancel))
                    {
                        // The split is snapshotted before the mask closes for member login.
                        SaveData();
                        _navManager.CloseMask("MaskHost");
                        _memberViewModel.MemberLoginCmd.Execute(null);
                    }
                    throw new OperationCancelledException();
                }
            }
        }

        //将当前内容移除一个字符
        private void RevertLastCharacter(TextBox textBox)
        {
            // 从 TextBox 中移除最后一个字符
            if (textBox.Text.Length > 0)
            {
                // Drops the final character of the text, whatever the caret position. The Text
                // change re-enters TextChanged but is absorbed by _isUpdatingText.
                textBox.Text = textBox.Text.Substring(0, textBox.Text.Length - 1);
            }
        }

        /// <summary>
        /// 如果输入框为空先的情况
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandlerInputEmpty(object sender, TextChangedEventArgs e)
        {
            // Emptying a block undoes what was derived from it.
            var source = e.Source as TextBox;

            var payBlocks = _view.MergePayTypePanel.Children.OfType<MergePayBlock>().ToList();
            // With two blocks, the other block was auto-filled from this one, so both are cleared.
            // With three, a manual block is cleared together with the block marked for
            // auto-calculation.
            if (payBlocks.Count == 2)
            {
                payBlocks.ForEach(item => item.InputMoney = "");
            }
            else
            {
                var currentBlock = sender as MergePayBlock;
                if (currentBlock.IsManualInput)
                {
                    currentBlock.InputMoney = string.Empty;
                    var autoBlock = payBlocks.FirstOrDefault(p => p.IsAutoCalculate);
                    if (autoBlock != null)
                    {
                        autoBlock.InputMoney = string.Empty;
                    }
                }
            }

            SetRemainingAmount();
        }

        /// <summary>
        /// Fills in the block that completes the receivable. OnNavigatedTo also calls it with null
        /// arguments; that is safe only because the panel then holds two blocks and the two-block
        /// path ignores both arguments.
        /// </summary>
        private void AutoCalculate(object sender, TextChangedEventArgs e)
        {
            List<MergePayBlock> payBlocks = _view.MergePayTypePanel.Children.OfType<MergePayBlock>().ToList();
            // Two blocks: the unchecked block gets the rest. With receivable 100 and 70 in the
            // checked block, the other gets 100 − 70 = 30. A zero entry changes nothing, and an
            // entry at or above the receivable clears the other block.
            if (payBlocks.Count == 2)
            {
                var checkedBlock = payBlocks.FirstOrDefault(p => p.IsChecked);
                var needBlock = payBlocks.FirstOrDefault(p => !p.IsChecked);
                var money = checkedBlock.InputMoney.ToDecimal();
                if (money == 0)
                    return;
                if (money >= _receivableMoney)
                {
                    needBlock.InputMoney = string.Empty;
                }
                else
                {
                    var needMoney = (_receivableMoney - money).ToString();
                    needBlock.InputMoney = needMoney.RemoveLastZero();
                }
            }
            else
            {
                // Three blocks: SetBlockMark first decides which block is typed into by hand and
                // which one is auto-filled.
                var currentBlock = sender as MergePayBlock;
                //标记 当前项是自动计算项 还是输入项
                SetBlockMark(currentBlock);

                //非手动输入的项就不需要验证了
                if (!currentBlock.IsManualInput)
                {
                    var manualBlock = payBlocks.Where(o => !o.IsManualInput).FirstOrDefault(o => o != currentBlock);
                    var totalInput = manualBlock.InputMoney.ToDecimal().ToString() + currentBlock.InputMoney;

                    if ((manualBlock.InputMoney.ToDecimal() + currentBlock.InputMoney.ToDecimal()) >=
                        _receivableMoney.ToDecimal())
                    {
                        RevertLastCharacter(e.Source as TextBox);
                        return;
                    }
                }

                // Editing the auto block by hand only updates the remainder. With receivable 100,
                // manual blocks 30 and 50, and 25 typed, the total of 105 is reverted.
                if (currentBlock.IsAutoCalculate)
                {
                    if (payBlocks.Where(o => !o.IsAutoCalculate).Sum(o => o.InputMoney.ToDecimal()) + currentBlock.InputMoney.ToDecimal() >
                        _receivableMoney)
                    {
                        RevertLastCharacter(e.Source as TextBox);
                        return;
                    }
                    else
                    {
                        SetRemainingAmount();
                        return;
                    }
                }



                // A manual edit refills the auto block with the receivable minus the current block
                // and the first other non-auto block. For example, 100 − (30 + 50) leaves 20, and
                // a negative result reverts the keystroke.
                var autoBlock = payBlocks.FirstOrDefault(p => p.IsAutoCalculate);

                if (autoBlock != null)
                {
                    var totalManualPay =
                        payBlocks.Where(o => !o.IsAutoCalculate).FirstOrDefault(o => o != currentBlock).InputMoney.
                            ToDecimal() + currentBlock.InputMoney.ToDecimal();
                    var needPay = _receivableMoney - totalManualPay;
                    if (needPay < 0)
                    {
                        RevertLastCharacter(e.Source as TextBox);
                        return;
                    }

                    autoBlock.InputMoney = DecimalExtensions.RemoveLastZero(needPay).ToString();
                }
            }
            SetRemainingAmount();
        }

        /// <summary>
        /// Counts the empty blocks. With one empty, the current block becomes manual and the empty
        /// one auto. With several empty, all marks clear. With none, the marks stay. Typing into
        /// block 1 of three leaves two empty, so nothing is marked; typing into block 2 then marks
        /// it manual and block 3 auto.
        /// </summary>
        private void SetBlockMark(MergePayBlock current)
        {
            if (current == null) return;
            var blocks = _view.MergePayTypePanel.Children.OfType<MergePayBlock>().ToList();
            var autoBlock = blocks.FindAll(p => string.IsNullOrWhiteSpace(p.InputMoney));
            if (autoBlock.Count == 1)
            {
                blocks.ForEach(item =>
                {
                    item.IsAutoCalculate = false;
                    item.IsManualInput = false;
                });
                current.IsManualInput = true;
                autoBlock[0].IsAutoCalculate = true;
            }
            else if (autoBlock.Count > 1)
            {
                blocks.ForEach(item =>
                {
                    item.IsAutoCalculate = false;
                    item.IsManualInput = false;
                });
                return;
            }
        }

        /// <summary>
        /// Below the receivable, the remainder is shown and the status is Inputing once any amount
        /// exists, Empty while all are empty. At or above it, the status is Complete with IsValidate
        /// true, and RemainingAmount keeps its last value. An excess is caught by CheckPayType.
        /// </summary>
        private void SetRemainingAmount()
        {
            decimal totalMoney = GetInputTotalMoney();
            if (totalMoney < _receivableMoney)
            {
                // For example, receivable 100 and entries of 70 leave a remainder of 30 with
                // status Inputing.
                decimal needPayAmount = _receivableMoney - totalMoney;
                IsValidate = false;
                RemainingAmount = needPayAmount;
                if (totalMoney > 0)
                    MergePayButtonStatus = MergePayButtonStatus.Inputing;
                else
                    MergePayButtonStatus = MergePayButtonStatus.Empty;
            }
            else
            {
                IsValidate = true;
                MergePayButtonStatus = MergePayButtonStatus.Complete;
            }
        }

        /// <summary>
        /// 选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MergePayBlock_Selected(object sender, MergePayBlock e)
        {
            if (_selectedMergePayBlock != null && _selectedMergePayBlock != e)
            {
                _selectedMergePayBlock.IsChecked = false;
            }
            _selectedMergePayBlock = e;

            // Signs of all other blocks; placeholder blocks contribute null, which matches no
            // button.
            List<string> checkedPayIds = _view.MergePayTypePanel.Children.OfType<MergePayBlock>().ToList().Where(t => t != e).Select(s => (s.Tag as SymeDorPayMode)?.PmSign).ToList();
            var btns = _view.ButtonWrapPanel.Children.OfType<RadioButton>().ToList();
            for (int i = 0; i < btns.Count; i++)
            {
                var btn = btns[i];
                btn.Opacity = 1;
                var posPayMode = btn.Tag as SymeDorPayMode;
                if (posPayMode == null) continue;
                var payBlockPayMode = e.Tag as SymeDorPayMode;
                if (payBlockPayMode != null && posPayMode.PmSign == payBlockPayMode.PmSign)
                {
                    btn.IsChecked = true;
                }
                else if (checkedPayIds.Any(t => t == posPayMode.PmSign))
                {
                    btn.Opacity = 0.5;
                    continue;
                }
            }

            //处理控件内滚动
            if (_view.MergePayTypePanel.Children.OfType<MergePayBlock>().Count() == 3)
            {
                int index = _view.MergePayTypePanel.Children.OfType<MergePayBlock>().ToList().IndexOf(sender as MergePayBlock);
                if (index == 0)
                    _view.PayTypeBlockScroll.ScrollToLeftEnd();
                if (index == 2)
                    _view.PayTypeBlockScroll.ScrollToRightEnd();
            }
        }

        #region 将输入框的金额相加
        /// <summary>
        /// 获取输入框的总金额
        /// </summary>
        /// <returns></returns>
        private decimal GetInputTotalMoney()
        {
            // Empty boxes are skipped. For example, "30", "" and "50" add up to 80.
            decimal totalMoney = 0M;
            var payBlocks = _view.MergePayTypePanel.Children.OfType<MergePayBlock>();
            foreach (MergePayBlock block in payBlocks)
            {
                if (!string.IsNullOrEmpty(block.InputMoney))
                {
                    totalMoney += block.InputMoney.ToDecimal();
                }
            }
            return totalMoney;
        }
        #endregion

        //更新序号
        private void UpdateNumber()
        {
            // Casts every child, so it is only called after RemoveAddButton has taken the add tile
            // out.
            for (int i = 0; i < _view.MergePayTypePanel.Children.Count; i++)
            {
                (_view.MergePayTypePanel.Children[i] as MergePayBlock).Number = i + 1;
            }
        }


        #region 最后一个单独项

        /// <summary>
        /// Trailing zeros are stripped after the equality check. The setter also re-raises the
        /// three command properties so bindings read them again.
        /// </summary>
        private decimal remainingAmount;
        public decimal RemainingAmount
        {
            get => remainingAmount;
            set
            {
                if (Equals(remainingAmount, value))
                {
                    return;
                }
                value = DecimalExtensions.RemoveLastZero(value);
                SetProperty(ref remainingAmount, value);
                OnPropertyChanged(nameof(ClearCmd));
                OnPropertyChanged(nameof(AddPayTypeCmd));
                OnPropertyChanged(nameof(InputEnterCmd));

            }
        }



        /// <summary>
        /// Removes the MergeAddPayType tile if present; an empty panel is left as is.
        /// </summary>
        private void RemoveAddButton()
        {
            if (_view.MergePayTypePanel.Children.Count == 0)
            {
                return;
            }
            var lastBlock = _view.MergePayTypePanel.Children.OfType<MergeAddPayType>().FirstOrDefault();
            if (lastBlock is not null)
            {
                _view.MergePayTypePanel.Children.Remove(lastBlock);
            }
        }

        /// <summary>
        /// Appends the add tile bound to AddPayTypeCmd; it is always the last child.
        /// </summary>
        private void AddButton()
        {
            var mergeAddPayType = new MergeAddPayType();
            mergeAddPayType.Height = 126;
            mergeAddPayType.Margin = new Thickness(10, 7, 0, 0);
            mergeAddPayType.Command = AddPayTypeCmd;
            _view.MergePayTypePanel.Children.Add(mergeAddPayType);
        }


        #endregion



        /// <summary>
        /// 关闭事件
        /// </summary>
        private void PerformCloseCmd()
        {
            _navManager.CloseMask("MaskHost");
        }

        /// <summary>
        /// Null means no member is logged in, which hides member balances and makes CheckMeber
        /// prompt for login.
        /// </summary>
        private MemberDetail _memberInfo;
        private readonly PayCommandManager _commandManager;
        private readonly MemberViewModel _memberViewModel;

        private SaveDataModel _saveDataModel;
        /// <summary>
        /// The block that last raised Selected; MergePayBlock_Selected unchecks it when a different
        /// block is selected.
        /// </summary>
        private MergePayBlock _selectedMergePayBlock;

        /// <summary>
        /// True once the entered total reaches the receivable; SetRemainingAmount is the only place
        /// that sets it besides navigation.
        /// </summary>
        private bool isValidate;
        public bool IsValidate
        {
            get => isValidate;
            set
            {
                if (isValidate == value)
                {
                    return;
                }

                SetProperty(ref isValidate, value);
            }
        }

        private MergePayButtonStatus mergePayButtonStatus;
        /// <summary>
        /// Empty, Inputing or Complete, set by SetRemainingAmount. A change re-raises InputEnterCmd
        /// so its bindings refresh.
        /// </summary>
        public MergePayButtonStatus MergePayButtonStatus
        {
            get => mergePayButtonStatus;
            set
            {
                if (mergePayButtonStatus == value)
                {
                    return;
                }
                SetProperty(ref mergePayButtonStatus, value);
                OnPropertyChanged(nameof(InputEnterCmd));
            }
        }

        private DelegateCommand inputEnterCmd;
        public ICommand InputEnterCmd => inputEnterCmd ?? (inputEnterCmd = new DelegateCommand(PerformInputEnterCmd));

        /// <summary>
        /// Submit requires status Complete and a total exactly equal to the receivable. Each block
        /// also needs a valid amount and a mode with a PmSign. The member login check runs last and
        /// throws instead of returning false.
        /// </summary>
        private bool CheckPayType()
        {
            if (MergePayButtonStatus != MergePayButtonStatus.Complete)
            {
                return false;
            }
            decimal totalMoney = GetInputTotalMoney();
            decimal receivableMoney = _receivableMoney;

            // Status Complete only means the total reached the receivable, so an excess is caught
            // here. For example, 60 + 50 against 100 is rejected.
            if (totalMoney > receivableMoney)
            {
                Toast.Show("支付金额超过应收金额", IconTypeEnum.Error);
                return false;
            }
            if (totalMoney < receivableMoney)
            {
                Toast.Show("支付金额小于应收金额", IconTypeEnum.Error);
                return false;
            }
            var payBlocks = _view.MergePayTypePanel.Children.OfType<MergePayBlock>().ToList();
            foreach (var business in payBlocks)
            {
                //验证金额是否合法
                if (!ValidatorHelper.IsValidAmount(business.InputMoney))
                {
                    Toast.Show("请输入正确的金额", IconTypeEnum.Error);
                    return false;
                }
                if (business.Tag == null)
                {
                    Toast.Show("请选择支付方式", IconTypeEnum.Error);
                    return false;
                }
                // Tag is known to be non-null here, so only a missing or empty PmSign is rejected.
                if (string.IsNullOrEmpty((business.Tag as SymeDorPayMode).PmSign))
                {
                    Toast.Show("支付方式编号为空", IconTypeEnum.Error);
                    return false;
                }
            }
            if (payBlocks.Select(p => p.Tag as SymeDorPayMode).ToList().Any(p => StringExtensions.PmsignToPaymentType(p.PmSign) == PmSignType.Member))
            {
                CheckMeber(null, null, true);
            }
            return true;
        }
        private void PerformInputEnterCmd()
        {
            if (!CheckPayType())
            {
                return;
            }
            var vm = _containerProvider.Resolve<PayCommandManager>();
            var appOrderService = _containerProvider.Resolve<IAppOrderService>();

            decimal mergeMoney = GetInputTotalMoney();
            // Each block's mode is copied with Mapster, and the block's amount goes into
            // ReceivableMoney on the copy. The button Tags keep their own values.
            var posPayModes = _view.MergePayTypePanel.Children.OfType<MergePayBlock>().Select(b =>
            {
                var posPayMode = Mapster.TypeAdapter.Adapt<SymeDorPayMode>(b.Tag as SymeDorPayMode);
                posPayMode.ReceivableMoney = b.InputMoney.ToDecimal();
                return posPayMode;
            }).ToList().ToList();

            bool netWorkPay = posPayModes.Where(p => p.PmSign.PmsignToPaymentType().IsNetWorkPay()).Count() > 0;

            // Checks each mode against the cached current configuration; any disabled mode other
            // than N7 stops the submit.
            foreach (var p in posPayModes)
            {
                SymeDorPayMode curPayMode = CacheDataProvider.GetCurPayMode(p.PmSign.PmsignToPaymentType(), true);
                if (curPayMode != null && curPayMode.PmSign != "N7" && curPayMode.Enabled == false)
                {
                    Toast.Show("当前支付方式后台未开启", IconTypeEnum.Error);
                    return;
                }
            }

            // A split without Member, Scan, QrCode or N7 is handed to OfflinePayment as a whole,
            // and no MergePayContext is built.
            if (!posPayModes.Any(p =>
                    p.PmSign.PmsignToPaymentType() == PmSignType.Member ||
                    p.PmSign.PmsignToPaymentType() == PmSignType.Scan ||
                    p.PmSign.PmsignToPaymentType() == PmSignType.QrCode ||
                    p.PmSign.PmsignToPaymentType() == PmSignType.N7))
            {
                vm?.OfflinePayment(posPayModes, PaySource.banliSubPayWindow);
                return;
            }
            var navParam = new NavigationParameters();
            // Carries the whole split to the next view or to IExecuteMergePay: total, member,
            // copied modes, and one result line per mode.
            _mergePayContext = new MergePayContext()
            {
                TotalReceivableMoney = _receivableMoney,
                MemberInfo = _memberInfo,
                PosPayModes = posPayModes,
                PayItems = new ObservableCollection<PayResultItem>(),
            };

            // Each mode becomes a result line. Its title is looked up by a key built from PmName
            // ending in a colon, and its amount is that mode's share.
            _mergePayContext.PayItems.AddRange(posPayModes.Select(item =>
            {
                var pmName = item.PmName;
                var isEnd = item.PmSign;
                if (isEnd.EndsWith("支付"))
                {
                    pmName = item.PmName.Substring(0, item.PmName.Length - 2);
                }
                pmName = pmName + ":";
                return new PayResultItem
                {
                    Title = Shared.Language.Helper.LocalizationHelper.GetString(pmName),
                    Amount = item.ReceivableMoney
                };
            }));

            navParam.Add("MergePayContext", _mergePayContext);

            var scanPayContext = new PaysContext
            {
                PayParamter = new(),
                ScanPaySource = PaySource.banliSubPayWindow
            };
            // The scan context starts with the full receivable. Only the N7 branch replaces it
            // with the N7 block's share.
            scanPayContext.PayParamter.Amount = _receivableMoney;

            // Branch priority is Scan, then QrCode, then N7. A split with Member but none of these
            // goes straight to ExecuteMergePayAsync with PmSignType.Default.
            if (posPayModes.Any(p => p.PmSign.PmsignToPaymentType() == PmSignType.Scan))
            {
                scanPayContext.PayParamter.PayTypeEnum = PayTypeEnumsDto.BarCode;
                navParam.Add("ScanPayContext", scanPayContext);
                _navManager.RequestNavigate<ScanMainView>("MaskHost", navParam, false);
            }
            else if (posPayModes.Any(p => p.PmSign.PmsignToPaymentType() == PmSignType.QrCode))
            {
                scanPayContext.PayParamter.PayTypeEnum = PayTypeEnumsDto.QrCode;
                navParam.Add("ScanPayContext", scanPayContext);
                _navManager.RequestNavigate<WapPayMainView>("MaskHost", navParam, false);
            }
            else if (posPayModes.Any(p => p.PmSign.PmsignToPaymentType() == PmSignType.N7))
            {
                scanPayContext.PayParamter.PayTypeEnum = PayTypeEnumsDto.N7;
                scanPayContext.PayParamter.Amount = posPayModes.FirstOrDefault(p => p.PmSign.PmsignToPaymentType() == PmSignType.N7).ReceivableMoney;
                scanPayContext.PayType = PayTypeEnumsDto.N7;
                scanPayContext.IsPay = true;
                scanPayContext.IsCombinedPayment = true;
                navParam.Add("ScanPayContext", scanPayContext);
                navParam.Add("IsPay", true);
                _navManager.RequestNavigate<PayPendingView>("MaskHost", navParam, false);
            }
            else
            {
                _executeMergePay.ExecuteMergePayAsync(_mergePayContext, PmSignType.Default, true, null);
            }

        }


        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation here. Fields such as
        /// _memberAmount keep earlier values when a parameter is absent.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }



        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Order matters: the view must be fetched before InitPayButton. The amounts must be
            // read first too, because InitPayButton uses them to choose and size the starting
            // blocks.
            _view = GetView<Views.Pay.Merge.MergePayView>("MaskHost");

            if (navigationContext.Parameters.ContainsKey("MemberInfo"))
            {
                _memberInfo = navigationContext.Parameters["MemberInfo"] as MemberDetail;
            }


            if (navigationContext.Parameters.ContainsKey("CashAmount"))
            {
                _receivableMoney = navigationContext.Parameters.GetValue<decimal>("CashAmount");
            }

            MergeAmountReceivable = _receivableMoney;

            if (navigationContext.Parameters.ContainsKey("MemberAmount"))
            {
                _memberAmount = navigationContext.Parameters.GetValue<decimal>("MemberAmount");
            }

            InitPayButton();

            // Checks the first block so button choices and typing have a target, then resets the
            // status before any amount is counted.
            _view.MergePayTypePanel.Children.OfType<MergePayBlock>().FirstOrDefault().IsChecked = true;
            IsValidate = false;
            MergePayButtonStatus = MergePayButtonStatus.Empty;
            if (_memberAmount > 0)
            {
                // With a member split, scan 70 is checked, so AutoCalculate sets the member block
                // to 100 − 70 = 30. SetRemainingAmount then marks the split Complete.
                AutoCalculate(null, null);
            }

        }
    }
}
