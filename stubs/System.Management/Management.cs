// Stand-in for the board's ACPI WMI firmware in root\wmi, not the framework's System.Management.
// It holds only what StrTable's WMIControl calls, and answers from a board file: the one the
// environment variable WMI_BOARD names, else board.xml beside the program. EnableSmartFan and
// DisableSmartFan only write their parameters to the console.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope(string path) { }
    }

    public class InvokeMethodOptions { }

    public class ManagementClass : IDisposable
    {
        string className;
        XElement board;

        public ManagementScope Scope { get; set; }

        /// <summary>
        /// Reads the board file each time, so a new class sees a changed file.
        /// </summary>
        public ManagementClass(string path)
        {
            string file = Environment.GetEnvironmentVariable("WMI_BOARD") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "board.xml");
            className = path;
            board = XDocument.Load(file).Root.Element(path);
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(board == null ? new ManagementObject[0] : new[] { new ManagementObject(className, board) });
        }

        public void Dispose() { }
    }

    /// <summary>
    /// The instances of a class; it holds nothing to release.
    /// </summary>
    public class ManagementObjectCollection : IDisposable
    {
        ManagementObject[] items;

        internal ManagementObjectCollection(ManagementObject[] inItems)
        {
            items = inItems;
        }

        public Collections.IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Dispose() { }
    }

    /// <summary>
    /// Named values; a name the object does not have throws, on reading and on writing.
    /// </summary>
    public class ManagementBaseObject
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();

        internal ManagementBaseObject(IEnumerable<string> names)
        {
            foreach (string name in names)
                properties.Add(name, null);
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
            set
            {
                if (!properties.ContainsKey(propertyName))
                    throw new KeyNotFoundException(propertyName);
                properties[propertyName] = value;
            }
        }
    }

    public class ManagementObject
    {
        static readonly Dictionary<string, string[]> Methods = new Dictionary<string, string[]>
        {
            { "AcpiHMM.GetFan", new[] { "FanID" } },
            { "AcpiHMM.GetTemp", new[] { "TmpID" } },
            { "AcpiHMM.GetStrIdOfFanCtl", new[] { "FanCtlID" } },
            { "AcpiHMM.EnableSmartFan", new[] { "FanCtlID", "param1", "param2", "param3", "param4", "param5" } },
            { "AcpiHMM.DisableSmartFan", new[] { "FanCtlID" } },
            { "AcpiHMM.GetTjMax", new string[0] },
            { "AcpiSIO.GetSIOManuf", new string[0] },
            { "AcpiSIO.GetSIOName", new string[0] },
            { "AcpiExInfo.GetCPUManuf", new string[0] },
            { "AcpiBIOSINFO.GetModelName", new string[0] },
            { "AcpiBIOSINFO.GetBIOSBuildDay", new string[0] },
        };
        static readonly string[] Texts = { "GetSIOName", "GetModelName", "GetBIOSBuildDay" };

        string className;
        XElement board;

        internal ManagementObject(string inClassName, XElement inBoard)
        {
            className = inClassName;
            board = inBoard;
        }

        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return new ManagementBaseObject(Methods[className + "." + methodName]);
        }

        /// <summary>
        /// Numbers come back as uint, names and dates as string. A function index with nothing
        /// behind it answers StrID 0.
        /// </summary>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            string[] names = Methods[className + "." + methodName];
            ManagementBaseObject result;

            if (methodName.EndsWith("SmartFan"))
            {
                Console.WriteLine(className + "." + methodName + string.Concat(names.Select(n => " " + n + "=" + inParameters[n])));
                result = new ManagementBaseObject(new string[0]);
            }
            else if (names.Length == 0)
            {
                string value = (string)board.Attribute(methodName);
                result = new ManagementBaseObject(new[] { "Data" });
                result["Data"] = Texts.Contains(methodName) ? (object)value : uint.Parse(value);
            }
            else
            {
                string index = inParameters[names[0]].ToString();
                XElement item = board.Elements(methodName).FirstOrDefault(e => (string)e.Attribute(names[0]) == index)
                    ?? new XElement(methodName, new XAttribute("StrID", 0));
                var outs = item.Attributes().Where(a => a.Name != names[0]).ToList();
                result = new ManagementBaseObject(outs.Select(a => a.Name.LocalName));
                foreach (XAttribute a in outs)
                    result[a.Name.LocalName] = uint.Parse(a.Value);
            }
            return result;
        }
    }
}
