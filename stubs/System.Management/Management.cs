// Stand-in for Windows' device manager as WMI (System.Management) shows it, which Mono does not implement.
// Only the members the program calls. The instances of class X are read from "X.txt" in the working
// directory: one instance a line, "Property=Value" fields separated by tabs; no file, no instances.
// The pipette stand-in (stubs/pipetty) writes its Bluetooth serial port there.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementClass
    {
        private readonly string m_strClassName;

        public ManagementClass(string strClassName)
        {
            m_strClassName = strClassName;
        }

        public ManagementObjectCollection GetInstances()
        {
            var list = new List<ManagementObject>();
            string strFile = m_strClassName + ".txt";
            if (File.Exists(strFile))
            {
                foreach (string strLine in File.ReadAllLines(strFile))
                {
                    if (strLine.Trim().Length == 0)
                    {
                        continue;
                    }
                    var properties = new Dictionary<string, string>();
                    foreach (string strField in strLine.Split('\t'))
                    {
                        int nPos = strField.IndexOf('=');
                        if (nPos > 0)
                        {
                            properties[strField.Substring(0, nPos)] = strField.Substring(nPos + 1);
                        }
                    }
                    list.Add(new ManagementObject(properties));
                }
            }
            return new ManagementObjectCollection(list);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> m_Objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            m_Objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, string> m_Properties;

        internal ManagementObject(Dictionary<string, string> properties)
        {
            m_Properties = properties;
        }

        public object GetPropertyValue(string strPropertyName)
        {
            string strValue;
            return m_Properties.TryGetValue(strPropertyName, out strValue) ? strValue : null;
        }
    }
}
