// Stand-in for WmiLight: only the members this program calls; the work is handed on to System.Management.
using System.Management;

namespace WmiLight
{
    /// <summary>A connection to the local machine's WMI namespace root\cimv2.</summary>
    public class WmiConnection : IDisposable
    {
        private readonly ManagementScope _scope;

        public WmiConnection()
        {
            _scope = new ManagementScope(@"\\.\root\cimv2");
            _scope.Connect();
        }

        /// <summary>A WQL query; it runs each time it is enumerated.</summary>
        public WmiQuery CreateQuery(string wql) => new WmiQuery(_scope, wql);

        public void Dispose()
        {
            // ManagementScope holds no handle of its own; the searchers release theirs when enumerated.
        }
    }
}
