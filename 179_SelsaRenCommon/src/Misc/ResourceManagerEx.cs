/*
 * ResourceManager that can serve strings from a .resx file instead of compiled resources. When a
 * ShowKeys.txt file sits in the current directory, it prefixes each string with its key.
 * InjectCustomResourceManagers puts an instance into a resource type by overwriting that type's
 * static non-public ResourceManager fields through reflection.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.IO;

namespace SelsaRen.Common.Misc
{
	public class ResourceManagerEx: ResourceManager
	{
		/// <summary>
		/// Cached after the first ShowKeys read, so creating or deleting the marker file later has
		/// no effect in the running process.
		/// </summary>
		static bool? m_show;

		public static bool ShowKeys
		{
			get
			{
				if (!m_show.HasValue)
				{
					string path = System.Environment.CurrentDirectory + @"\ShowKeys.txt";
					m_show = File.Exists(path);
				}
				return m_show.Value;
			}
		}

		Dictionary<string, string> m_values;

		public ResourceManagerEx() : base() { }
		public ResourceManagerEx(string baseName, System.Reflection.Assembly assembly) : base(baseName, assembly) { }


		/// <summary>
		/// Any read failure, including a duplicate key, becomes ArgumentException.
		/// InjectCustomResourceManagers swallows that exception and keeps the existing managers.
		/// </summary>
		public ResourceManagerEx(string fileName)
		{
			try
			{
				ResXResourceReader reader = new ResXResourceReader(fileName);
				m_values = new Dictionary<string, string>();

				foreach (System.Collections.DictionaryEntry item in reader)
				{
					m_values.Add(item.Key.ToString(), item.Value.ToString());
				}
			}
			catch
			{
				throw new ArgumentException("Failed to load resource file!!!");
			}
		}
		

		public override string GetString(string name)
		{
			string retVal = null;
			if (m_values != null)
			{
				// With a loaded file, the culture is ignored and a missing key returns
				// 'KeyNotFound name' instead of null.
				if (!m_values.TryGetValue(name, out retVal))
				{
					retVal = string.Format("KeyNotFound {0}", name);
				}
			}
			else
			{
				retVal = base.GetString(name);
			}
			if (ShowKeys)
			{
				// For example, key Title with value Hello gives '[Title] - Hello'.
				return string.Format("[{0}] - {1}", name, retVal);
			}
			return retVal;
		}

		public override string GetString(string name, System.Globalization.CultureInfo culture)
		{
			string retVal = null;
			if (m_values != null)
			{
				if (!m_values.TryGetValue(name, out retVal))
				{
					retVal = string.Format("KeyNotFound {0}", name);
				}
			}
			else
			{
				retVal = base.GetString(name, culture);
			}
			if (ShowKeys)
			{
				return string.Format("[{0}] - {1}", name, retVal);
			}
			return retVal;
		}

		/// <summary>
		/// A custom file takes precedence over ShowKeys; when neither applies, nothing is replaced.
		/// </summary>
		public static void InjectCustomResourceManagers(Type resourceType, string fileName)
		{
			try
			{
				System.Resources.ResourceManager rsx = null;
				//user has custom file for the resources
				if (File.Exists(fileName))
				{
					rsx = new ResourceManagerEx(fileName);
				}
				else if (ShowKeys)
				{
					//user needs to see all keys for the resources
					rsx = new ResourceManagerEx(resourceType.FullName, resourceType.Assembly);
				}

				if (rsx != null)
				{
					// Only static non-public fields declared exactly as ResourceManager are
					// replaced, and the same instance goes into each of them.
					foreach (var field in resourceType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
					{
						if (field.FieldType == typeof(System.Resources.ResourceManager))
						{
							field.SetValue(null, rsx);
						}
					}
				}
			}
			catch (ArgumentException)
			{
			}
		}
	}
}
