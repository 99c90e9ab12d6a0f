/*
 * Reads the POS setting anew on each IsOpenAi access. A missing setting, or an IsEfficient that is
 * not true, gives false.
 */
using Cashier.Service.Sys.Setting;
using Scales.Share.Interface;

namespace Scales.Main.Services
{
    /// <summary>
    /// 从收银端设置读取状态
    /// </summary>
    public class ScaleCommunication : IScaleCommunication
    {
        private readonly PosSettingService _posSettingService;

        public ScaleCommunication(PosSettingService posSettingService)
        {
            _posSettingService = posSettingService;
        }

        public bool IsOpenAi => _posSettingService.GetAIRecognitionSetting(true)?.IsEfficient == true;
    }
}
