// Stand-in for Windows' WMI (System.Management), for machines that have none. Only the members that
// PSoC1term calls: the class Win32_PnPEntity lists the serial ports. On Linux Mono opens port name
// "COMn" as the file COMn in the working folder, so each entry there named COM and digits is a port.
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementClass
    {
        /// <summary>Every class stands for Win32_PnPEntity, the one that PSoC1term asks for.</summary>
        public ManagementClass(string path)
        {
        }

        public ManagementObject[] GetInstances()
        {
            List<ManagementObject> list = new List<ManagementObject>();
            foreach (string entry in Directory.GetFileSystemEntries(Environment.CurrentDirectory))
            {
                string port = Path.GetFileName(entry);
                if (false == Regex.IsMatch(port, "^COM[0-9]+$"))
                    continue;

                // A link's target names the device; an entry that is no link names itself.
                string device = ReadLink(entry) ?? entry;
                list.Add(new ManagementObject(device + " (" + port + ")", device));
            }
            return list.ToArray();
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buf, int size);

        private static string ReadLink(string path)
        {
            byte[] buf = new byte[4096];
            int n = readlink(path, buf, buf.Length);
            if (n < 0)
                return null;
            return Encoding.UTF8.GetString(buf, 0, n);
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        internal ManagementObject(string name, string deviceId)
        {
            properties["Name"] = name;
            properties["DeviceID"] = deviceId;
        }

        public object GetPropertyValue(string propertyName)
        {
            return properties[propertyName];
        }
    }
}
