// Stand-in for WmiLight: only the members this program calls; the work is handed on to System.Management.
using System.Collections;
using System.Management;

namespace WmiLight
{
    /// <summary>The results of a WQL query, read when enumerated.</summary>
    public class WmiQuery : IEnumerable<WmiObject>
    {
        private readonly ManagementScope _scope;
        private readonly string _wql;

        internal WmiQuery(ManagementScope scope, string wql)
        {
            _scope = scope;
            _wql = wql;
        }

        public IEnumerator<WmiObject> GetEnumerator()
        {
            using var searcher = new ManagementObjectSearcher(_scope, new ObjectQuery(_wql));
            using var results = searcher.Get();
            foreach (ManagementBaseObject item in results)
            {
                yield return new WmiObject(item);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
