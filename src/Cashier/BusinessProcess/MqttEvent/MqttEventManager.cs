/*
 * Starts the MQTT client for the signed-in device and routes its topics to handlers.
 * StartAndListen needs user info with a product key; without one, the start is logged and skipped.
 * Otherwise it initializes the client with the device credentials, registers four topics built
 * from the product key and device name, and then starts the client. Exit stops the client, and
 * errors in either method go to the exception handler.
 */
using Cashier.Business.MqttEvent.Handler;
using Cashier.Common.Global;
using Cashier.Infrastructure.Mqtt;
using Cashier.Main.Business.Iot;
using Cashier.Main.Business.MqttEvent.Handler;
using Cashier.Model.Sys.MqttPayload;
using NLog;
using Prism.Ioc;
using System;
using Cashier.Infrastructure.ExceptionHandling;

namespace Cashier.BusinessProcess.MqttEvent;

public class MqttEventManager
{
    private readonly CustomMqttClient _mqttClient;
    private readonly IContainerProvider _containerProvider;
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public MqttEventManager(IContainerProvider containerProvider, CustomMqttClient mqttClient)
    {
        _containerProvider = containerProvider;
        _mqttClient = mqttClient;
    }

    public void StartAndListen()
    {
        try
        {
            if (Global.UserInfo == null)
            {
                _logger.Warn("由于UserInfo为空，跳过MQTT启动");
                return;
            }
            if (string.IsNullOrWhiteSpace(Global.UserInfo.productkey))
            {
                _logger.Warn("参数为空，跳过MQTT启动");
                return;
            }
            // Topic paths take the form /productkey/deviceName/user/..., and handlers are
            // registered between Initialize and Start. The download and promotion-audit topics
            // each get a new IncrementalDownHandler, while the other two handlers come from the
            // container.
            _mqttClient.Initialize(Global.UserInfo.productkey!, Global.UserInfo.deviceName, Global.UserInfo.deviceSecret);
            //增量下载
            _mqttClient.RegisterTopicHandler($"/{Global.UserInfo.productkey}/{Global.UserInfo.deviceName}/user/downData",
                new IncrementalDownHandler());
            //活动审批通知
            _mqttClient.RegisterTopicHandler($"/{Global.UserInfo.productkey}/{Global.UserInfo.deviceName}/user/promotion/audit",
                new IncrementalDownHandler());
            //数据下载
            _mqttClient.RegisterTopicHandler($"/{Global.UserInfo.productkey}/{Global.UserInfo.deviceName}/user/downDataNotify",
                _containerProvider.Resolve<DownDataNotifyHandler>());
            //混合消息
            _mqttClient.RegisterTopicHandler($"/{Global.UserInfo.productkey}/{Global.UserInfo.deviceName}/user/messageNotify",
                _containerProvider.Resolve<MessageNotifyHandler>());
            _mqttClient.Start();
        }
        catch (Exception ex)
        {
            ExceptionHandler.Handle(ex, "启动MQTT出错");
        }
    }

    public void Exit()
    {
        try
        {
            _mqttClient?.Stop();
        }
        catch (Exception e)
        {
            ExceptionHandler.Handle(e, "退出MQTT遇到错误");
        }
    }
}
