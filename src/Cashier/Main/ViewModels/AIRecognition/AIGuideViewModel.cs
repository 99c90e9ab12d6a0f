/*
 * Shows three localized guide pictures and offers a command that closes the overlay hosting the
 * guide. The constructor picks each picture once, from the UI culture in effect at that moment.
 * GetGuideImageName maps the culture name to a file suffix, and LoadGuideImage builds a pack URI
 * into the Cashier assembly's Images/AISetting folder. If loading the localized file throws, it
 * retries with the unsuffixed file. CloseMethod resolves the navigation manager from the container
 * and closes the "MaskHost" mask. The navigation callbacks do nothing.
 */
using Cashier.Main.Mask;
using HandyControl.Controls;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Cashier.Main.ViewModels.AIRecognition
{
    public class AIGuideViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private BitmapImage _firstImage;
        private BitmapImage _secondImage;
        private BitmapImage _thirdImage;

        public BitmapImage FirstImage
        {
            get { return _firstImage; }
            set
            {
                if (Equals(_firstImage, value)) return;
                SetProperty(ref _firstImage, value);
            }
        }
        
        public BitmapImage SecondImage
        {
            get { return _secondImage; }
            set
            {
                if (Equals(_secondImage, value)) return;
                SetProperty(ref _secondImage, value);
            }
        }

        public BitmapImage ThirdImage
        {
            get { return _thirdImage; }
            set
            {
                if (Equals(_thirdImage, value)) return;
                SetProperty(ref _thirdImage, value);
            }
        }

        public AIGuideViewModel(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;
            // The images are picked only here, so a later culture change does not swap them until
            // a new instance is built.
            LoadGuideImages();
            InitCommand();
        }

        private void LoadGuideImages()
        {
            // Name is the full culture name, such as "zh-HK" or "en", and it is matched exactly
            // below.
            string currentCulture = WPFLocalizeExtension.Engine.LocalizeDictionary.CurrentCulture.Name;
		    
            FirstImage = LoadGuideImage("first", currentCulture);
            SecondImage = LoadGuideImage("second", currentCulture);
            ThirdImage = LoadGuideImage("third", currentCulture);
        }

        private BitmapImage LoadGuideImage(string imageBaseName, string cultureName)
        {
            string imageName = GetGuideImageName(imageBaseName, cultureName);
            
            try
            {
                 // For "second" under "en", this loads .../Images/AISetting/second_en.png.
                 return new BitmapImage(new Uri($"pack://application:,,,/Cashier;component/Images/AISetting/{imageName}"));
            }
            catch (Exception ex)
            {
                 System.Console.WriteLine($"Failed to load {imageBaseName} guide image for culture {cultureName}: {ex.Message}");
                 // 如果本地化图片不存在，尝试加载默认的中文图片
                 return new BitmapImage(new Uri($"pack://application:,,,/Cashier;component/Images/AISetting/{imageBaseName}.png"));
            }
        }

        private string GetGuideImageName(string imageBaseName, string cultureName)
        {
            // Only these five exact names are recognized. "en-US" or "fr-FR", for example, fall to
            // the unsuffixed file, as zh-CN does.
            if (cultureName == "zh-CN")
            {
                return $"{imageBaseName}.png";
            }
            else if (cultureName == "zh-HK")
            {
                return $"{imageBaseName}_zh-HK.png";
            }
            else if (cultureName == "en")
            {
                return $"{imageBaseName}_en.png";
            }
            else if (cultureName == "ms-MY")
            {
                return $"{imageBaseName}_ms-MY.png";
            }
            else if (cultureName == "id")
            {
                return $"{imageBaseName}_id.png";
            }
            else
            {
                return $"{imageBaseName}.png";
            }
        }
        private DelegateCommand _closeCommand;
        public DelegateCommand CloseCommand
        {
            get { return _closeCommand; }
            set
            {
                if (Equals(_closeCommand, value)) return;
                _closeCommand = value;
                // PropertyChanged is raised by hand with the property name, so bindings pick up
                // the command assigned in InitCommand.
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(CloseCommand)));
            }
        }

        public void InitCommand()
        {
            CloseCommand = new DelegateCommand(CloseMethod);
        }

        private void CloseMethod()
        {
            // NavManager is resolved on each close rather than held in a field. "MaskHost" must
            // name the mask that shows this guide.
            var navManager = _containerProvider.Resolve<NavManager>();
            navManager.CloseMask("MaskHost");
        }

        #region NavigationInvoke
        /// <summary>
        /// 判定实例化的对象是否为目标页面
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns>False，则不实例化需要显示的页面</returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this instance, so the images chosen at construction
            // stay in place.
            return true;
        }

        /// <summary>
        /// 导航离开时执行
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            
        }

        /// <summary>
        /// 导航到页面时执行
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            
        }
        #endregion
    }
}
