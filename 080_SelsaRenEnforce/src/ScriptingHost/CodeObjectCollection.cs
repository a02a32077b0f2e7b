using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace SelsaRen.Enforce.ScriptingHost
{
	/// <summary>
	/// Named objects handed to a script, in the order they were added. Enumerating gives the
	/// names; AssemblyLocations and ReferencedAssemblies come from the objects' types.
	/// </summary>
	public class CodeObjectCollection : IEnumerable
	{
		readonly List<string> keys = new List<string>();
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public int Count
		{
			get { return keys.Count; }
		}

		public ICollection<string> Keys
		{
			get { return keys.AsReadOnly(); }
		}

		public object this[string name]
		{
			get { return values[name]; }
		}

		public StringCollection AssemblyLocations
		{
			get
			{
				StringCollection result = new StringCollection();
				foreach (string key in keys)
				{
					string dir = Path.GetDirectoryName(values[key].GetType().Assembly.Location);
					if (!result.Contains(dir))
						result.Add(dir);
				}
				return result;
			}
		}

		public StringCollection ReferencedAssemblies
		{
			get
			{
				StringCollection result = new StringCollection();
				foreach (string key in keys)
				{
					string file = Path.GetFileName(values[key].GetType().Assembly.Location);
					if (!result.Contains(file))
						result.Add(file);
				}
				return result;
			}
		}

		public void Add(string name, object value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			if (!values.ContainsKey(name))
				keys.Add(name);
			values[name] = value;
		}

		public IEnumerator GetEnumerator()
		{
			return keys.GetEnumerator();
		}
	}
}
