/*
 * Base for services, giving subclasses one shared NLog logger and a ClearDB hook that by default
 * completes at once without doing any work.
 */
using NLog;
using System.Threading.Tasks;

namespace Printer.Service.Abstract
{
    public abstract class AbstractService
    {
        public AbstractService()
        {

        }

        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public virtual Task ClearDB()
        {
            return Task.CompletedTask;
        }
    }
}
