using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace Shared.Services.Resource
{
    public class ResourceService : Infrastructure.Interfaces.IResourceService
    {
        public List<string> GetFileList(string moduleName, string catalogue)
        {
            // Every module is built into this one assembly, under resource names that start with
            // the module's name.
            Assembly assemblyloadfrom = typeof(ResourceService).Assembly;

            var resNames = assemblyloadfrom.GetManifestResourceNames();
            // Case-sensitive: the name starts with the module's name and holds the catalogue
            // anywhere in it.
            return resNames.Where(o => o.StartsWith(moduleName + ".") && o.Contains(catalogue)).ToList();
        }

        public string ReadTextResource(string moduleName, string resourceName)
        {
            Assembly assembly = typeof(ResourceService).Assembly;

            // Expects resource names to start with the module name. An unknown name gives a null
            // stream, and the StreamReader constructor then throws.
            using (Stream stream = assembly.GetManifestResourceStream(moduleName + "." + resourceName))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
