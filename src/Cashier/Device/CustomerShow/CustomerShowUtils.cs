/*
 * Drives a serial customer display through one shared SerialPort owned by a lazily created
 * singleton. Assigning CustomerShowSetting copies its line parameters onto that port.
 * DisplayDataAsync queues a background display that checks the setting, the failure counter and
 * the port. For generic-protocol devices it then opens the port, writes a clear, a light command
 * and the text, and closes the port again. DisplayDatas writes a fixed command set at fixed line
 * settings and restores the earlier ones afterwards. Test reconfigures the port from ad hoc values
 * and runs one display.
 */
using Cashier.Device.Transport.Extensions;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Invocation;
using NLog;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Cashier.Device.CustomerShow
{
    public class CustomerShowUtils
    {
        /// <summary>
        /// DisplayBySetting stops trying the port after this many consecutive
        /// UnauthorizedAccessException failures. The static counter is reset only by a successful
        /// DisplayDataLed8n.
        /// </summary>
        private const int Max_UnauthorizedException = 10;
        static readonly Logger s_logger = LogManager.GetCurrentClassLogger();

        private SerialPort? _serialPort;

        private CustomerShowItem _customerShowSetting;
        private static CustomerShowUtils _instance = null;
        /// <summary>
        /// _lock guards both singleton creation and each queued display, so background displays run
        /// one at a time.
        /// </summary>
        private static object _lock = new object();
        private static int unauthorizedAccessCount = 0;
        private CustomerShowUtils()
        {
            _serialPort = new SerialPort();
        }
        public static CustomerShowUtils Instance 
        {
            get
            {
                // Double-checked creation. The outer test skips the lock once the instance exists.
                // The inner test stops two racing first callers from each building an instance.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new CustomerShowUtils();
                        }
                    }
                }
                return _instance;
            }
        }



        public CustomerShowItem CustomerShowSetting
        {
            get { return _customerShowSetting; }
            set
            {
                // The value and its Parameter must be non-null, because SetSerialPortInfo reads
                // them directly. The port must also be closed, because SerialPort rejects a name
                // change while open.
                _customerShowSetting = value;
                SetSerialPortInfo(value);
            }
        }

        private void SetSerialPortInfo(CustomerShowItem value)
        {
            if (_serialPort == null)
                _serialPort = new SerialPort();
            _serialPort.PortName = value.Parameter.serialPort;
            // A baud rate of 0, as in an unset field, falls back to 2400.
            _serialPort.BaudRate = value.Parameter.baundRate == 0 ? 2400 : value.Parameter.baundRate;
            // The int is parsed through its numeric string, so 1 gives StopBits.One and 2 gives
            // StopBits.Two.
            _serialPort.StopBits = (StopBits)Enum.Parse(typeof(StopBits), value.Parameter.stopBits.ToString());
            _serialPort.DataBits = value.Parameter.dataBits;
            _serialPort.WriteTimeout = 3000;//写数据 最大延迟时间3秒  防止客显假死导致软件卡死
            _serialPort.ReadTimeout = 3000;//读数据 最大延迟时间3秒  
            if (s_logger.IsDebugEnabled)
            {
                s_logger.Debug($"初始化客显串口参数，端口名称：{_serialPort.PortName}，波特率：{_serialPort.BaudRate}，数据位：{_serialPort.DataBits}，停止位：{_serialPort.StopBits}");
            }
        }
        public void DisplayDataAsync(CustomerDisplayType displayType, string data)
        {
            // The call is fire-and-forget: the caller gets no result, and failures reach only
            // ExceptionHandler. CustomerShowSetting is read when the task runs, not when it is
            // queued.
            Task.Factory.StartNew(() =>
            {
                lock (_lock)
                {
                    try
                    {
                        DisplayBySetting(displayType, data, CustomerShowSetting);
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandler.Handle(ex, "客显显示异常");
                    }
                }
            });
        }

        private BoolResult DisplayBySetting(CustomerDisplayType displayType, string data, CustomerShowItem setting)
        {
            // The checks run in order and each one fails without touching the port. Only a Name
            // containing Led8nName reaches a display; every other name ends in FailedDefault.
            if (setting == null)
                return BoolResult.Failed("客显设置为空");
            if ("None".Equals(setting.Name, StringComparison.OrdinalIgnoreCase))
            {//当设置为不使用客显时，不显示
                return BoolResult.Failed("客显设置为空");
            }
            if(unauthorizedAccessCount >= Max_UnauthorizedException)
                return BoolResult.Failed($"客显端口无法使用超过{Max_UnauthorizedException}次");
            if (!_serialPort.IsPortNameExists())
                return BoolResult.Failed("端口[" + _serialPort?.PortName + "]不存在");
            if(IsLed8n(setting))
            {
                return DisplayDataLed8n(displayType, data, setting);
            }
            

            return BoolResult.FailedDefault();
        }

        private bool IsLed8n(CustomerShowItem setting)
        {
            if (setting == null || setting.Name == null)
                return false;
            return setting.Name.Contains(CustomerShowItem.Led8nName);
        }
        /// <summary>
        /// 通用 行业客显，兼容大部分以Led8n手册为指导的Led显示屏,目前兼容V3800，V5000
        /// </summary>
        /// <param name="displayType"></param>
        /// <param name="data"></param>
        /// <param name="showItem"></param>
        /// <returns></returns>
        public BoolResult DisplayDataLed8n(CustomerDisplayType displayType, string data, CustomerShowItem showItem)
        {
            var result = new BoolResult();
            try
            {
                if (s_logger.IsTraceEnabled)
                {
                    s_logger.Trace($"通用客显-准备显示，内容类型：{displayType.GetDescription()}，内容：{data}");
                }
                SafeOpenPort();

                // WriteLine appends the port's NewLine string after the 0x0C byte, and does the
                // same after the light command below.
                _serialPort.WriteLine(((char)0x0C).ToString()); //清除
                string cmd = string.Empty;
                // A display type outside these five leaves cmd empty, so only a NewLine is written
                // as the light command.
                switch (displayType)
                {
                    case CustomerDisplayType.Clear:
                        cmd = showItem.Parameter.OffLightCmd;
                        break;
                    case CustomerDisplayType.Price:
                        cmd = showItem.Parameter.PriceLightCmd;
                        break;
                    case CustomerDisplayType.Recive:
                        cmd = showItem.Parameter.PaidLightCmd;
                        break;
                    case CustomerDisplayType.Total:
                        cmd =showItem.Parameter.TotalLightCmd;
                        break;
                    case CustomerDisplayType.Change:
                        cmd =showItem.Parameter.ChangeLightCmd;
                        break;
                }
                //1. 设置亮灯
                _serialPort.WriteLine(ParseEscPosCommand(cmd ));

                //2. 发送内容
                if(!string.IsNullOrEmpty(data ))
                {
                    if(!string.IsNullOrEmpty(showItem.Parameter.R1DisplayCmd))
                    {
                        // Split on 'd' must give exactly two parts, which are parsed and wrapped
                        // around data. Any other number of 'd' characters skips the text, yet the
                        // call still counts as a success. Write adds no NewLine, so the output
                        // ends with the suffix bytes.
                        var splitCmd = showItem.Parameter.R1DisplayCmd.Split('d');
                        if (splitCmd.Count() ==2)
                        {
                            var displayCmd = ParseEscPosCommand(splitCmd[0]) + data + ParseEscPosCommand(splitCmd[1]);
                            _serialPort.Write(displayCmd  );
                        }
                    }   
                }
               
                result.Success = true;
                unauthorizedAccessCount = 0;
            }
            catch (Exception ex)
            {
                // Only access denial counts toward the limit, as when the port is already held.
                // Timeouts and bad command numbers fail this call without raising the counter.
                if(ex is UnauthorizedAccessException )
                {
                    unauthorizedAccessCount++;
                }
                result.Success = false;
                result.ErrorMessage = ExceptionHandler.GetFriendlyMessage(ex);
                ExceptionHandler.Handle(ex, "客显显示异常");
            }
            finally
            {
                // Closing in finally means the port is held only for the length of one display.
                SafeClosePort();
            }
            return result;
        }

        private void SafeClosePort()
        {
            if(_serialPort?.IsOpen ?? false)
            {
                _serialPort?.Close();
            }
        }

        private void SafeOpenPort()
        {
            // SerialPort.Open throws on a port that is already open, hence the check.
            if(!_serialPort.IsOpen)
            {
                _serialPort?.Open();
            }
        }

        public bool DisplayDatas(CustomerDisplayType displayType,string data,string Port = null)
        {
            bool result = true;
            // The current line settings are saved so that the finally block can restore them after
            // this call's fixed 9600 baud, one stop bit and eight data bits.
            string oldPortName = _serialPort.PortName;
            int oldBaudRate = _serialPort.BaudRate;
            StopBits oldStopBits = _serialPort.StopBits;
            int oldDataBits = _serialPort.DataBits;
            try
            {
                // When no Port is given, CustomerShowSetting must already be set, because its
                // Parameter supplies the port name.
                if (string.IsNullOrEmpty(Port))
                {
                    _serialPort.PortName = CustomerShowSetting.Parameter.serialPort;
                }
                else
                {
                    _serialPort.PortName = Port;
                }
                _serialPort.BaudRate = 9600;
                _serialPort.StopBits = System.IO.Ports.StopBits.One;
                _serialPort.DataBits = 8;
                
                // The existence check uses the port chosen above.
                if (Array.IndexOf(SerialPort.GetPortNames(), _serialPort.PortName) != -1)
                {
                    SafeOpenPort();
                    // The display types map to codes 48–52, which are sent after 0x1B 's'. A type
                    // not in the switch sends code 0.
                    int cmd = 0;
                    switch (displayType)
                    {
                        case CustomerDisplayType.Clear:
                            cmd = 48;
                            break;
                        case CustomerDisplayType.Price:
                            cmd = 49;
                            break;
                        case CustomerDisplayType.Total:
                            cmd = 50;
                            break;
                        case CustomerDisplayType.Recive:
                            cmd = 51;
                            break;
                        case CustomerDisplayType.Change:
                            cmd = 52;
                            break;
                    }
                    _serialPort.Write("\x1Bs" + (char)cmd);
                    // data must not be null: data.ToString() would throw, and the catch turns that
                    // into a false result. The text is framed as 0x1B 'Q' 'A', then the text, then
                    // a carriage return.
                    if (!string.IsNullOrEmpty(data.ToString()))
                    {
                        string title = "\x1BQA" + data;
                        title += "\r";
                        _serialPort.Write(title);
                    }
                    _serialPort.Close();
                }
            }
            catch (Exception ex)
            {
                result = false;
                ExceptionHandler.Handle(ex, "客显显示异常");
            }
            finally
            {
                SafeClosePort();
                // The settings are restored only after the close, because the port's name cannot
                // change while it is open.
                _serialPort.PortName = oldPortName;
                _serialPort.BaudRate = oldBaudRate;
                _serialPort.StopBits = oldStopBits;
                _serialPort.DataBits = oldDataBits;
            }
            // result stays true when the port is absent and nothing was written; only an exception
            // makes it false.
            return result;
        }

        public BoolResult Test(string deviceTypeName, string portName, int baudRate)
        {
            // Only the name, port and baud rate come from the caller. Data bits, stop bits and
            // every command take GuestShowParameter's defaults.
            var setting =new CustomerShowItem()
            {
                Name = deviceTypeName,
                Parameter = new GuestShowParameter() {
                    serialPort = portName,
                    baundRate = baudRate,
                },
                
            };
            // The port must be closed before SetSerialPortInfo changes its name. The tested
            // settings stay on the shared port afterwards, while CustomerShowSetting keeps its old
            // value. Later displays therefore use the tested port until the setting is assigned
            // again.
            SafeClosePort();
            SetSerialPortInfo(setting);
            // Runs synchronously, shows "54321" as a Total and returns DisplayBySetting's result
            // directly.
            return DisplayBySetting(CustomerDisplayType.Total, "54321", setting);
        }

        /// <summary>
        /// 解析字符串转16进制转换成ESC/POS的Command
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        private string ParseEscPosCommand(string command)
        {
            // Turns comma-separated decimal values into a string of those byte values, so
            // "27,115,49" becomes the three bytes 27, 115 and 49. Blank entries are skipped, which
            // lets "27,81,65," parse. A non-number or a value over 255 makes Convert.ToByte throw.
            if(string.IsNullOrEmpty(command))
                return string.Empty;
            string[] commandStrings = command.Split(',');
            List<byte> bytes = new List<byte>();
            foreach (var commandString in commandStrings)
            {
                if (string.IsNullOrEmpty(commandString) || string.IsNullOrEmpty(commandString.Trim()))
                    continue;
                bytes.Add(Convert.ToByte(commandString.Trim()));
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
