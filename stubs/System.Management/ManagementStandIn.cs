// Stand-in for WMI (System.Management), a Windows host service that Mono does not implement.
// It answers only the two classes that GestoreLicenzeBL.Crypt asks for: Win32_DiskDrive gives one
// disk, PHYSICALDRIVE0, with no SerialNumber; Win32_Processor gives one processor whose
// processorID is read from this machine (the first 16 characters of /etc/machine-id, upper case).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
	public class ManagementObjectSearcher
	{
		private string _query;

		public ManagementObjectSearcher(string queryString)
		{
			_query = queryString;
		}

		public ManagementObjectCollection Get()
		{
			// Takes the last word of the query as the class name and ignores the rest, such as a
			// WHERE clause, while WMI runs the whole WQL query.
			string[] parole = _query.Split(' ');
			return new ManagementObjectCollection(parole[parole.Length - 1]);
		}
	}

	public class ManagementClass
	{
		private string _path;

		public ManagementClass(string path)
		{
			_path = path;
		}

		public ManagementObjectCollection GetInstances()
		{
			return new ManagementObjectCollection(_path);
		}
	}

	public class ManagementObjectCollection : IEnumerable
	{
		private List<ManagementObject> _oggetti = new List<ManagementObject>();

		internal ManagementObjectCollection(string classe)
		{
			if (classe.Equals("Win32_DiskDrive", StringComparison.OrdinalIgnoreCase))
			{
				ManagementObject disco = new ManagementObject(classe + ".DeviceID=\"\\\\\\\\.\\\\PHYSICALDRIVE0\"");
				disco.Properties["SerialNumber"] = new PropertyData(null);
				_oggetti.Add(disco);
			}
			else if (classe.Equals("Win32_Processor", StringComparison.OrdinalIgnoreCase))
			{
				ManagementObject processore = new ManagementObject(classe + ".DeviceID=\"CPU0\"");
				string id = File.ReadAllText("/etc/machine-id").Trim().Substring(0, 16).ToUpperInvariant();
				processore.Properties["processorID"] = new PropertyData(id);
				_oggetti.Add(processore);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _oggetti.GetEnumerator();
		}
	}

	public class ManagementObject
	{
		private ManagementPath _path;
		private Dictionary<string, PropertyData> _properties = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

		internal ManagementObject(string relativePath)
		{
			_path = new ManagementPath("\\\\" + Environment.MachineName + "\\root\\cimv2:" + relativePath);
		}

		public object this[string propertyName]
		{
			// A property that was never set throws KeyNotFoundException from the dictionary here,
			// where WMI throws a ManagementException.
			get { return _properties[propertyName].Value; }
		}

		public ManagementPath Path
		{
			get { return _path; }
		}

		public Dictionary<string, PropertyData> Properties
		{
			get { return _properties; }
		}
	}

	public class ManagementPath
	{
		private string _path;

		internal ManagementPath(string path)
		{
			_path = path;
		}

		public string Path
		{
			get { return _path; }
		}
	}

	public class PropertyData
	{
		private object _value;

		internal PropertyData(object value)
		{
			_value = value;
		}

		public object Value
		{
			get { return _value; }
		}
	}
}
