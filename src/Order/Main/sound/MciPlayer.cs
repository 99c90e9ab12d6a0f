/*
 * Plays an audio file through the Windows MCI string interface. PlayAsync starts a background STA
 * thread for each request. That thread takes a shared lock and runs PlayWait, which opens the file
 * under the alias "media", sets the volume, plays it to the end and closes it. Only the first MCI
 * error of each play is logged, tracked by the shared _isWriteLog flag.
 */
using Shared.Services.Interface;
using NLog;
using System.Text;
using System.Windows.Media;
using System.Runtime.InteropServices;

namespace Order.Main.sound
{
    public class MCIPlayer : IPlayer, IDisposable
    {
        private static readonly Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        [DllImport("winmm.dll", EntryPoint = "mciSendString")]
        public static extern int mciSendString(string command, string returnString, int returnSize, IntPtr hwndCallback);

        [DllImport("winmm.dll", EntryPoint = "mciGetErrorString")]
        public static extern bool mciGetErrorString(int fdwError, StringBuilder lpszErrorText, int cchErrorText);
        private static MediaPlayer _mediaPlayer = new MediaPlayer();
        private static readonly object lockObj = new object();

        /// <summary>
        /// 为了防止上一次播放还没结束，下一次播放又开始
        /// </summary>
        private static readonly object playobj = new object();

        private static SynchronizationContext _syncContext = System.Threading.SynchronizationContext.Current;
        /// <summary>
        /// Set once an error has been logged during the current play; LogMciError checks it so that
        /// later failing steps of the same play stay silent.
        /// </summary>
        private static bool _isWriteLog = false;

        /// <summary>
        /// 播放声音的进度
        /// </summary>
        /// <param name="file"></param>
        private void PlayWait(string file)
        {
            // Create a string builder for error messages.
            int bufferSize = 100;
            StringBuilder stringBuilder = new StringBuilder(bufferSize);
            // Reset at the start of each play so that play's first error gets logged.
            _isWriteLog = false;

            try
            {
                // The alias is fixed, so two plays at once would clash on it; the lock in
                // PlayAsync lets only one PlayWait run at a time.
                int errorCode = mciSendString("open \"" + file + "\" type mpegvideo alias media", null, 0, IntPtr.Zero);

                if (errorCode != 0)
                {
                    LogMciError(errorCode, "MciOpen", file, stringBuilder, bufferSize);
                    _isWriteLog = true;
                }

                // The stored volume is multiplied by 10, e.g. the starting value 100 sends
                // "setaudio media volume to 1000".
                int errorCodeVolume = mciSendString($"setaudio media volume to {_volume * 10}", null, 0, IntPtr.Zero);

                if (errorCodeVolume != 0)
                {
                    LogMciError(errorCodeVolume, "MciVolume", file, stringBuilder, bufferSize);
                    _isWriteLog = true;
                }

                // The wait flag blocks this thread until playback ends, so the close in finally
                // runs only after the sound has finished.
                int errorCodePlay = mciSendString("play media wait", null, 0, IntPtr.Zero);

                if (errorCodePlay != 0)
                {
                    LogMciError(errorCodePlay, "MciPlay", file, stringBuilder, bufferSize);
                    _isWriteLog = true;
                }
            }
            finally
            {
                // Runs even when open or play failed, so the alias is released before the next
                // play opens it again.
                int errorCodeClose = mciSendString("close media", null, 0, IntPtr.Zero);

               
                if (errorCodeClose != 0)
                {
                    LogMciError(errorCodeClose, "MciClose", file, stringBuilder, bufferSize);
                    _isWriteLog = true;
                }
            }
        }
        // Helper method to reduce duplication for error logging
        private static void LogMciError(int errorCode, string action, string file, StringBuilder stringBuilder, int len)
        {
            if(_isWriteLog)
            {
                return;
            }
            mciGetErrorString(errorCode, stringBuilder, len); // Errors can happen while getting an error string too
            _logger.Info($"{action}出错,错误码:{errorCode}，错误原因:{stringBuilder}，文件路径{file}");
        }

     
        public async Task PlayAsync(string file)
        {
            // The returned task completes as soon as the thread is started, not when playback
            // ends. Waiting callers queue on playobj, and the lock does not fix the order in which
            // they get it.
            Thread thread = new Thread((ThreadStart)(() =>
            {
                lock (playobj)
                {
                    this.PlayWait(file);
                }
            }));
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive if playback is still running at
            // exit.
            thread.IsBackground = true;
            thread.Start();
        }

        int _volume = 100;
        public void SetVolume(int Volume)
        {
            _volume= Volume;
        }

        /// <summary>
        /// This player only plays files; it has no text-to-speech engine, so it writes nothing and
        /// returns false.
        /// </summary>
        public bool GenerateTts(string text, string outputFileName) => false;

        public void Stop()
        {
        }

        public void Dispose()
        {
        }
    }
}
