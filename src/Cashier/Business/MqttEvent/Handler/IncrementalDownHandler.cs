/*
 * Handles an incremental-download push. The message's type string is read as a number and mapped
 * to a download kind, and a silent download of the matching item type starts. When it finishes, a
 * callback reloads the dependent state on the WPF UI thread: store info, payment hotkeys, cloud
 * system settings plus a product refresh event, or the secondary screen. Empty types and kinds
 * outside the four handled cases are ignored.
 */
using Cashier.Model.Enums;
using Cashier.Model.Sys.MqttPayload;
using NLog;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Cashier.Common.Event;
using Cashier.Data;
using Cashier.Infrastructure.Model;
using Cashier.Infrastructure.Model.Sync;
using Cashier.Infrastructure.Mqtt;
using Cashier.Main;
using Cashier.Main.ViewModels;
using Cashier.Model.DbEntity;
using Cashier.Service.DataSync;
using Prism.Events;
using Prism.Ioc;

namespace Cashier.Business.MqttEvent.Handler
{
    public class IncrementalDownHandler : AbstractMqttMessageHandler<MqttIncrementalDownModel>
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _ea;
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public IncrementalDownHandler()
        {

        }

        /// <summary>
        /// The container and event aggregator are used only inside download callbacks, for the
        /// payment hotkeys and the product refresh event.
        /// </summary>
        public IncrementalDownHandler(IContainerProvider containerProvider, IEventAggregator ea)
        {
            _containerProvider = containerProvider;
            _ea = ea;
        }

        public override void HandleBusiness(MqttIncrementalDownModel down)
        {
            if (down.type.IsNullOrEmpty())
            {
                return;
            }
            // The string goes through ToIntEx before the cast, so the enum values must match the
            // numbers the server sends.
            var downType = (EnumDownType)down.type!.ToIntEx();
            switch (downType)
            {
                case EnumDownType.DownloadStore:
                    StartDownloadByType<PosStoreInfo>(downType, datesaved =>
                    {
                        // Dispatcher.Invoke blocks the download callback until the UI thread has
                        // finished reloading.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            Pos.Instance.LoadStoreInfo();
                        });
                    });
                    break;
                case EnumDownType.DownloadPayments:
                    DownloadPaymentMethods(downType);
                    break;
                case EnumDownType.DownloadSystemSetting:
                    StartDownloadByType<SystemSetting>(downType, datesaved =>
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                Pos.Instance.LoadCloudSystemSettings();
                                _ea.GetEvent<RefreshProductEvent>().Publish("增量下载DownloadSystemSetting");
                            });
                        });
                    });
                    break;
                case EnumDownType.DownloadViceScreen:
                    StartDownloadByType<PosViceScreenAd>(downType, datesaved =>
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            SecondaryScreenManager.Instance.StartViceScreen();
                        });
                    });
                    break;
            }
        }

        #region 支付方式

        private void DownloadPaymentMethods(EnumDownType enumDownType)
        {
            StartDownloadByType<DownloadPayModel>(enumDownType, datesaved =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    _containerProvider.Resolve<MiveDorSetHotKeyViewModel>().LoadHotkey();
                });
            });
        }

        #endregion

        /// <summary>
        /// 静默下载，服务器推的增量下载，不提示界面
        /// </summary>
        private void StartDownloadByType<T>(EnumDownType enumDownType, Action<List<Task>> onSaved = null, Action? onCompelted = null) where T : DownloadItem, new()
        {
            // The download reports its saved tasks once through this callback. The list goes to
            // onSaved, then onCompelted runs, and each is skipped when null. The type parameter T
            // selects what is fetched.
            DataDownloader.Instance.DownloadOneSilence<T>(tasks =>
            {
                onSaved?.Invoke(tasks);
                onCompelted?.Invoke();
            });
        }
    }
}
