/*
 * Drives the progress page shown while products are sent to barcode scales. On each navigation it
 * resets its state, starts a one-second elapsed-time timer and uploads to each scale in turn on a
 * pool thread. It passes itself as the IBarcodeProcess, so scale code reports progress and
 * messages through NotifyProcess. NotifyProcess moves updates onto the UI dispatcher. Only a 100%
 * report made after _uploading is cleared stops the timer and enables Confirm, and Confirm then
 * removes the view from its region.
 */
using HardwareDevice;
using HardwareDevice.BarcodeScale;
using HardwareDevice.Common.Enums;
using HardwareDevice.Interface;
using HardwareDevice.Model;
using NLog;
using Prism.Mvvm;
using Prism.Regions;
using Scales.Main.Common;
using Scales.Main.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ICommand = Prism.Commands.DelegateCommand;

namespace Scales.Main.ViewModel.BarCodeScale
{
    public class ScaleProcessViewModel : BindableBase, INavigationAware, IBarcodeProcess, IDisposable
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Created per navigation and torn down by CloseTimer; null when nothing is being timed.
        /// </summary>
        private DispatcherTimer _dispatcherTimer;
        private int _elapsedSeconds;
        /// <summary>
        /// True while the send loop runs, which keeps one scale's 100% report from ending the whole
        /// session.
        /// </summary>
        private bool _uploading;
        /// <summary>
        /// Raised after each appended log line so the view can scroll its log to the end.
        /// </summary>
        public event Action? ExcuteScrollToEnd;
        private readonly IRegionManager _regionManager;

        public ScaleProcessViewModel(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        private double processValue;

        public double ProcessValue
        {
            get => processValue;
            set
            {
                if (processValue == value) return;
                SetProperty(ref processValue, value);
            }
        }

        private string logs;

        public string Logs
        {
            get => logs;
            set
            {
                if (string.Equals(logs, value)) return;
                SetProperty(ref logs, value);
            }
        }

        private bool confirmIsEnabled;

        public bool ConfirmIsEnabled
        {
            get => confirmIsEnabled;
            set
            {
                if (confirmIsEnabled == value) return;
                SetProperty(ref confirmIsEnabled, value);
            }
        }

        private string timeConsuming;

        public string TimeConsuming
        {
            get => timeConsuming;
            set
            {
                if (string.Equals(timeConsuming, value)) return;
                SetProperty(ref timeConsuming, value);
            }
        }

        private string timeConsumingValue;

        public string TimeConsumingValue
        {
            get => timeConsumingValue;
            set
            {
                if (string.Equals(timeConsumingValue, value)) return;
                SetProperty(ref timeConsumingValue, value);
            }

        }

        private ICommand confirmCmd;

        public System.Windows.Input.ICommand ConfirmCmd
        {
            get
            {
                // Created on first read and reused afterwards.
                if (confirmCmd == null)
                {
                    confirmCmd = new ICommand(PerformConfirmCmd);
                }

                return confirmCmd;
            }
        }

        private void AppendMessage(string state)
        {
            // Runs on the UI thread inside NotifyProcess's dispatcher callback; each message
            // becomes one line.
            Logs += state + Environment.NewLine;
            ExcuteScrollToEnd?.Invoke();
        }

        private void PerformConfirmCmd()
        {
            // Closes the page by removing ScaleProcessView from BarCodeHostRegion.
            NavigationTools.RemoveView("BarCodeHostRegion", "ScaleProcessView", _regionManager);
        }

        /// <summary>
        /// Sends each list entry to its scale one after another on a pool thread. A failure on one
        /// scale is logged and the loop goes on to the next. Confirm stays disabled until every
        /// scale has been handled or the outer catch runs.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            try
            {
                // Confirm stays off until NotifyProcess sees the final 100% report or the catch
                // below runs.
                ConfirmIsEnabled = false;
                _uploading = true;
                // A null list makes the foreach throw inside Task.Run; the exception comes back
                // through the await and lands in the outer catch.
                var barcodeSendList = navigationContext.Parameters.GetValue<List<BarcodeSendList>>("BarcodeSendList");
                // IsNavigationTarget returns true, so Prism reuses this instance and a timer from
                // an earlier visit may still exist; it is removed before a new one is made.
                CloseTimer();
                _elapsedSeconds = 0;
                ProcessValue = 0;
                Logs = string.Empty;
                TimeConsuming = "已用时间：0秒";
                _dispatcherTimer = new DispatcherTimer
                {
                    Interval = TimeSpan.FromSeconds(1)
                };
                _dispatcherTimer.Tick += _dispatcherTimer_Tick;
                _dispatcherTimer.Start();
                await Task.Run(async () =>
                {
                    foreach (var item in barcodeSendList)
                    {
                        var barcodeScaleItem = item.ScaleItem;
                        // ProcessValue only grows inside NotifyProcess, so it is reset per scale:
                        // after scale one reaches 100, scale two's report of 30 shows as 30 only
                        // because of this reset.
                        Application.Current.Dispatcher.BeginInvoke(() => ProcessValue = 0, DispatcherPriority.Background);
                        // Each scale gets the driver chosen by its model and balanceId, its own
                        // products, the shared scale rules and this view model as the progress
                        // sink.
                        try
                        {
                            //此处将当前加载的电子秤规则传入进去
                            await BarcodeScaleManager.Instance.GetBarcodeScaleInstance(barcodeScaleItem.ScaleModel, barcodeScaleItem.BalanceId).DoUpload(barcodeScaleItem, item.Products,BarcodeScaleManager.Instance.ScaleRules,this);
                        }
                        catch (Exception ex)
                        {
                            // One scale's failure is only logged, and the loop moves on to the
                            // next scale.
                            _logger.Error(ex, barcodeScaleItem.ScaleModel.GetDesc() + "条码秤传秤异常");
                        }
                    }

                    
                });
                // _uploading is cleared before the final report, so NotifyProcess treats this 100
                // as completion and stops the timer and enables Confirm.
                _uploading = false;
                NotifyProcess(new BarCodeProgressEventArgs(100, string.Empty));
            }
            catch (Exception ex)
            {
                // An exception outside the per-scale try ends the session here: the timer stops,
                // Confirm is enabled and an error line is added to the log.
                _logger.Error(ex, "条码秤传秤异常");
                _uploading = false;
                CloseTimer();
                ConfirmIsEnabled = true;
                NotifyProcess(new BarCodeProgressEventArgs(100, "传秤异常"));
            }
        }

        private void _dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // DispatcherTimer ticks on its dispatcher, so this runs on the UI thread.
            _elapsedSeconds++;
            TimeConsuming = $"已用时间：{_elapsedSeconds}秒";
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // The existing instance is always reused when navigating to this view.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Leaving the page stops the clock; uploads already running are not cancelled.
            CloseTimer();
        }

        private void CloseTimer()
        {
            // Repeated calls do nothing once the timer is null.
            if (_dispatcherTimer != null)
            {
                //这里防止没点开查看返回 没直接秤传 导致秤秒数一直计时问题修正
                _dispatcherTimer.Stop();
                _dispatcherTimer.Tick -= _dispatcherTimer_Tick;
                _dispatcherTimer = null;
            }
        }

        public void Dispose()
        {
            CloseTimer();
        }

        /// <summary>
        /// Called from upload code on pool threads and from OnNavigatedTo; reports that are null or
        /// outside 0..100 are dropped.
        /// </summary>
        public void NotifyProcess(BarCodeProgressEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            if (args.ProgressValue < 0 || args.ProgressValue > 100)
            {
                return;
            }

            // Bound properties change only through the dispatcher, at Background priority.
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                // Progress never moves backward within one scale; a lower value is ignored, but
                // its message is still logged.
                if (args.ProgressValue > ProcessValue)
                {
                    ProcessValue = args.ProgressValue;
                }

                if (!string.IsNullOrWhiteSpace(args.Message))
                {
                    AppendMessage(args.Message);
                }


                //秤传输完成发送指令
                if (args.ProgressValue >= 100 && !_uploading)
                {
                    CloseTimer();
                    //定秤完成允许点击完成返回
                    ConfirmIsEnabled = true;
                }
            }, DispatcherPriority.Background);
        }


    }
}
