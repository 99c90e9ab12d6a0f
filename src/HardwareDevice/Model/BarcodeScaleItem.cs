/*
 * Holds one barcode scale's identity and address for list binding, with change notification only
 * for the connection state. ConnectState and IsConnected share the single _connectState field, so
 * writing either raises PropertyChanged for both. The other properties are plain auto-properties
 * that notify no one.
 */
using HardwareDevice.Enums;
using System.ComponentModel;

namespace HardwareDevice.Model
{
    /// <summary>
    /// 条码秤信息
    /// </summary>
    public class BarcodeScaleItem : INotifyPropertyChanged
    {
        private ScaleConnectState _connectState;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 秤ID
        /// </summary>
        public long BalanceId { get; set; }

        /// <summary>
        /// 秤名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 秤型号
        /// </summary>
        public BarCodeScaleModel ScaleModel { get; set; }

        /// <summary>
        /// IP地址
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// 是否为秤（false为列表尾部的添加按钮）
        /// </summary>
        public bool IsScale { get; set; } = true;

        /// <summary>
        /// 连接状态
        /// </summary>
        public ScaleConnectState ConnectState
        {
            get => _connectState;
            set
            {
                // Skipping equal values keeps repeated status updates from raising redundant
                // notifications.
                if (_connectState == value) return;
                _connectState = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ConnectState)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsConnected)));
            }
        }

        /// <summary>
        /// 是否已连接（与连接状态同步）
        /// </summary>
        public bool IsConnected
        {
            get => ConnectState == ScaleConnectState.Connected;
            // Setting false always maps to DisConnected, discarding any other state the enum may
            // have held.
            set => ConnectState = value ? ScaleConnectState.Connected : ScaleConnectState.DisConnected;
        }

        /// <summary>
        /// 旧版条码秤信息（迁移时保留）
        /// </summary>
        public object OldScalesInfo { get; set; }
    }
}
