/*
 * View model for a dialog that requests AI-generated product images and lets the user pick one. On
 * navigation it reads a product name parameter, resets its state, starts a generation job if the
 * name is non-empty, and always loads the image history. Generation submits one job, then polls it
 * by re-invoking itself after a 500 ms delay until the status is 2 or 3, animating dots in the
 * notice text, and then reloads the history. History loading replaces ImageItems on the UI thread
 * and preselects the first image. OK passes the selected model to the static ResultCallback and
 * closes the mask region.
 */
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Prism.Regions;
using Product.Core.Interfaces;
using Product.Data.Helper;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Shared.Language.Strings;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Product.Main.ViewModel
{
    public class AiCreateImageViewModel : ProductBaseViewModel, INavigationAware, IDeactivatedView
    {
        private readonly INavRegionManager _navRegionManager;
        private readonly IProductAdd _productAddService;
        private IRegionManager _regionManager;
        private string _pName;
        private ImageSource _productImage;
        private ImageLibModel _selectedImageLibModel;
        private string _imageUri;
        private bool _creatImging;
        private bool _defultImg;
        private string _noticeText;
        private ObservableCollection<ImageLibModel> _imageItems;
        private ICommand _closeCmd;
        private ICommand _okCmd;
        private ICommand _createImageCommand;
        private ICommand _selectImageCommand;
        public IRegionManager TRegionManager => _regionManager;

        /// <summary>
        /// Static, so one callback is shared by every instance; nothing in this class assigns it,
        /// and OkMethod invokes it only if it is set.
        /// </summary>
        public static Action<object> ResultCallback { get; set; }
        public string PName
        {
            get { return _pName; }
            set
            {
                if (string.Equals(_pName, value, StringComparison.Ordinal)) return;
                SetProperty(ref _pName, value);
            }
        }
        public ImageSource ProductImage
        {
            get { return _productImage; }
            set
            {
                if (Equals(_productImage, value)) return;
                SetProperty(ref _productImage, value);
            }
        }


        /// <summary>
        /// Holds the image last chosen through SelectImageMethod; only OkMethod reads it, to hand
        /// it to ResultCallback.
        /// </summary>
        private ImageLibModel SelectedImageLibModel
        {
            get { return _selectedImageLibModel; }
            set
            {
                if (Equals(_selectedImageLibModel, value)) return;
                _selectedImageLibModel = value;
                OnPropertyChanged(nameof(SelectedImageLibModel));
            }
        }


        /// <summary>
        /// Set from the selected image's LocalUrl; OkMethod treats an empty value as "nothing
        /// selected".
        /// </summary>
        public string ImageUri
        {
            get { return _imageUri; }
            set
            {
                if (string.Equals(_imageUri, value, StringComparison.Ordinal)) return;
                SetProperty(ref _imageUri, value);
            }
        }
        /// <summary>
        /// 是否正在创建
        /// </summary>
        public bool CreatImging
        {
            get { return _creatImging; }
            set
            {
                if (_creatImging == value) return;
                SetProperty(ref _creatImging, value);
            }
        }

        /// <summary>
        /// Set to true on navigation when there is no product name, and cleared as soon as a
        /// generation run starts.
        /// </summary>
        public bool DefultImg
        {
            get { return _defultImg; }
            set
            {
                if (_defultImg == value) return;
                SetProperty(ref _defultImg, value);
            }
        }

        /// <summary>
        /// 通知文案
        /// </summary>
        public string NoticeText
        {
            get { return _noticeText; }
            set
            {
                if (string.Equals(_noticeText, value, StringComparison.Ordinal)) return;
                SetProperty(ref _noticeText, value);
            }
        }

        /// <summary>
        /// 图片列表
        /// </summary>
        public ObservableCollection<ImageLibModel> ImageItems
        {
            get { return _imageItems; }
            set
            {
                if (Equals(_imageItems, value)) return;
                SetProperty(ref _imageItems, value);
            }
        }
        /// <summary>
        ///  关闭
        /// </summary>
        public ICommand CloseCmd
        {
            get { return _closeCmd; }
            private set
            {
                if (Equals(_closeCmd, value)) return;
                _closeCmd = value;
                OnPropertyChanged(nameof(CloseCmd));
            }
        }

        public ICommand OkCmd
        {
            get { return _okCmd; }
            private set
            {
                if (Equals(_okCmd, value)) return;
                _okCmd = value;
                OnPropertyChanged(nameof(OkCmd));
            }
        }


        public ICommand CreateImageCommand
        {
            get { return _createImageCommand; }
            private set
            {
                if (Equals(_createImageCommand, value)) return;
                _createImageCommand = value;
                OnPropertyChanged(nameof(CreateImageCommand));
            }
        }

        public ICommand SelectImageCommand
        {
            get { return _selectImageCommand; }
            private set
            {
                if (Equals(_selectImageCommand, value)) return;
                _selectImageCommand = value;
                OnPropertyChanged(nameof(SelectImageCommand));
            }
        }

        /// <summary>
        /// Commands are built here so they already exist when the view first binds to them.
        /// </summary>
        public AiCreateImageViewModel(INavRegionManager navRegionManager,
            IProductAdd productAddService,
            IRegionManager regionManager)
        {
            _navRegionManager = navRegionManager;
            _productAddService = productAddService;
            _regionManager = regionManager;
            InitCommand();
        }

        private void InitCommand()
        {
            SelectImageCommand = new Prism.Commands.DelegateCommand<object>(SelectImageMethod);

            CloseCmd = new Prism.Commands.DelegateCommand(CloseMethod);

            CreateImageCommand = new Prism.Commands.DelegateCommand(CreateImageMethod);
            OkCmd = new Prism.Commands.DelegateCommand(OkMethod);
        }

        /// <summary>
        /// The callback fires only when ImageUri is non-empty, so a selected image whose LocalUrl
        /// is empty is not reported; the dialog closes either way.
        /// </summary>
        private void OkMethod()
        {
            if (!string.IsNullOrEmpty(ImageUri))
            {
                ResultCallback?.Invoke(SelectedImageLibModel);
            }
            CloseMethod();
        }

        /// <summary>
        /// Parameters that are not ImageLibModel are ignored. IsSelected is not changed here;
        /// QueryAiHistory sets it for the first item itself.
        /// </summary>
        private void SelectImageMethod(object parameter)
        {
            if (parameter is ImageLibModel data)
            {
                SelectedImageLibModel = data;
                ImageUri = data.LocalUrl;
            }
        }

        /// <summary>
        /// A null or empty PName does nothing. Because AiCreateImg is async void, the awaited
        /// Task.Run finishes once AiCreateImg reaches its first await, not when the job completes;
        /// its later property updates then run off the UI thread.
        /// </summary>
        private async void CreateImageMethod()
        {
            if (!string.IsNullOrEmpty(PName))
            {
                DefultImg = false;
                await Task.Run(() =>
                {
                    AiCreateImg();
                });
            }
        }

        private void CloseMethod()
        {
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "AiCreateImageView", false);
        }

        /// <summary>
        /// Frees the image list when the view is deactivated. ImageItems is created only in
        /// OnNavigatedTo and QueryAiHistory, so this relies on navigation having happened first,
        /// otherwise Clear is called on null.
        /// </summary>
        public void Deactivated()
        {
            ImageItems.Clear();
            GCUtil.BigDataGC();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance for every navigation to the view,
            // which is why OnNavigatedTo resets its state each time.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // When no name is passed, the previous PName stays, because the instance is reused.
            var pName = navigationContext.Parameters.GetValue<string>("PName");
            if (pName != null)
            {
                PName = pName;
            }
            CreatImging = false;
            NoticeText = Strings.AiCreateImageNotice;
            ImageItems = new ObservableCollection<ImageLibModel>();
            // With a name, generation starts at once; the history query below runs in both
            // branches, alongside any generation.
            if (string.IsNullOrEmpty(PName))
            {
                DefultImg = true;
            }
            else
            {
                CreateImageMethod();
            }

            // 查询历史
            QueryAiHistory();
        }


        /// <summary>
        /// Sends the product name as both image name and prompt and asks for one image. A task id
        /// starts polling with a reset counter; any other outcome shows the service message and
        /// clears the busy flag.
        /// </summary>
        private async void AiCreateImg()
        {
            CreatImging = true;
            var aiCreateImageRequest = new AiCreateImageRequest();
            aiCreateImageRequest.imgCategory = 2;
            aiCreateImageRequest.imgName = PName; // 菜品名称
            aiCreateImageRequest.imgNumber = 1; // 1张
            aiCreateImageRequest.otherPrompt = PName; // 提示词

            // 异步提交任务
            var result = await _productAddService.AiJobSubmit(aiCreateImageRequest);

            if (result.Success && result.Data != null && !string.IsNullOrEmpty(result.Data.taskId))
            {
                // 异步查询结果
                querycount = 0;
                QueryAiImg(result.Data.taskId);

            }
            else
            {
                Toast.ShowTwo(result.Message, MessageBoxImage.None);
                CreatImging = false;
            }
        }

        /// <summary>
        /// Counts polls for the current job and is used only to animate the notice dots.
        /// </summary>
        int querycount = 0;

        private async void QueryAiImg(string taskId)
        {
            querycount++;
            // Strips all trailing dots, then adds querycount % 3 + 1 dots: poll 1 gives 2 dots,
            // poll 2 gives 3, poll 3 gives 1, poll 4 gives 2 again.
            NoticeText = NoticeText.TrimEnd('.');
            var count = querycount % 3;
            for (int i = 0; i <= count; i++)
            {
                NoticeText += ".";
            }
            // 查询任务
            var result = await _productAddService.AiJobQuery(taskId);
            // 判断结果，=成功 或者 失败 跳出 循环
            if (result.Success && result.Data != null)
            {
                // Statuses 2 and 3 end polling and refresh the history, and 3 also shows
                // resultMsg. Any other status waits 500 ms and calls this method again without
                // awaiting it, so polling continues until a final status or a failed query.
                switch (result.Data.taskStatus)
                {
                    case 2:
                        CreatImging = false;
                        QueryAiHistory();
                        break;
                    case 3:
                        CreatImging = false;
                        QueryAiHistory();
                        Toast.ShowTwo(result.Data.resultMsg, MessageBoxImage.None);
                        break;
                    default:
                        await Task.Delay(500);
                        QueryAiImg(taskId);
                        break;
                }
            }
            else
            {
                // A failed or empty query stops polling silently, without a toast.
                CreatImging = false;
            }
        }

        /// <summary>
        /// A null or unsuccessful result leaves ImageItems unchanged. On success a new collection
        /// is built on the UI thread, each entry flagged AiPainting, with Url as returned and
        /// LocalUrl built by ResourceUtil. The whole collection is swapped in, then the first item
        /// is marked selected and passed to SelectImageMethod so OK has a selection to return.
        /// </summary>
        private async void QueryAiHistory()
        {
            var result = await _productAddService.AiHistory();
            if (result != null && result.success)
            {
                InvocationHelper.DispatchInUiThread(() =>
                {
                    var aiImages = new ObservableCollection<ImageLibModel>();
                    foreach (var image in result.imgUrls)
                    {
                        var img = new ImageLibModel { AiPainting = true, Url = image };
                        img.LocalUrl = ResourceUtil.BuildOssmapImageUrl(image, true);
                        aiImages.Add(img);
                    }
                    ImageItems = aiImages;
                    if (ImageItems.Count > 0)
                    {
                        ImageItems[0].IsSelected = true;
                        SelectImageMethod(ImageItems[0]);
                    }
                });
            }
        }
    }
}
