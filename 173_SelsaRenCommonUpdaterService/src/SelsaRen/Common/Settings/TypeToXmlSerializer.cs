/*
 * Generic helpers that read and write an object of type T as an XML file using XmlSerializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.Settings
{
	internal static class TypeToXmlSerializer
	{
		public static T Deserialize<T>(string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

			// FileMode.Open throws if the file is missing, so there is no fallback to a default
			// instance.
			using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				return (T)xmlSerializer.Deserialize(stream);
			}
		}

		public static void Serialize<T>(T obj, string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

			// The target folder is created first if it is missing, and FileMode.Create then
			// replaces any existing file rather than appending to it.
			string directory = Path.GetDirectoryName(fileName);
			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}

			using (Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				xmlSerializer.Serialize(stream, obj);
			}
		}
	}
}
