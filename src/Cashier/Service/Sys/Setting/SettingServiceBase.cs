/*
 * Base for setting services, giving subclasses one DictionaryService, one SystemSettingService and
 * a shared logger.
 */
using NLog;

namespace Cashier.Service.Sys.Setting
{
    public abstract class SettingServiceBase
    {
        protected readonly DictionaryService DictionaryService = new DictionaryService();
        protected readonly SystemSettingService CloudSettingService = new SystemSettingService();
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    }
}
