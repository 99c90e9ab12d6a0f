/*
 * Logs member-module announcement text, then plays it through speech on a thread-pool task, so
 * PlayMessage returns without awaiting playback.
 */
using NLog;
using Shared.Services.Service.Speech;
using System.Threading.Tasks;
using Member.Share.Interface;


namespace Cashier.Main.Implement
{
    public class MemberBroadcast : IMemberBroadcast
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public void PlayMessage(string message)
        {
            Task.Run(async () =>
            {
                _logger.Info($"会员模块播报：{message}");
                await SoundUtil.Play(message);
            });
        }
    }
}
