/*
 * Each time the view is navigated to, this view model fills two observable collections with fixed
 * sample tag entries and builds its close and confirm commands. Prism calls OnNavigatedTo, which
 * runs Init and then InitCommand, so both collections and both commands are replaced on every
 * visit. Both commands end the same way: they ask the injected navigation manager to close the
 * "MaskHost" mask. Neither command reads which tags are checked.
 */
using Cashier.Dtos.Tag;
using Cashier.UI.Controls;
using Prism;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace Cashier.Main.ViewModels
{
    public class TagPageViewModel : MiveDorViewModelBase, INavigationAware
    {
        /// <summary>
        /// Injected manager that both commands use to close the mask named "MaskHost".
        /// </summary>
        private readonly Mask.NavManager _navManager;

        public TagPageViewModel(Mask.NavManager navManager)
        {
            _navManager = navManager;
        }

        #region 属性

        private DelegateCommand closedCommand;

        /// <summary>
        /// The setter skips the change notification when the same instance is assigned again.
        /// InitCommand always assigns a new instance, so the binding refreshes on every navigation.
        /// </summary>
        public DelegateCommand ClosedCommand
        {
            get { return closedCommand; }
            set
            {
                if (Equals(closedCommand, value))
                    return;
                closedCommand = value;
                RaisePropertyChanged();
            }
        }
        private DelegateCommand confireCommand;

        public DelegateCommand ConfireCommand
        {
            get { return confireCommand; }
            set
            {
                if (Equals(confireCommand, value))
                    return;
                confireCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Init assigns this collection as a whole, so bound views get one change notification for
        /// the full list instead of one per item.
        /// </summary>
        private ObservableCollection<TagPageInfoDto> tagPageInfos;

        public ObservableCollection<TagPageInfoDto> TagPageInfos
        {
            get { return tagPageInfos; }
            set
            {
                if (Equals(tagPageInfos, value))
                    return;
                tagPageInfos = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Tag buttons shown for checking. The collection is replaced in Init, never edited item by
        /// item.
        /// </summary>
        private ObservableCollection<TagModel> checkButtons;

        public ObservableCollection<TagModel> CheckButtons
        {
            get { return checkButtons; }
            set
            {
                if (Equals(checkButtons, value))
                    return;
                checkButtons = value;
                RaisePropertyChanged();
            }
        }

        private int count;

        /// <summary>
        /// Uses a plain integer comparison, so setting the same number again raises no
        /// notification.
        /// </summary>
        public int Count
        {
            get { return count; }
            set
            {
                if (count == value)
                    return;
                count = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region 导航方法

        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to the view. That is
        /// why state is rebuilt in OnNavigatedTo rather than in the constructor.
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
            // Data is loaded first and the commands are created second, so the mask's contents are
            // in place before its buttons become bound.
            Init();
            InitCommand();
        }



        #endregion

        #region 方法
        /// <summary>
        /// Each list is filled completely before it is wrapped in an ObservableCollection, so the
        /// property setter raises one notification per collection. The sample entries all share
        /// TagNo 45454, and some names repeat.
        /// </summary>
        private void Init()
        {
            List<TagPageInfoDto> tagPages = new List<TagPageInfoDto>();
            tagPages.Add(new TagPageInfoDto { IsChecked = true, Name = "第一个标签", TagNo = 45454 });
            tagPages.Add(new TagPageInfoDto { IsChecked = true, Name = "第二个标签", TagNo = 45454 });
            tagPages.Add(new TagPageInfoDto { IsChecked = false, Name = "第三个标签", TagNo = 45454 });
            tagPages.Add(new TagPageInfoDto { IsChecked = false, Name = "常常常常常常长常常刚才那第三个标签", TagNo = 45454 });
            tagPages.Add(new TagPageInfoDto { IsChecked = false, Name = "第三个标签", TagNo = 45454 });
            TagPageInfos = new ObservableCollection<TagPageInfoDto>(tagPages);
            List<TagModel> tags = new List<TagModel>();
            tags.Add(new TagModel { IsChecked = true, Name = "第一个标签" });
            tags.Add(new TagModel { IsChecked = false, Name = "第er个标签" });
            tags.Add(new TagModel { IsChecked = true, Name = "第s个标签" });
            tags.Add(new TagModel { IsChecked = false, Name = "常常常常常常长常常刚才那第三个标签" });
            tags.Add(new TagModel { IsChecked = false, Name = "第b个标长常常签" });
            tags.Add(new TagModel { IsChecked = false, Name = "第b长常常个标签" });
            tags.Add(new TagModel { IsChecked = false, Name = "第11个标签" });
            tags.Add(new TagModel { IsChecked = false, Name = "第b2个长常常标签" });
            tags.Add(new TagModel { IsChecked = true, Name = "第一13个标签" });
            tags.Add(new TagModel { IsChecked = false, Name = "第er1个标签" });
            tags.Add(new TagModel { IsChecked = true, Name = "第s个1标签" });
            tags.Add(new TagModel { IsChecked = false, Name = "常常常常1常常长常常刚才那第三个标签" });
            tags.Add(new TagModel { IsChecked = false, Name = "第b个标1长常常签" });
            tags.Add(new TagModel { IsChecked = false, Name = "第b长常常3个标签" });
            tags.Add(new TagModel { IsChecked = false, Name = "第b个标4签" });
            tags.Add(new TagModel { IsChecked = false, Name = "第b个长常5常标6签" });
            CheckButtons = new ObservableCollection<TagModel>(tags);
        }



        /// <summary>
        /// 初始化命令
        /// </summary>
        public void InitCommand()
        {

            // New command objects on each call. Any earlier instances are dropped when the
            // properties are reassigned.
            ClosedCommand = new DelegateCommand(Close);
            ConfireCommand = new DelegateCommand(Confire);
        }


        public void Close()
        {
            // Passes the literal region key "MaskHost". It must match the name the mask host was
            // registered under.
            _navManager.CloseMask("MaskHost");
        }

        public void Confire()
        {
            // Behaves the same as Close and does not save the checked tags.
            _navManager.CloseMask("MaskHost");
        }







        #endregion








    }
}
