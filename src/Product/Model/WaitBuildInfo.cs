/*
 * Plain record pairing a module name with a version number and a timestamp.
 */
using System;

namespace Product.Model
{
    public class WaitBuildInfo
    {
        public long Version { get; set; }

        public string ModuleName { get; set; }

        public DateTime Now { get; set; }
    }
}
