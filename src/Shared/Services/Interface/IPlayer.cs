using System;
using System.Threading.Tasks;

namespace Shared.Services.Interface
{
    /// <summary>
    /// 现提供接口
    /// 1. 生成文件
    /// 2. 播放整个文件
    /// </summary>
    public interface IPlayer : IDisposable
    {
        /// <summary>
        /// 文本转wav文件
        /// </summary>
        /// <param name="text"></param>
        /// <param name="outputFileName"></param>
        /// <returns></returns>
        bool GenerateTts(string text, string outputFileName);

        /// <summary>
        /// 异步播放语音 
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        Task PlayAsync(string file);

        /// <summary>
        /// 调音量 
        /// </summary>
        /// <param name="volume">音量值 100满音量 ，范围0-100</param>
        void SetVolume(int volume);

        /// <summary>
        /// 释放资源
        /// </summary>
        void Dispose();

        /// <summary>
        /// 停止播放
        /// </summary>
        void Stop();


    }
}
