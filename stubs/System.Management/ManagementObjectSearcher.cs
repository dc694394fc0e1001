// Stand-in for WMI's System.Management (Mono's searcher throws NotImplementedException): only the
// members GarlaTra calls. It answers Win32_OperatingSystem's Caption from /etc/os-release.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    /// <summary>
    /// In this stub, Get only answers queries naming Win32_OperatingSystem, with a Caption read
    /// from /etc/os-release; System.Management runs the WQL query against WMI.
    /// </summary>
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>Runs the query: Win32_OperatingSystem gives one object, any other class none.</summary>
        public ManagementObjectCollection Get()
        {
            List<ManagementObject> found = new List<ManagementObject>();
            if (query.IndexOf("FROM Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties["Caption"] = OsCaption();
                found.Add(new ManagementObject(properties));
            }
            return new ManagementObjectCollection(found);
        }

        private static string OsCaption()
        {
            // PRETTY_NAME="Debian GNU/Linux 12 (bookworm)" names the system as Caption does on Windows.
            if (File.Exists("/etc/os-release"))
            {
                foreach (string line in File.ReadAllLines("/etc/os-release"))
                {
                    if (line.StartsWith("PRETTY_NAME="))
                    {
                        return line.Substring("PRETTY_NAME=".Length).Trim('"');
                    }
                }
            }
            // Without a PRETTY_NAME line, the Caption here is the runtime's OS version string
            // rather than the product name WMI reports.
            return Environment.OSVersion.VersionString;
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object GetPropertyValue(string propertyName)
        {
            // A property not set here throws KeyNotFoundException in this stub, where
            // System.Management throws ManagementException.
            return properties[propertyName];
        }
    }
}
