/*
 * Backs a small image view in the mask host region that offers replacing or deleting a product
 * image. Each action reports through the static ResultCallback with an action name and an
 * argument, then closes the region. What happens next is left to whoever set the callback.
 */
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Infrastructure.Enums;
using Product.Model.Response;
using System;
using System.Windows.Input;

namespace Product.Main.ViewModel
{
    public class UploadImageViewModel : Model.ProductBaseViewModel
    {
        private readonly INavRegionManager _navRegionManager;

        /// <summary>
        /// Shared by all instances. It receives "Upload" with the chosen file path, or "Delete"
        /// with null.
        /// </summary>
        public static Action<string, object> ResultCallback { get; set; }

        private ICommand _reUploadCommand;

        public ICommand ReUploadCommand
        {
            get => _reUploadCommand;
            set
            {
                if (Equals(_reUploadCommand, value)) return;
                _reUploadCommand = value;
                OnPropertyChanged();
            }
        }

        private ICommand _deleteCommand;
        public ICommand DeleteCommand
        {
            get => _deleteCommand;
            set
            {
                if (Equals(_deleteCommand, value)) return;
                _deleteCommand = value;
                OnPropertyChanged();
            }
        }

        public UploadImageViewModel(INavRegionManager navRegionManager)
        {
            _navRegionManager = navRegionManager;
            InitCommand();
        }

        private void InitCommand()
        {
            ReUploadCommand = new DelegateCommand(ReUploadMethod);
            DeleteCommand = new DelegateCommand(DeleteMethod);
        }

        private void ReUploadMethod()
        {
            // The filter limits the dialog to .jpg, .jpeg and .png files.
            var op = new OpenFileDialog
            {
                Filter = "图像文件(*.jpg;*.jpeg;*.png;)|*.jpg;*.jpeg;*.png;"
            };

            var result = op.ShowDialog();
            // ShowDialog returns a nullable bool. Cancelling gives false, so nothing is reported
            // and the view stays open.
            if (result == true)
            {
                ResultCallback?.Invoke("Upload",op.FileName);
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "UploadImageView", false);
            }
        }

        private void DeleteMethod()
        {
            // Unlike ReUploadMethod, this reports and closes at once, with no dialog in between.
            ResultCallback?.Invoke("Delete", null);
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "UploadImageView", false);
        }
    }
}
