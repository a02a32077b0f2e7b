/*
 * Converts objects to and from XML text and XML files with XmlSerializer, and hands byte-array
 * serialization to the Shared.Helpers version. The overloads that take extra types get their
 * serializers from a shared cache keyed by type names. The other overloads build a new serializer
 * on each call. The local-file pair resolves paths against the directory of the assembly that
 * holds this code. String deserialization logs the content and the target type before rethrowing.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace SelsaRen.Comply
{
	public static class Serialization
	{
		/// <summary>
		/// Keeps one serializer per root type and extra-type list, because the framework does not
		/// reuse serializers built with extra types. The concurrent dictionary lets all threads
		/// share the cache.
		/// </summary>
		private static readonly ConcurrentDictionary<string, XmlSerializer> serializerCache = new ConcurrentDictionary<string, XmlSerializer>();
		public static byte[] CryptoSerialize(object value)
		{
			return Shared.Helpers.Serialization.CryptoSerialize(value);
		}

		public static T CryptoDeserialize<T>(byte[] value) where T : class
		{
			return Shared.Helpers.Serialization.CryptoDeserialize<T>(value);
		}

		/// <summary>
		/// Uses the runtime type, so a derived object is written with its own members.
		/// </summary>
		public static string ToXmlString(this object instance)
		{
			using (StringWriter sw = new StringWriter())
			{
				var xs = new XmlSerializer(instance.GetType());
				xs.Serialize(sw, instance);

				return sw.ToString();
			}
		}

		public static string ToXmlString(this object instance, Type[] extraTypes)
		{
			using (StringWriter sw = new StringWriter())
			{
				var xs = GetSerializer(instance.GetType(), extraTypes);
				xs.Serialize(sw, instance);

				return sw.ToString();
			}
		}

		public static T FromXmlString<T>(this string content) where T : class
		{
			try
			{
				var xs = new XmlSerializer(typeof(T));

				using (StringReader sr = new StringReader(content))
				{
					T instance = (T)xs.Deserialize(sr);

					return instance;
				}
			}
			catch (Exception)
			{
				// {1} receives the type name and {0} the content. The bare throw then keeps the
				// original stack trace.
				LogHelper.Error("Error deserializing string to type {1}: {0}", content, typeof(T).FullName);
				throw;
			}
		}

		public static T FromXmlString<T>(this string content, Type[] extraTypes) where T : class
		{
			try
			{
				var xs = GetSerializer(typeof(T), extraTypes);

				using (StringReader sr = new StringReader(content))
				{
					T instance = (T)xs.Deserialize(sr);

					return instance;
				}
			}
			catch (Exception)
			{
				LogHelper.Error("Error deserializing string to type {1}: {0}", content, typeof(T).FullName);
				throw;
			}
		}

		public static void ToFile(this object instance, string path)
		{
			// FileMode.Create overwrites any existing file at the path.
			using (var fileStream = new FileStream(path, FileMode.Create))
			{
				var xs = new XmlSerializer(instance.GetType());
				xs.Serialize(fileStream, instance);
			}
		}

		public static T FromFile<T>(string path) where T : class
		{
			var xs = new XmlSerializer(typeof(T));

			// A missing file returns null rather than throwing.
			if (System.IO.File.Exists(path))
			{
				using (var fs = new FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				{
					T instance = (T)xs.Deserialize(fs);
					return instance;
				}
			}

			return null;
		}

		public static void ToLocalFile(this object instance, string executingAssemblyLocationRelativePath)
		{
			ToFile(instance, GetFullPathTo(executingAssemblyLocationRelativePath));
		}

		public static T FromLocalFile<T>(string executingAssemblyLocationRelativePath) where T : class
		{
			return FromFile<T>(GetFullPathTo(executingAssemblyLocationRelativePath));
		}

		public static string GetFullPathTo(this string localPath)
		{
			// Example: "a.xml" becomes the assembly's directory plus \a.xml. Path.Combine returns
			// an absolute localPath unchanged.
			return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), localPath);
		}

		private static XmlSerializer GetSerializer(Type type, Type[] extraTypes)
		{
			string key = type.AssemblyQualifiedName;
			// Example: root A with extras [B, null] gives A's name, then | and B's name, then a
			// bare |. A null or empty array leaves A's name alone as the key.
			if (extraTypes != null)
				foreach (Type t in extraTypes)
					key += "|" + (t == null ? "" : t.AssemblyQualifiedName);
			return serializerCache.GetOrAdd(key, _ => new XmlSerializer(type, extraTypes));
		}
	}
}
