/*
 * Carries a transfer progress value, a message, or both. The four constructors set either, both or
 * neither, leaving the others at 0 or null, so a message-only event reports progress 0.
 */
using System;

namespace HardwareDevice.Model
{
    /// <summary>
    /// 传秤进度
    /// </summary>
    public class BarCodeProgressEventArgs : EventArgs
    {
        public BarCodeProgressEventArgs()
        {
        }

        public BarCodeProgressEventArgs(string message)
        {
            Message = message;
        }

        public BarCodeProgressEventArgs(int progressValue)
        {
            ProgressValue = progressValue;
        }

        public BarCodeProgressEventArgs(int progressValue, string message)
        {
            ProgressValue = progressValue;
            Message = message;
        }

        /// <summary>
        /// 进度值 0-100
        /// </summary>
        public int ProgressValue { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message { get; set; }
    }
}
