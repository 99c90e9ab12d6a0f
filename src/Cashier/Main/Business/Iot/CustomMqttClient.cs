/*
 * Keeps one MQTT connection over TLS 1.2 on port 443 to the host in
 * Global.UserInfo.systemData.iotHost, signing in with credentials that MqttSign computes from the
 * product key, device name and secret. Initialize must run before RegisterTopicHandler, because it
 * creates the handler dictionary, and before Start. Every registered topic is subscribed at QoS 1
 * on each successful connect. Incoming messages go to their topic's handler on the UI thread. When
 * the first connect fails or the connection closes, a single reconnect loop retries with growing
 * delays until it is connected or Stop sets _isClosing.
 */
using Cashier.Common.Global;
using Cashier.Infrastructure.Mqtt;
using Infrastructure.Interfaces;
using Microsoft.Win32;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
using System.Threading;
using Cashier.Common.Util;

namespace Cashier.Main.Business.Iot
{
    public class CustomMqttClient
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private MqttClient _mqttClient;
        private readonly IWaringNotice _waringNotice;
        /// <summary>
        /// Maps each topic to its handler. The dictionary is created once and kept if Initialize
        /// runs again, and its keys are the topic list subscribed on every connect.
        /// </summary>
        private IDictionary<string, IMqttMessageHandler> _topicHandlers;
        private const int Port = 443;
        private string _productKey;
        private string _deviceName;
        private string _deviceSecret;
        /// <summary>
        /// Caps ReportMsg notices at five. _reportCount is only ever increased, so this cap holds
        /// for the whole life of the instance.
        /// </summary>
        private const int MaxReportCount = 5;
        private int _reportCount;
        /// <summary>
        /// Set by Stop and cleared by Start. The reconnect loop checks it after building each new
        /// client so it can end without connecting.
        /// </summary>
        private bool _isClosing; //正在退出
        /// <summary>
        /// Static, so at most one reconnect loop runs across all instances in the process, not one
        /// per client.
        /// </summary>
        private static int _reconnecting = 0; // 防止重连风暴

        public CustomMqttClient(IWaringNotice waringNotice)
        {
            this._waringNotice = waringNotice;
        }

        public void Initialize(string productKey, string deviceName, string deviceSecret)
        {
            if (this._topicHandlers == null)
            {
                this._topicHandlers = new Dictionary<string, IMqttMessageHandler>();
            }
            this._productKey = productKey;
            this._deviceName = deviceName;
            this._deviceSecret = deviceSecret;
            // Each Initialize replaces the client with a new, unconnected one; Start must follow
            // before anything connects.
            this.CreateClient();
        }

        /// <summary>
        /// 解除事件绑定
        /// </summary>
        /// <param name="client"></param>
        private void RemoveEventHandlers(MqttClient client)
        {
            if (client is null) return;

            client.MqttMsgPublishReceived -= _client_MqttMsgPublishReceived;
            client.ConnectionClosed      -= _client_ConnectionClosed;
            client.MqttMsgSubscribed     -= _client_MqttMsgSubscribed;
            client.MqttMsgUnsubscribed   -= _client_MqttMsgUnsubscribed;
        }
        /// <summary>
        /// 创建mqtt客户端
        /// </summary>
        public void CreateClient()
        {
            // Handlers are detached from the old client so its events stop reaching this instance.
            // The old client is not disconnected here.
            if (this._mqttClient != null)
            {
                RemoveEventHandlers(_mqttClient);
            }
            var host = Global.UserInfo.systemData.iotHost;
            // The true argument together with TLSv1_2 makes this a secure connection on port 443.
            this._mqttClient = new MqttClient(host, Port, true, MqttSslProtocols.TLSv1_2);
            this._mqttClient.MqttMsgPublishReceived += _client_MqttMsgPublishReceived;
            this._mqttClient.ConnectionClosed += _client_ConnectionClosed;
            this._mqttClient.MqttMsgSubscribed += _client_MqttMsgSubscribed;
            this._mqttClient.MqttMsgUnsubscribed += _client_MqttMsgUnsubscribed;
        }

        /// <summary>
        /// 注册topic消息处理回调函数
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="handler"></param>
        public void RegisterTopicHandler(string topic, IMqttMessageHandler handler)
        {
            // A duplicate topic is ignored and the first handler stays. A topic added after a
            // connect is only subscribed at the next connect.
            if (this._topicHandlers.ContainsKey(topic)) return;
            this._topicHandlers.Add(topic, handler);
        }

        /// <summary>
        /// 启动mqtt客户端，并订阅指定topic
        /// </summary>
        public void Start()
        {
            _isClosing = false;
            // ContinueWith runs on a pool thread. Reading Result there does not throw, because
            // ConnectAsync turns every exception into false. TryReconnect then holds that thread
            // while it retries.
            this.ConnectAsync().ContinueWith(lastResult =>
            {
                if (lastResult.Result)
                {
                    _logger.Info($"mqtt连接成功[start]");
                    return;
                }
                _logger.Info($"mqtt连接失败[start]，准备启动重连机制");
                this.TryReconnect();
            });
        }

        /// <summary>
        /// 异步连接
        /// </summary>
        /// <returns></returns>
        private Task<bool> ConnectAsync()
        {
            // StartNew moves the blocking Connect off the caller's thread.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    return this.Connect();
                }
                catch (Exception e)
                {
                    _logger.Error(e, "mqtt连接失败");
                    return false;
                }
            });
        }

        private bool Connect()
        {
            try
            {
                MqttSign mqttSign = new MqttSign();
                mqttSign.calculate(this._productKey, this._deviceName, this._deviceSecret);
                // The false argument is cleanSession, asking the broker to keep the session. The
                // 60 is the keep-alive period in seconds.
                _mqttClient.Connect(mqttSign.getClientid(), mqttSign.getUsername(), mqttSign.getPassword(), false, 60);
                if (!_mqttClient.IsConnected)
                {
                    _logger.Warn("mqtt连接未成功建立");
                    return false;
                }
                // With no registered topics, the connect alone counts as success.
                var topics = _topicHandlers.Keys.ToArray();
                // 判断topics数组长度是否为0
                if (topics.Length == 0) return true;
                
                var qosLevels = new byte[topics.Length];
                for (var i = 0; i < qosLevels.Length; i++)
                {
                    qosLevels[i] = MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE;
                }
                // All topics go in one Subscribe call with matching QoS entries. This repeats on
                // every reconnect, because each reconnect uses a fresh client.
                this._mqttClient.Subscribe(topics, qosLevels);
                var sb = new StringBuilder();
                foreach (var topic in topics)
                {
                    sb.AppendLine(topic);
                }
                _logger.Info($"mqtt订阅了以下主题:{sb.ToString()}");
                return true;
            }
            catch (SocketException e)
            {
                _logger.Error(e, "Connect SocketException异常");
                return false;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Connect 出错");
                return false;
            }
        }

        /// <summary>
        /// 退出mqtt客户端
        /// </summary>
        public void Stop()
        {
            try
            {
                // Setting the flag first makes a running reconnect loop stop at its next check
                // instead of connecting again.
                _isClosing = true;
                if (this._mqttClient != null)
                {
                    // Handlers are detached before Disconnect, so this client's ConnectionClosed
                    // event cannot start a reconnect.
                    RemoveEventHandlers(_mqttClient);
                    this._mqttClient.Disconnect();
                    _logger.Info($"mqtt已退出");
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "退出mqtt出错");
            }
        }

        /// <summary>
        /// 取消订阅主题完成事件回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _client_MqttMsgUnsubscribed(object sender, MqttMsgUnsubscribedEventArgs e)
        {
            _logger.Info($"mqtt取消订阅，MessageId：{e.MessageId}");
        }

        /// <summary>
        /// 订阅主题成功事件回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _client_MqttMsgSubscribed(object sender, MqttMsgSubscribedEventArgs e)
        {
            _logger.Info($"mqtt已订阅主题，MessageId：{e.MessageId}");
        }

        /// <summary>
        /// 连接关闭事件回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _client_ConnectionClosed(object sender, EventArgs e)
        {
            _logger.Info("mqqtt已离线");
            // The loop runs on another task so it does not hold the thread that raised the event.
            Task.Run(() =>
            {
                this.TryReconnect();
            });
        }

        private void TryReconnect()
        {
            // 只允许一个重连流程
            if (Interlocked.CompareExchange(ref _reconnecting, 1, 0) == 1)
            {
                _logger.Debug("mqtt正在重连中，忽略本次重连请求");
                return;
            }

            try
            {
                var count = 0;
                // Each pass builds a fresh client and then connects it. The loop ends only when
                // the client reports connected, when _isClosing is set, or after a successful
                // Connect.
                while (IsNotConnected())
                {
                    Exception err = null;
                    var finished = false;
                    count++;
                    _logger.Info($"mqtt正在进行第{count}次重连");
                    try
                    {
                        this.CreateClient();
                        if (this._isClosing)
                        {
                            finished = true;
                            // A return here still runs the inner finally, where finished being
                            // true skips the wait, and the outer finally then releases
                            // _reconnecting.
                            return;
                        }
                        
                        if (this.Connect())
                        {
                            _logger.Info("mqtt重连成功");
                            finished = true;
                            return;
                        }
                    }
                    catch (Exception e)
                    {
                        err = e;
                    }
                    finally
                    {
                        if (!finished)
                        {
                            // count is already 1 on the first pass, so the waits are 2, 4, 8 up to
                            // 256 seconds, then 300 seconds from the ninth failure on. The count <
                            // 31 test stops the shift from reaching 1 << 31, which overflows int
                            // to a negative number.
                            var waitSeconds =
                                count < 31 ? Math.Min(1 << count, 300) : 300; // 1s, 2s, 4s, 8s ... 最大延时 300s
                            // Blocks this thread for the whole wait. The warning is logged only
                            // after the sleep ends.
                            Thread.Sleep(waitSeconds * 1000);

                            if (err != null)
                            {
                                _logger.Warn($"mqtt重连异常:{err.Message}，将在{waitSeconds}s 后重试");
                            }
                            else
                            {
                                _logger.Warn($"mqtt重连失败，将在{waitSeconds}s 后重试");
                            }
                        }
                    }
                }
            }
            finally
            {
                // Releasing the flag in finally lets a later ConnectionClosed start a new loop
                // even after an exception or a return.
                Interlocked.Exchange(ref _reconnecting, 0);
            }
        }

        /// <summary>
        /// 收到mqtt消息事件回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _client_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
        {
            // The payload is decoded as UTF-8 before it is logged and passed on.
            var content = Encoding.UTF8.GetString(e.Message);
            _logger.Info($"收到mqtt消息, topic:{e.Topic}, payload:{content}");
            // A message on a topic with no handler is only reported, through the capped ReportMsg.
            if (!this._topicHandlers.ContainsKey(e.Topic))
            {
                this.ReportMsg($"不支持主题[{e.Topic}]的消息处理");
                return;
            }

            var mqttMessage = new MqttMessage()
            {
                Topic = e.Topic,
                Content = content,
                QosLevel = (int)e.QosLevel,
                Retain = e.Retain
            };

            // 派发到 UI 线程执行 —— 业务中会创建 DependencyObject 类型
            Common.Util.UIThreadHelper.BeginInvoke(() => _topicHandlers[e.Topic].Handle(mqttMessage));
            
        }

        /// <summary>
        /// mqtt客户端是否没有连接
        /// </summary>
        /// <returns></returns>
        private bool IsNotConnected()
        {
            return _mqttClient == null || !_mqttClient.IsConnected;
        }


        /// <summary>
        /// 上传异常日志信息
        /// </summary>
        /// <param name="msg"></param>
        private void ReportMsg(string msg)
        {
            _logger.Debug(msg);
            // For example, the sixth and later calls only write to the debug log and send no
            // notice.
            if (_reportCount >= MaxReportCount) return;
            _reportCount++;
            _waringNotice.NoticeMSgAsync(msg, false);
        }
    }
}
