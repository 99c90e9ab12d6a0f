/*
 * Receives IOT down-data notification messages and routes each one, by its messageType string, to
 * a private routine that parses the JSON payload and acts on it. Product and stock notices are not
 * handled at once. They are queued into two BatcherSingleton queues set up in the constructor, and
 * the batch callbacks later merge the queued messages and make one service call. Third-party order
 * notices are passed to TakeOrderMessageProcessor, keyed by order number. Activation, pay-code,
 * permission, template, promotion and share-pay notices update global state, persisted settings or
 * the UI. Work is moved to the UI thread or the thread pool where the routine needs it.
 */
using System.Windows.Media.Animation;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Interface;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Model.Login;
using Cashier.Infrastructure.Mqtt;
using Cashier.Main.Assests;
using Cashier.Main.Business.MqttEvent.Handler.TakeOrder;
using Cashier.Main.Business.MqttEvent.Handler.TakeOrder.Model;
using Cashier.Main.ViewModels;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Main.ViewModels.Pay;
using Cashier.Main.Views.Goods;
using Cashier.Model.Context;
using Cashier.ApplicationLayer.Models.Coupon.Response;
using Shared.Language.Strings;
using Infrastructure.Enums;
using Cashier.Model.Login;
using Cashier.Model.RequestParam.Login;
using Cashier.Model.Sys.MqttPayload;
using Cashier.Service.Interface;
using Cashier.Service.Singleton;
using Infrastructure.DTO.SoundPlay;
using NLog;
using Order.Core;
using Order.Core.Event;
using Order.Core.Interfaces;
using Order.Core.Models;
using Order.Core.Models.TakeOrder;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Regions;
using Printer.Core.Interface;
using Product.Core.Events;
using Product.Core.Interfaces;
using Ext = System.ObjectExtensions;
using Cashier.Dtos.Order;
using Shared.Services.Service.Speech;
using Shared.Util.Extensions;
using Prism.Ioc;
using Shared.Util.Helper;
using Cashier.Dtos.Norify;
using System;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Business.MqttEvent.Handler
{
	/// <summary>
	///   IOT消息下发通知
	/// </summary>
	public class DownDataNotifyHandler : AbstractMqttMessageHandler<MqttDownDataNotifyModel>
	{
		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Created here rather than injected; it persists the device activation status and the
		/// member switch.
		/// </summary>
		private readonly UserService _userService = new UserService();
		private readonly IEventAggregator _ea;
		private readonly INotifyProductIncrInfo _notifyProductIncrInfo;
		private readonly IProductStockService _productStockService;
		private readonly IAppOrderService _appOrderService;
		/// <summary>
		/// Every third-party order notice first launches this processor for an order number, then
		/// sends the update to it under that same number.
		/// </summary>
		private readonly TakeOrderMessageProcessor _takeOrderProcessor;
		/// <summary>
		/// Despite the field name, this holds the printer module service; it is used only to
		/// synchronise print templates for type 701.
		/// </summary>
		private readonly IPrinterModulsService _templateService;
		private readonly IContainerProvider _containerProvider;
		private readonly IPromotionService _promotionService;
		private readonly IRegionManager _regionManager;

		// 库存信息通知处理任务定义：同步任务 5秒一次 每次先移除数据在处理
		private const int StockSyncMaxSeconds = 5;

		// 商品信息通知处理任务定义：同步任务 3秒一次 成功执行一次移除一个数据 失败直接丢弃 下次服务启动时会重新同步增量号
		private const int ProductSyncMinSeconds = 3;

		/// <summary>
		/// Stores the injected services and configures both batch queues. leftNavigation is not
		/// kept in a field: only the stock queue's gate closure captures it.
		/// </summary>
		public DownDataNotifyHandler(IContainerProvider containerProvider, IEventAggregator ea, INotifyProductIncrInfo notifyProductIncrInfo,
			IProductStockService productStockService, IAppOrderService appOrderService, TakeOrderMessageProcessor takeOrderProcessor,
			IPrinterModulsService printerModulsService, ILeftNavigation leftNavigation, IPromotionService promotionService, IRegionManager regionManager)
		{
			_ea = ea;
			_regionManager = regionManager;
			_notifyProductIncrInfo = notifyProductIncrInfo;
			_productStockService = productStockService;
			_appOrderService = appOrderService;
			_takeOrderProcessor = takeOrderProcessor;
			_templateService = printerModulsService;
			_containerProvider = containerProvider;
			_promotionService = promotionService;

			// 库存5s一次的批处理任务定义初始化 (上限 180，允许较大的批次)
			BatcherSingleton<MessageStockData>.Configure(
				"库存同步",
				180,
				TimeSpan.FromSeconds(StockSyncMaxSeconds),
				BatchSockASync,
				() =>
				{
					// 只有在商品管理界面时才作为处理任务执行
					var selectMenu = leftNavigation.GetSelectMenu();
					return selectMenu == MenuType.Goods;
				}
			);

			// 商品信息进行批处理 允许大批次 (例如最大允许 int.MaxValue) 执行周期为三秒
			BatcherSingleton<MessageData>.Configure(
				"商品增量文件同步",
				int.MaxValue,
				TimeSpan.FromSeconds(ProductSyncMinSeconds),
				BatchProductUpdateAsync
			);
		}

		/// <summary>
		///  处理商品推送 IOT通知过来的数据
		/// </summary>
		/// <returns></returns>
		private async Task BatchProductUpdateAsync(List<MessageData> listMsg)
		{
			// An empty or null batch returns without logging anything.
			if (listMsg == null || !listMsg.Any())
			{
				return;
			}
			else
			{
				_logger.Info("开始执行商品iot通知合并处理任务");
				// The merge runs on the thread pool. Errors raised while merging or logging are
				// caught and logged here.
				await Task.Run(() =>
				{
					try
					{
						// 合并处理商品增量文件通知：按下载标签分组，每组只保留最新版本
						Dictionary<string, IotNotifyProductIncrInfoDto> bestByTag = new Dictionary<string, IotNotifyProductIncrInfoDto>();
						foreach (MessageData msg in listMsg)
						{
							if (msg != null && msg.productIncrInfo != null && msg.productIncrInfo.Any())
							{
								foreach (IotNotifyProductIncrInfoDto info in msg.productIncrInfo)
								{
									if (bestByTag.TryGetValue(info.downloadDataTagName, out IotNotifyProductIncrInfoDto existedInfo))
									{
										if (info.latestVersion > existedInfo.latestVersion)
										{
											bestByTag[info.downloadDataTagName] = info;
										}
									}
									else
									{
										bestByTag[info.downloadDataTagName] = info;
									}
								}
							}
						}
						// Reached when every queued message had a null or empty increment list.
						if (!bestByTag.Any())
						{
							_logger.Info($"商品iot通知合并处理任务结束，最终没有需要处理的增量文件");
							return;
						}

						List<IotNotifyProductIncrInfoDto> listDto = bestByTag.Values.ToList();
						_logger.Info($"商品iot通知合并处理任务结束,iot推送集合总数={listMsg.Sum(o => o.productIncrInfo.Count)}，合并后集合总数={bestByTag.Count}，合并结果={listDto.ToIgnoreJsn()}");

						// 执行业务处理：调用商品服务
						_notifyProductIncrInfo.NotifyProductUpdateAsync(listDto).ConfigureAwait(false);
					}
					catch (Exception ex)
					{
						_logger.Error(ex, "商品iot通知合并处理任务失败");
					}
				}).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// 库存通知批次处理任务
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		private async Task BatchSockASync(List<MessageStockData> list)
		{
			// Spec ids are flattened across all queued messages and deduplicated. Example: [1,2]
			// and [2,3] give a total of 4 and a distinct set of 1,2,3. The store and tenant come
			// from the first message only, so the whole batch is sent under those values.
			var all = list.SelectMany(item => item.productSpecId);
			var ids = all.Distinct();
			_logger.Info($"开始执行库存合并任务，总数={list.Sum(o => o.productSpecId.Count)}，去重后总数={ids.Count()}");
			await _productStockService.NotifyStockUpdateAsync(ids.ToList(), list[0].storeId, list[0].tenantId).ConfigureAwait(false);
		}

		#region 业务分发

		/// <summary>
		/// Each type is tested with its own if rather than else-if, but a type value can match at
		/// most one branch, so one routine runs at most. Unknown types are ignored. Types 2 and 5
		/// are queued onto the UI thread with BeginInvoke; the others run on the calling thread.
		/// </summary>
		public override void HandleBusiness(MqttDownDataNotifyModel messageObject)
		{
			if (messageObject == null)
				return;

			if (messageObject.messageType == "1")
			{
				//商品新增、修改、删除IOT通知
				HandleProductEvent(messageObject);
			}

			if (messageObject.messageType == "2")
			{
				//激活状态通知
				Common.Util.UIThreadHelper.BeginInvoke(() =>
				{
					HandleActiveEvent(messageObject);
				});
			}

			if (messageObject.messageType == "3")
			{
				//IOT通知产品库存更新通知 
				HandleProductStockEvent(messageObject);
			}

			// This type is compared with a shared constant instead of a literal. The handler
			// returns a Task that is not awaited here.
			if (messageObject.messageType == Consts.MqttPromotionUpdate)
			{
				HandlePromotionUpdateEvent(messageObject);
			}

			if (messageObject.messageType == "5")
			{
				//广告设置更新
				Common.Util.UIThreadHelper.BeginInvoke(() =>
				{
					HandleAdvertisementUpdateEvent();
				});
			}

			if (messageObject.messageType == "100")
			{
				//外卖订单新建
				HandleThirdOrderEvent(messageObject);
			}

			// All six status types share one handler. The numeric type travels inside the update
			// object, so the processor can tell them apart.
			if (messageObject.messageType == "101" || messageObject.messageType == "102" || messageObject.messageType == "103" ||
				messageObject.messageType == "104" || messageObject.messageType == "105" || messageObject.messageType == "106")
			{
				//外卖订单接单， 外卖订单拒单   外卖订单制作完成   外卖订单配送状态  外卖订单取消  外卖订单完成
				HandleThirdOrderNotifyEvent(messageObject);
			}
			if (messageObject.messageType == "107")
			{
				//外卖订单退款
				HandleThirdOrderNotifyRefund(messageObject);
			}
			if (messageObject.messageType == "108")
			{
				// 跨终端订单处理
				Handle108Event(messageObject);
			}
			if (messageObject.messageType == "111")
			{
				// 新建订单 补单
				Handle111Event(messageObject);
			}
			if (messageObject.messageType == "602")
			{
				// 602 推送付款码
				HandlePushQrPayCodeEvent(messageObject);
			}

			if (messageObject.messageType == "603")
			{
				// 603 会员功能或者团购功能权限变更
				HandleMemberPermission(messageObject);
			}

			if (messageObject.messageType == "701")
			{
				// 701 小票模版、海报模版 发生变更
				HandlePrintTemplate(messageObject);
			}
			if (messageObject.messageType == "109")
			{
				// 109 分享付 收款订单 支付状态变化通知
				HandleSharePayOrderStatus(messageObject);
			}

			if (messageObject.messageType == "110")
			{
				// 110 分享付 待支付订单通知
				HandleSharePayNoPayOrder(messageObject);
			}
		}

		#endregion 业务分发

		#region IOT处理

		/// <summary>
		/// iot更新促销活动通知
		/// </summary>
		/// <param name="messageObject"></param>
		private async Task HandlePromotionUpdateEvent(MqttDownDataNotifyModel messageObject)
		{
			// Promotions are reloaded first. The cart is refreshed only when
			// PayConfig.Instance.IsPay is false, so a cart in the middle of payment is left as it
			// is. The static flag is set before the refresh so that the refresh can see it.
			_logger.Info("iot更新促销活动");
			await _promotionService.UpdatePromotionAsync();
			if (!PayConfig.Instance.IsPay)
			{
				ShoppingCartService.PendingIotPromotionEndedAlert = true;
				var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
				shoppingCartService.RefreshShoppingCartItem(false);
			}
		}

		/// <summary>
		/// 广告设置更新事件
		/// 当收到广告设置更新通知时，停止第二屏轮播并重新加载广告
		/// </summary>
		private async Task HandleAdvertisementUpdateEvent()
		{
			// The running carousel is stopped before the reload, so it does not keep cycling the
			// old advertisement set while new ones load.
			SecondaryScreenManager.Instance.StopCarouselTask();
			await SecondaryScreenManager.Instance.LoadAdvertisementsAsync();
		}
		#region 激活

		private void HandleActiveEvent(MqttDownDataNotifyModel messageObject)
		{
			// The payload is AES-decrypted with the POS token as the key. An empty result drops
			// the message before any global state changes.
			string aes = new CommonMethods().AESDecrypt(PosInfo.PosToken, messageObject.messageData.ToString());
			if (string.IsNullOrEmpty(aes))
			{
				return;
			}

			messageObject.data = aes.ToObject<MqttDeviceActiveModel>();
			if (messageObject.data == null)
			{
				return;
			}

			// activationMassage 1 or 2 counts as activated, and any other value as not activated.
			// Only value 2 sets DeviceExpireDate, so for other values the previous expiry stays in
			// Global.
			Global.IsActivation = messageObject.data.activationMassage == 1 || messageObject.data.activationMassage == 2;
			Global.ActivationStatus = messageObject.data.activationMassage;
			if (messageObject.data.activationMassage == 2)
				Global.DeviceExpireDate = messageObject.data.expirationDate.ToDateTime();

			// 设备有效期
			DeviceActiveInfo deviceInfo = _userService.GetActiveStatus();
			// If nothing is stored yet, a new record is created. The status and the raw
			// expirationDate string are saved whichever activation value arrived.
			if (deviceInfo == null)
				deviceInfo = new DeviceActiveInfo();
			deviceInfo.activeStatus = Global.ActivationStatus;
			deviceInfo.deviceExpireDate = messageObject.data.expirationDate;
			_userService.SaveActiveStatus(deviceInfo);

			// 激活图标变化
			var mainTopBarViewModel = _containerProvider.Resolve<MainTopBarViewModel>();
			// The activation event is published only on activation. ActivationStatusChange below
			// runs in every case, so the top-bar icon also reflects a deactivation.
			if (Global.IsActivation)
			{
				// 激活完成，记录dongle插拔状态，在启动和任务中做POS机端激活后用上
				_ea.GetEvent<DeviceActiveEvent>().Publish(new MessageBase(MessageOpType.Edit));
			}

			mainTopBarViewModel.ActivationStatusChange();
			
		}

		#endregion 激活

		#region 商品

		private void HandleProductEvent(MqttDownDataNotifyModel messageObject)
		{
			// Null, blank, unparsable or increment-free payloads are all dropped. Only a parse
			// failure is logged.
			if (messageObject.messageData == null)
			{
				return;
			}

			var dataStr = messageObject.messageData.ToString();
			if (string.IsNullOrWhiteSpace(dataStr))
			{
				return; // 对于空消息直接跳过
			}

			MessageData message = null;
			try
			{
				message = JsonConvert.DeserializeObject<MessageData>(dataStr);
			}
			catch (Exception ex)
			{
				_logger.Error("商品数据同步消息解析失败：" + ex.Message);
			}

			if (message == null)
			{
				return;
			}

			if (message.productIncrInfo.IsNullOrEmpty())
			{
				return;
			}

			// （批处理）处理增量文件推送数据
			BatchRequest<MessageData> request = new BatchRequest<MessageData>
			{
				Items = message,
				Ids = new List<long>() // 我们定义的数据类型是多个 同一下载类型 商品的下载类型可能有多个 促销的下载类型可能有多个
			};

			// 队列添加待处理任务
			BatcherSingleton<MessageData>.Instance.Enqueue(request);
		}


		/// <summary>
		/// 接收处理IOT更新通知消息,库存相关通知处理
		/// </summary>
		/// <param name="messageObject"></param>
		private void HandleProductStockEvent(MqttDownDataNotifyModel messageObject)
		{
			// Parsing, validation and enqueueing all sit inside one try, so a malformed stock
			// payload is logged and dropped.
			if (messageObject.messageData == null)
			{
				return;
			}

			var dataStr = messageObject.messageData.ToString();
			if (string.IsNullOrWhiteSpace(dataStr))
			{
				return; // 对于空消息直接跳过
			}

			MessageStockData messageId = null;
			try
			{
				messageId = JsonConvert.DeserializeObject<MessageStockData>(dataStr);
				if (messageId == null)
				{
					return;
				}

				if (messageId.productSpecId.IsNullOrEmpty())
				{
					return;
				}

				// （批处理）处理库存增量文件推送数据
				BatchRequest<MessageStockData> request = new BatchRequest<MessageStockData>
				{
					Items = messageId,
					Ids = messageId.productSpecId
				};

				// 队列添加待处理任务
				BatcherSingleton<MessageStockData>.Instance.Enqueue(request);
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "库存同步IOT处理失败：" + ex.Message);
				return;
			}
		}

		#endregion

		#region 订单 108

		/// <summary>
		/// Continues only if refundOrderNo or orderNo is present; both values are passed on, even
		/// when one is empty. The host request runs on the thread pool, so this method returns
		/// before it finishes. The catch covers only the parsing and checks.
		/// </summary>
		private void Handle108Event(MqttDownDataNotifyModel messageObject)
		{
			// 跨终端退款 需要请求 主机，获取上游订单的状态
			if (messageObject.messageData == null)
			{
				return;
			}

			var dataStr = messageObject.messageData.ToString();
			if (string.IsNullOrWhiteSpace(dataStr))
			{
				return; // 对于空消息直接跳过
			}

			MessageData108 messageStockData = null;
			try
			{
				messageStockData = JsonConvert.DeserializeObject<MessageData108>(dataStr);
				if (messageStockData == null)
				{
					return;
				}

				if (messageStockData.refundOrderNo.IsNullOrEmpty() && messageStockData.orderNo.IsNullOrEmpty())
				{
					return;
				}
				
				// 请求主机

				// - 同步订单状态  走退款的
				Task.Run(async () =>
				{
					await _appOrderService.SaveOtherOrder(messageStockData.refundOrderNo, messageStockData.orderNo);
				});
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "跨终端退款处理失败：" + ex.Message);
				return;
			}
		}

		/// <summary>
		/// Reuses the 108 payload model but needs only orderNo; any refund number in it is ignored
		/// here. The server order is fetched on the thread pool after this method returns.
		/// </summary>
		private void Handle111Event(MqttDownDataNotifyModel messageObject)
		{
			// 补单 需要请求 主机，获取订单
			if (messageObject.messageData == null)
			{
				return;
			}

			var dataStr = messageObject.messageData.ToString();
			if (string.IsNullOrWhiteSpace(dataStr))
			{
				return; // 对于空消息直接跳过
			}

			MessageData108 messageStockData = null;
			try
			{
				messageStockData = JsonConvert.DeserializeObject<MessageData108>(dataStr);
				if (messageStockData == null)
				{
					return;
				}

				if (String.IsNullOrEmpty(messageStockData.orderNo))
				{
					return;
				}

				// 请求主机

				// - 补单 不是退款的
				Task.Run(async () =>
				{
					await _appOrderService.SaveServerOrder(messageStockData.orderNo);
				});
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "补单处理失败：" + ex.Message);
				return;
			}
		}

		#endregion

		#region 订单 100 外卖

		/// <summary>
		/// The raw JSON, the parsed model, the order time and the message type converted to int are
		/// all packed into the update. The processor is launched for the order number before the
		/// update is sent to it.
		/// </summary>
		private void HandleThirdOrderEvent(MqttDownDataNotifyModel messageObject)
		{
			string messageJsonStr = messageObject.messageData.ToString();
			if (string.IsNullOrWhiteSpace(messageJsonStr))
			{
				return; // 对于空消息直接跳过
			}

			IotTakeOrderEventGet message100 = null;
			try
			{
				message100 = JsonConvert.DeserializeObject<IotTakeOrderEventGet>(messageJsonStr);
			}
			catch (Exception ex)
			{
				_logger.Error("三方订单IOT推送错误：" + ex.Message);
			}

			if (message100 == null)
				return;

			_logger.Info($"【IOT三方订单】【{messageObject.messageType}】【orderNo：{message100.OrderNo}】");

			if (string.IsNullOrEmpty(message100.OrderNo))
				return;
			_takeOrderProcessor.LaunchOrderMessageProcessor(message100.OrderNo);

			UpdateData100 data =
				new UpdateData100(message100.OrderNo, messageJsonStr, message100, message100.OrderTime, (messageObject.messageType).ToInt());
			_takeOrderProcessor.SendMessageToOrder(
				message100.OrderNo,
				data
			);
		}

		#endregion

		#region 订单 101  102  103  104  105 106外卖

		private void HandleThirdOrderNotifyEvent(MqttDownDataNotifyModel messageObject)
		{
			string messageJsonStr = messageObject.messageData.ToString();
			if (string.IsNullOrWhiteSpace(messageJsonStr))
			{
				return; // 对于空消息直接跳过
			}

			IotThirdOrderEventNotice messageNotice = null;
			try
			{
				messageNotice = JsonConvert.DeserializeObject<IotThirdOrderEventNotice>(messageJsonStr);
			}
			catch (Exception ex)
			{
				_logger.Error("【三方订单通知】IOT推送错误：" + ex.Message);
			}

			if (messageNotice == null)
				return;

			// The IOT message type and the payload's own Time are copied onto the notice, so the
			// processor can see which status change it is and when it happened.
			messageNotice.IotMessageType = messageObject.messageType;
			messageNotice.IotMessageTime = messageNotice.Time;
			_logger.Info($"【IOT三方订单】【{messageObject.messageType}】【orderNo：{messageNotice.OrderNo}】");
			if (string.IsNullOrEmpty(messageNotice.OrderNo))
				return;
			_takeOrderProcessor.LaunchOrderMessageProcessor(messageNotice.OrderNo);

			UpdateDataStatusChange dataChange =
				new UpdateDataStatusChange(messageNotice.OrderNo, messageJsonStr, messageNotice, messageNotice.Time, (messageObject.messageType).ToInt());
			_takeOrderProcessor.SendMessageToOrder(
				messageNotice.OrderNo,
				dataChange
			);
		}

		private void HandleThirdOrderNotifyRefund(MqttDownDataNotifyModel messageObject)
		{
			string messageJsonStr = messageObject.messageData.ToString();
			if (string.IsNullOrWhiteSpace(messageJsonStr))
			{
				return; // 对于空消息直接跳过
			}

			IotThirdOrderEventRefund messageNotice = null;
			try
			{
				messageNotice = JsonConvert.DeserializeObject<IotThirdOrderEventRefund>(messageJsonStr);
			}
			catch (Exception ex)
			{
				_logger.Error("【三方订单通知】IOT推送错误：" + ex.Message);
			}

			if (messageNotice == null)
				return;

			messageNotice.IotMessageType = messageObject.messageType;
			messageNotice.IotMessageTime = messageNotice.Time;
			_logger.Info($"【IOT三方订单】【{messageObject.messageType}】【orderNo：{messageNotice.OrderNo}】");
			if (string.IsNullOrEmpty(messageNotice.OrderNo))
				return;
			// The presence check is on OrderNo, but routing uses RefundOrderNo: the processor
			// launch and the update are both keyed by the refund number.
			_takeOrderProcessor.LaunchOrderMessageProcessor(messageNotice.RefundOrderNo);

			UpdateDataRefund updateData =
				new UpdateDataRefund(messageNotice.RefundOrderNo, messageJsonStr, messageNotice, messageNotice.Time, (messageObject.messageType).ToInt());
			_takeOrderProcessor.SendMessageToOrder(
				messageNotice.RefundOrderNo,
				updateData
			);
		}

		#endregion

		#region 602 推送付款码

		/// <summary>
		/// Delivers a pushed payment code as if it had been scanned into whatever has focus.
		/// Dispatcher.Invoke is synchronous, so an exception thrown inside it reaches the catch
		/// below.
		/// </summary>
		private void HandlePushQrPayCodeEvent(MqttDownDataNotifyModel messageObject)
		{
			var dataStr = messageObject.messageData?.ToString();
			if (string.IsNullOrWhiteSpace(dataStr))
			{
				_logger.Warn("推送付款码：messageData为空字符串，终止处理");
				return;
			}

			PushQrPayCodeObject602 message = null;
			try
			{
				message = JsonConvert.DeserializeObject<PushQrPayCodeObject602>(dataStr);
				if (message == null)
				{
					_logger.Warn("HandlePushQrPayCodeEvent：反序列化失败，终止处理");
					return;
				}

				if (string.IsNullOrWhiteSpace(message.qrCode))
				{
					_logger.Warn("推送付款码：message.DataQrcodeInfo[0].QrCode为空字符串，终止处理");
					return;
				}

				Application.Current.Dispatcher.Invoke(() =>
				{
					// 1. 获取当前焦点上下文
					object vm = GetFocusViewModelHelper.GetFocusedViewModel();
					Control c = GetFocusViewModelHelper.GetFocusedControl();
					string maskedQr = MaskQrCode(message.qrCode);

					// ✅ 模仿Barcode.LostFocus事件：先填充TextBox文本
					if (c is TextBox tb)
					{
						tb.Text = message.qrCode;

						// 2. 根据VM类型处理（参考CustomizedTextBox的OnKeyDown逻辑）
						if (vm is ShoppingCartViewModel)
						{
							// ✅ 购物车专用：模拟Enter键（对应Barcode.LostFocus + 模拟回车）
							var e = new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(tb), 0, Key.Enter)
							{
								RoutedEvent = Keyboard.PreviewKeyDownEvent
							};
							tb.RaiseEvent(e);
							_logger.Info($"扫码触发ShoppingCartViewModelEnter：接收602iot处理, qrCode(脱敏):{maskedQr}");
						}
						else if (vm is MainTopBarViewModel mainVm)
						{
							// ✅ 收款页面专用：调用HandleScanned（保留原有逻辑）
							mainVm.HandleScanned(message.qrCode);
							_logger.Info($"扫码触发MainTopBarViewModelEnter：接收602iot处理, qrCode(脱敏):{maskedQr}");
						}
						else
						{
							// ✅ 其他场景：模拟Enter键（对应Barcode.LostFocus + 模拟回车）
							var e = new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(tb), 0, Key.Enter)
							{
								RoutedEvent = Keyboard.KeyDownEvent
							};
							tb.RaiseEvent(e);
							_logger.Info($"扫码触发Enter：接收602iot处理, qrCode(脱敏):{maskedQr}");
						}
					}
					else // 非输入控件，保留原有EventAggregator逻辑
					{
						_ea.GetEvent<ScanBarCodeEvent>().Publish(message.qrCode);
						_logger.Info($"推送付款码：推送事件付款码iot处理, qrCode(脱敏):{maskedQr}");
					}
				});
			}
			catch (Exception ex)
			{
				_logger.Error($"推送付款码：反序列化失败：错误信息={ex.Message}", ex);
				return;
			}
		}

		/// <summary>
		/// 付款码日志脱敏：取前2位+后2位，中间用*填充
		/// 示例：13****88
		/// </summary>
		private string MaskQrCode(string qrCode)
		{
			// Example: "12345" becomes "12****45". Any code of four characters or fewer becomes
			// "****". Four stars are always used, whatever the hidden length, so the log never
			// shows how long the code is.
			if (string.IsNullOrEmpty(qrCode) || qrCode.Length <= 4)
				return "****"; // 过短付款码直接全脱敏

			// 保留前2位 + 后2位，中间打码
			return qrCode.Substring(0, 2) + "****" + qrCode.Substring(qrCode.Length - 2);
		}

		#endregion

		#region 603 （POS机会员/团购/分享付权限变更）

		/// <summary>
		/// Only moduleCode "HY" and "SFTG" are acted on; other codes are parsed and then ignored.
		/// openStatus "1" means on.
		/// </summary>
		private void HandleMemberPermission(MqttDownDataNotifyModel messageObject)
		{
			var dataStr = messageObject.messageData?.ToString();
			if (string.IsNullOrWhiteSpace(dataStr))
			{
				_logger.Warn("HandleMemberPermission：messageData为空字符串，终止处理");
				return;
			}

			PermissionDataObject603 message = null;
			try
			{
				message = JsonConvert.DeserializeObject<PermissionDataObject603>(dataStr);
			}
			catch (Exception ex)
			{
				_logger.Error($"HandleMemberPermission：反序列化失败：原始数据={dataStr}，错误信息={ex.Message}", ex);
				return;
			}

			if (message == null)
			{
				_logger.Warn("HandleMemberPermission：反序列化失败，终止处理");
				return;
			}

			if (message.moduleCode == "HY")
			{
				// 105 会员模块
				Global.MemberOpenSwitch = message.openStatus == "1"; //会员开关状态 true:开，false:关
				try
				{
					// 更新开关状态
					_userService.SaveMemberOpenSwitch(Global.UserInfo, message.openStatus);
				}
				catch (Exception e)
				{
					_logger.Error(e, $"会员权限变更IOT处理失败：{e.Message}");
				}

				#region  客户端-通行码 需要跟随会员权限变化

				try
				{
					// 旧版本客户端不处理消息类型是1 的数据
					if ((message.virtualMerchant == 1 && Ext.ToInt(messageObject.messageVersion) >= 110))
					{
						// 需要更新 并且要通行码数据
						Task.Run(async () =>
						{
							var loginResponse = await _containerProvider.Resolve<ILoginService>().MerchantAccessQuery(null);
							if (loginResponse == null || !loginResponse.Success || string.IsNullOrEmpty(loginResponse.data))
							{
								_logger.Info($"IOT{messageObject.messageType}更新商户信息失败");
								return;
							}

							loginResponse.ReturnData = loginResponse.data.ToObject<MerchantAccessResultData>();
							ShareData.AccessQrCode = loginResponse.ReturnData.accessUrl;
							// 保存
							AccessHelper.UpdateLogionInfo(loginResponse.ReturnData);
						});
					}
				}
				catch (Exception e)
				{
					// 不处理
				}

				#endregion
			}
			else if (message.moduleCode == "SFTG")
			{
				// 107  团购开关  分享付总开关 （针对分享付 店铺与该开关 请求权限接口重新获取权限；针对团购，需要重新获取平台列表)
				try
				{
					// Both lists are replaced before the rebuild, so earlier platforms are dropped
					// even when config is empty or the switch is off. OpenStatus is 1 for on and 2
					// for anything else.
					LocalCouponInfo.AuthorizationPlatform = new List<object>();
					LocalCouponInfo.CouponCompanyInfos = new List<CouponCompanyInfo>();
					LocalCouponInfo.OpenStatus = message.openStatus == "1" ? 1 : 2;
					if (!string.IsNullOrEmpty(message.config))
					{
						var channelList =
							JsonConvert.DeserializeObject<List<TypeChannelListItem>>(message.config);
						// Channels are registered only when the switch is on. Every channel is
						// added to AuthorizationPlatform, but company info is added only once per
						// channel type. A channel that matches no case gets no company info.
						if (channelList != null && channelList.Any() && LocalCouponInfo.OpenStatus == 1)
						{
							channelList.ForEach(q =>
							{
								LocalCouponInfo.AuthorizationPlatform.Add(q);
								if (LocalCouponInfo.CouponCompanyInfos.Exists(a => (int)a.ChannelType == q.channel))
									return;
								switch (q.channel)
								{
									case (int)GroupBuyChannelType.DouYin:
										LocalCouponInfo.CouponCompanyInfos.Add(new CouponCompanyInfo
										{
											ChannelType = GroupBuyChannelType.DouYin,
											CompanyName = Strings.抖音,
											ImageAddress = "pack://application:,,,/Cashier;component/images/Coupon/56抖音.png",
											Logo = FileUtil.CreateImageFromFile("pack://application:,,,/Cashier;component/images/Coupon/56抖音.png"),
											DisplayOrder = 2
										});
										break;
									// The literal 3 is mapped to the TaoBao channel type.
									case 3:
										LocalCouponInfo.CouponCompanyInfos.Add(new CouponCompanyInfo
										{
											ChannelType = GroupBuyChannelType.TaoBao,
											CompanyName = Strings.淘宝,
											ImageAddress =
												"pack://application:,,,/Cashier;component/OemResources/Images/Common/taobao.png",
											Logo = FileUtil.CreateImageFromFile("pack://application:,,,/Cashier;component/OemResources/Images/Common/taobao.png"),
											DisplayOrder = 3
										});
										break;
									case (int)GroupBuyChannelType.MeiTuan:
										LocalCouponInfo.CouponCompanyInfos.Add(new CouponCompanyInfo
										{
											ChannelType = GroupBuyChannelType.MeiTuan,
											CompanyName = Strings.美团,
											ImageAddress = "pack://application:,,,/Cashier;component/images/Coupon/56美团.png",
											Logo = FileUtil.CreateImageFromFile("pack://application:,,,/Cashier;component/images/Coupon/56美团.png"),
											DisplayOrder = 1
										});
										break;
								}
							});
						}
					}
					
					// 需要刷新按钮 多券支付 合并支付
					Common.Util.UIThreadHelper.BeginInvoke(() =>
					{
						_ea.GetEvent<BtnSortReloadEvent>().Publish();
					});
				}
				catch (Exception e)
				{
					_logger.Error(e, "会员与团购授权出错");
				}
			}
			
		}

		#endregion

		#region 701 模版

		/// <summary>
		/// The payload is only checked for being non-empty; its content is not parsed. Any
		/// non-empty 701 notice triggers a full template synchronisation.
		/// </summary>
		private void HandlePrintTemplate(MqttDownDataNotifyModel messageObject)
		{
			var dataStr = messageObject.messageData?.ToString();
			if (string.IsNullOrWhiteSpace(dataStr))
			{
				_logger.Warn("HandlePrintTemplate：messageData为空字符串，终止处理");
				return;
			}

			// 这样调用 其中已经有判断；确认对应的文档名称是否存在，不存在则下载-- ，已经存在的文档，则删除

			// 已经存在的文档 原始名称（不是PrinterDocTypeDesc）和文档名称不一致时，进行一次下载 如果有文档名称一致 但是id不一致，需要将此文档删除。  原始名称和文档名称一致 那么不处理
			_templateService.PrintTemplatesSynchronization();
		}

		#endregion

		#region 109 分享付 错单处理

		/// <summary>
		/// The local order is updated on the thread pool, with payStatus 1 passed as paid.
		/// orderStatus 4 triggers the tag refresh, the voice prompt and a possible print. The
		/// pending count is refreshed afterwards in every case.
		/// </summary>
		private void HandleSharePayOrderStatus(MqttDownDataNotifyModel messageObject)
		{
			var dataStr = messageObject.messageData?.ToString();
			if (string.IsNullOrWhiteSpace(dataStr))
			{
				_logger.Warn("分享付：messageData为空字符串，终止处理");
				return;
			}

			IotSharePayOrderInfoDto message = null;
			try
			{
				message = JsonConvert.DeserializeObject<IotSharePayOrderInfoDto>(dataStr);
				if (message == null)
				{
					return;
				}

				Task.Run(() =>
				{
					bool update = _appOrderService.UpdateSharePayOrderStatus(message.orderNo, message.payStatus == 1, message);
					// 收款成功
					if (message.orderStatus == 4)
					{
						// 加载分享付标签
						_ea.GetEvent<RefreshSharePayComplateEvent>().Publish(message.orderNo);
						// 播报语音 分享付收款订单，是不需要自动打印的
						_logger.Info($"准备生成分享付支付成功语音: orderNo={message.orderNo}");

						// 所有终端都自动播报收单成功语音
						SoundUtil.Play(new List<PlayInfo>
						{
							new PlayInfo
							{
								msg = "分享付支付成功"
							},
							new PlayInfo
							{
								is_money = true,
								msg = Shared.Util.Helper.MoneyConvertHelper.YuanToFen(message.paidAmount.ToString("0.##")).ToString()
							}
						}, message.orderNo);
						// orderNo， 开启打印时，会进行自动打印
						if (update && Global.IsAutoPrintSharePay && Global.IsOpenPrint)
						{
							_appOrderService.Print(message.orderNo, false);
						}
					}
					RefreshTopMessagePendingPayCount();
				});
			}
			catch (Exception ex)
			{
				_logger.Error($"分享付：反序列化失败：原始数据={dataStr}，错误信息={ex.Message}", ex);
				return;
			}
		}

		#endregion

		#region 110 分享付 待支付订单通知

		/// <summary>
		/// The payload content is not used. Any non-empty 110 notice just triggers a recount of
		/// pending share-pay orders.
		/// </summary>
		private void HandleSharePayNoPayOrder(MqttDownDataNotifyModel messageObject)
		{
			var dataStr = messageObject.messageData?.ToString();
			if (string.IsNullOrWhiteSpace(dataStr))
			{
				_logger.Warn("分享付待支付订单：messageData为空字符串，终止处理");
				return;
			}

			// iot_通知新的数据订单-重新查询，顶部按钮-的数量。
			RefreshTopMessagePendingPayCount();
		}

		/// <summary>
		/// Only publishes the event; its subscribers do the re-query that updates the top-bar
		/// count.
		/// </summary>
		private void RefreshTopMessagePendingPayCount()
		{
			_ea.GetEvent<RefreshTopPendingPayCountEvent>().Publish();
		}

		#endregion

		#endregion
	}
}
