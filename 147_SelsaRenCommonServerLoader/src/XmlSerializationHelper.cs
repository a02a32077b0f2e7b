/*
 * Converts property values to and from base64 attribute text, writes collections as flat elements
 * linked by ids, and reads values back through a SnapReader with caching. Writers take fresh ids
 * from GetUniId: a collection element gets its own UniqId and records its owner as ParentId, then
 * each item is written as a separate element whose ParentId is that collection id. Readers reverse
 * this, finding the collection by ParentId and Name through SnapReader.GetElement, then its items
 * by the collection's UniqId. The Get...Cached methods keep decoded results in a static per-reader
 * dictionary, all under one lock on that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.SqlServer.Management.Smo;
using System.Threading;

namespace SelsaRen.Common.ServerLoader
{
	public abstract class XmlSerializationHelper
	{
		/// <summary>
		/// One cache per SnapReader instance, keyed by element name, property name, an owner or
		/// parent id, and item index. Entries are never removed here, and a stored null or default
		/// records that nothing was found.
		/// </summary>
		private static readonly Dictionary<SnapReader, Dictionary<Tuple<string, string, int,int>, object>> m_propertyCacheAll = new Dictionary<SnapReader, Dictionary<Tuple<string, string, int,int>, object>>();
		/// <summary>
		/// Shared id counter; the first id handed out is 1, and ids restart with each process.
		/// </summary>
		private static int s_internalUniqCounter = 0;

		public static string FromBase64String(string stringToConvert)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(stringToConvert));
		}

		/// <summary>
		/// Parses text into the requested type through a chain of type checks. A type matched by
		/// none of them, including object, falls through and gets the string back unchanged. Parse
		/// errors of the listed kinds propagate as they are, and any other exception is wrapped in
		/// an ApplicationException.
		/// </summary>
		public static object GetAppropriateValue(Type objectType, string value)
		{
			try
			{
				if (objectType == typeof(int))
				{
					return int.Parse(value);
				}
				if (objectType == typeof(short))
				{
					return short.Parse(value);
				}
				if (objectType == typeof(long))
				{
					return long.Parse(value);
				}
				if (objectType == typeof(long))
				{
					return long.Parse(value);
				}
				if (objectType == typeof(ulong))
				{
					return ulong.Parse(value);
				}
				if (objectType == typeof(string))
				{
					return value;
				}
				if (objectType == typeof(byte))
				{
					return byte.Parse(value);
				}
				if (objectType == typeof(DateTime))
				{
					DateTime res;
					// The fixed month-first pattern that GetEncodedValue writes is tried first, so
					// values round-tripped by this class parse without culture guessing.
					var retVal = DateTime.TryParseExact(value, "MM/dd/yyyy HH:mm:ss.ffff", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out res);
					if (retVal)
					{
						return res;
					}
					var success = true;
					try
					{
						res = DateTime.Parse(value, CultureInfo.InvariantCulture);
						success = true;
					}
					catch (ArgumentException)
					{
						success = false;
					}
					catch (FormatException)
					{
						success = false;
					}
					catch (OverflowException)
					{
						success = false;
					}
					catch (NotSupportedException)
					{
						success = false;
					}
					if (success)
					{
						return res;
					}
					// Last resort: each culture in turn until one parses. If none does, res still
					// holds DateTime.MinValue from the failed TryParseExact, and that is returned
					// rather than an error.
					foreach (var cultureInfo in CultureInfo.GetCultures(CultureTypes.AllCultures))
					{
						success = true;
						try
						{
							res = DateTime.Parse(value, cultureInfo);
						}
						catch (ArgumentException)
						{
							success = false;
						}
						catch (FormatException)
						{
							success = false;
						}
						catch (NotSupportedException)
						{
							success = false;
						}
						catch (OverflowException)
						{
							success = false;
						}
						if (success)
						{
							break;
						}
					}
					return res;
				}
				if (objectType == typeof(double))
				{
					return double.Parse(value, CultureInfo.InvariantCulture);
				}
				if (objectType == typeof(decimal))
				{
					return decimal.Parse(value, CultureInfo.InvariantCulture);
				}
				if (objectType == typeof(bool))
				{
					return bool.Parse(value);
				}
				// byte[] text is base64 of the raw bytes, not of UTF-8 text.
				if (objectType == typeof(byte[]))
				{
					return Convert.FromBase64String(value);
				}
				if (objectType == typeof(Guid))
				{
					return new Guid(value);
				}
				if (objectType == typeof(DBNull))
				{
					return DBNull.Value;
				}
				// Enums are read by member name, which is what GetEncodedValue writes through
				// Convert.ToString; a numeric string also parses.
				if (objectType.IsEnum)
				{
					return Enum.Parse(objectType, value);
				}
				if (objectType == typeof(Version))
				{
					return Version.Parse(value);
				}
				if (objectType == typeof(TimeSpan))
				{
					return TimeSpan.Parse(value);
				}
				if (objectType == typeof(IPAddress))
				{
					return IPAddress.Parse(value);
				}
			}
			catch (ArgumentException)
			{
				throw;
			}
			catch (FormatException)
			{
				throw;
			}
			catch (NotSupportedException)
			{
				throw;
			}
			catch (OverflowException)
			{
				throw;
			}
			catch (ApplicationException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new ApplicationException("Internal error", ex);
			}
            return value;
		}

		/// <summary>
		/// Loads every child of one type under obj, keyed by obj.UniqId, into res, building each
		/// item once per reader. A cached null means an earlier call found no element, and res is
		/// left unchanged. Items get XmlItemIndex 1, 2 and so on, and each reads its own data
		/// through FromXml, so the number of root children decides how many are built; three
		/// children give indexes 1 to 3.
		/// </summary>
		public static void GetCollectionCached<T>(SnapReader reader, IXmlSerializable obj, SnapOptions options, string name, List<T> res, Func<T> creator = null) 
			where T: IXmlSerializable, new()
		{
			lock (m_propertyCacheAll)
			{
				var cache = GetCach(reader);
				var sample = creator == null ? new T() : creator.Invoke();
				var key = new Tuple<string, string, int,int>(sample.XmlElementName, name, obj.UniqId, sample.XmlItemIndex);
				if (cache.ContainsKey(key))
				{
					if (cache[key] is List<T>)
					{
						res.AddRange(cache[key] as List<T>);
					}
					return;
				}
				// The sample's own index decides the shape: with index 0, several matches arrive
				// wrapped in a root element, while a single match comes back as that element
				// itself.
				var elem = reader.GetElement(sample.XmlElementName, obj.UniqId, sample);
				if (elem == null)
				{
					cache.Add(key, null);
					return;
				}
				var index = 0;
				var tempRes = new List<T>();
				if (elem.Name == "root")
				{
					foreach (object child in elem.SelectNodes(sample.XmlElementName))
					{
						var item = creator == null ? new T() : creator.Invoke();
						item.XmlItemIndex = (index + 1);
						item.FromXml(reader, options, obj.UniqId);
						tempRes.Add(item);
						index++;
					}
				}
				else
				{
					var item = creator == null ? new T() : creator.Invoke() ;
					item.XmlItemIndex = (index + 1);
					item.FromXml(reader, options, obj.UniqId);
					tempRes.Add(item);
				}
				cache.Add(key, tempRes);
				res.AddRange(tempRes);
			}
        }

		/// <summary>
		/// byte[] values are stored as base64 of the bytes; everything else is base64 of UTF-8
		/// text, which is decoded and then parsed by type.
		/// </summary>
		public static object GetDecodedValue(Type objectType, string stringToDecode)
        {
			if (objectType == typeof(byte[]))
			{
				return Convert.FromBase64String(stringToDecode);
			}
			return GetAppropriateValue(objectType, FromBase64String(stringToDecode));
		}

		/// <summary>
		/// Produces the attribute text that GetDecodedValue reads back. For the int 5,
		/// Convert.ToString gives "5" and the result is "NQ=="; a null object becomes an empty
		/// string, so its base64 is empty too.
		/// </summary>
		public static string GetEncodedValue(object obj)
		{
			if (obj is string)
			{
				return ToBase64String((string)obj);
			}
			string str;
			if (obj is DateTime)
			{
				// Same invariant pattern that GetAppropriateValue tries first for DateTime.
				str = ((DateTime)obj).ToString("MM/dd/yyyy HH:mm:ss.ffff", DateTimeFormatInfo.InvariantInfo);
            }
            else
            {
                if (obj is byte[])
                {
                    return Convert.ToBase64String(obj as byte[]);
                }
                str = Convert.ToString(obj, CultureInfo.InvariantCulture);
            }
			return ToBase64String(str);
		}

		/// <summary>
		/// Reads the named attribute from obj's own element, found by its element name, ParentId
		/// and item index; if that element is missing, default is returned and nothing is cached.
		/// An absent attribute gives default(T), while a present but empty one gives an empty
		/// string for string and default for other types. With isBase64 false, the raw attribute
		/// text is parsed without decoding.
		/// </summary>
		public static T GetPropertyCached<T>(SnapReader reader, IXmlSerializable obj, SnapOptions options, string name, bool isBase64 = true)
		{
			lock (m_propertyCacheAll)
			{
				var cache = GetCach(reader);
				var elem = reader.GetElement(obj.XmlElementName, obj.ParentId, obj);
				if (elem == null)
				{
					return default(T);
				}
				var key = new Tuple<string, string, int, int>(obj.XmlElementName, name, obj.ParentId, obj.XmlItemIndex);
				if (cache.ContainsKey(key))
				{
					return (T)cache[key];
				}
				string val = null;
				if (elem.HasAttribute(name))
				{
					val = elem.GetAttribute(name);
				}
				if (string.IsNullOrEmpty(val))
				{
					if (typeof(T) == typeof(string))
					{
						if (val == null)
						{
							var defaultValue = default(T);
							cache.Add(key, defaultValue);
							return defaultValue;
						}
						var data = GetDecodedValue(typeof(T), val);
						cache.Add(key, data);
						return (T)data;
					}
					T local2 = default(T);
					cache.Add(key, local2);
					return local2;
				}
				var res = isBase64 ? GetDecodedValue(typeof(T), val) : GetAppropriateValue(typeof(T), val);
				cache.Add(key, res);
				return (T)res;
			}
		}

		public static T GetPropertyObjectCached<T>(SnapReader reader, IXmlSerializable obj, SnapOptions options, string name, Func<T> creator = null) 
			where T : IXmlSerializable, new()
		{
			lock (m_propertyCacheAll)
			{
				var cache = GetCach(reader);
				var sample = creator == null ? new T() : creator.Invoke();
				// Keyed by the owner's UniqId; a missing element is not cached, so a later call
				// checks the file again.
				var key = new Tuple<string, string, int,int>(sample.XmlElementName, name, obj.UniqId, sample.XmlItemIndex);
				if (cache.ContainsKey(key))
				{
					return (T) cache[key];
				}
				if (reader.GetElement(sample.XmlElementName, obj.UniqId, sample) == null)
				{
					return default(T);
				}
				// The sample itself becomes the cached result once it has read its data.
				sample.FromXml(reader, options, obj.UniqId);
				cache.Add(key, sample);
				return sample;
			}
		}

		/// <summary>
		/// Same as GetPropertyObjectCached, but with an explicit parent id. ConfigProperty and
		/// DefaultLanguage samples receive the property name before the key is built and before
		/// FromXml runs.
		/// </summary>
		public static T GetPropertyObjectCachedSub<T>(SnapReader reader, IXmlSerializable obj, int parentId, SnapOptions options, string name, Func<T> creator = null)
			where T : IXmlSerializable, new()
		{
			lock (m_propertyCacheAll)
			{
				var cache = GetCach(reader);
				var sample = creator == null ? new T() : creator.Invoke();
				if (sample is ConfigProperty)
				{
					(sample as ConfigProperty).ConfigName = name;
				}
				else if (sample is DefaultLanguage)
				{
					(sample as DefaultLanguage).PropertyName = name;
				}

				var key = new Tuple<string, string, int, int>(sample.XmlElementName, name, parentId, sample.XmlItemIndex);
				if (cache.ContainsKey(key))
				{
					return (T)cache[key];
				}
				if (reader.GetElement(sample.XmlElementName, parentId, sample) == null)
				{
					return default(T);
				}
				sample.FromXml(reader, options, parentId);
				cache.Add(key, sample);
				return sample;
			}
		}

		/// <summary>
		/// Keys are SnapReader references, since SnapReader does not override equality, so two
		/// readers over the same file keep separate caches. Callers that already hold the lock can
		/// enter it again because Monitor locks are reentrant.
		/// </summary>
		static Dictionary<Tuple<string, string, int,int>, object> GetCach(SnapReader reader)
		{
			lock (m_propertyCacheAll)
			{
				if (!m_propertyCacheAll.ContainsKey(reader))
					m_propertyCacheAll.Add(reader, new Dictionary<Tuple<string, string, int, int>, object>());
				return m_propertyCacheAll[reader];
			}
		}

		/// <summary>
		/// Pairs with StoreNamesOnly: only each item's Name is stored, as a string collection under
		/// that item name.
		/// </summary>
		public static List<string> ReadNamesOnly(SnapReader reader, IXmlSerializable obj, int parentId, string itemName)
		{
			return FromXmlStringCollection(reader, obj, parentId, itemName).Cast<string>().ToList();
		}

		public static void StoreNamesOnly<T, Src>(XmlWriter w, IEnumerable<T> collection, string itemName, int parentId) 
			where T : SqlNamedObject<Src>, IXmlSerializable, new()
			where Src : SqlSmoObject
		{
			var stringCollection = new StringCollection();
			foreach (var item in collection)
			{
				stringCollection.Add(item.Name);
			}
			ToXmlStringCollection(w, stringCollection, itemName, parentId);
		}

        public static string ToBase64String(string stringToConvert)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(stringToConvert));
		}

		/// <summary>
		/// The collection element is closed before the items are written, so items are siblings,
		/// not nested. Each item gets the collection's UniqId as its parent, which is how
		/// FromXmlLaguageInfo finds them.
		/// </summary>
		public static void ToXmlLaguageInfo(XmlWriter w, IEnumerable<LanguageInfo> collection, string itemName, int parentId)
		{
			var collectionElemName = "LanguageInfoCollection";
			w.WriteStartElement(collectionElemName);
			var uniId = GetUniId();
			WriteAttributeString(w, "UniqId", uniId.ToString());
			WriteAttributeString(w, "ParentId", parentId.ToString());
			WriteAttributeString(w, "Name", itemName);
			WriteAttributeString(w, "Count", collection.Count().ToString());
			w.WriteEndElement();
			foreach (var item in collection)
			{
				item.ToXml(w, uniId, SnapOptions.OptionsTemplateFull);
			}

        }

		/// <summary>
		/// Same layout as ToXmlLaguageInfo, but each item is an ObjItem holding one encoded value;
		/// FromXmlObjects decodes with type object, so values come back as strings.
		/// </summary>
		public static void ToXmlObjects(XmlWriter w, object[] collection, string itemName, int parentId)
		{
			var collectionElemName = "ObjectCollection";
			w.WriteStartElement(collectionElemName);
			var uniId = GetUniId();
			WriteAttributeString(w, "UniqId", uniId.ToString());
			WriteAttributeString(w, "ParentId", parentId.ToString());
			WriteAttributeString(w, "Name", itemName);
			w.WriteEndElement();
			foreach (var item in collection)
			{
				w.WriteStartElement("ObjItem");
				var itemUniId = GetUniId();
				WriteAttributeString(w, "UniqId", itemUniId.ToString());
				WriteAttributeString(w, "ParentId", uniId.ToString());
				WriteAttributeString(w, "Value", GetEncodedValue(item));
				w.WriteEndElement();
			}
		}

		/// <summary>
		/// The element name carries itemName, and the whole collection is XmlSerializer output
		/// stored as base64 of its UTF-8 text in a single Value attribute.
		/// </summary>
		public static void ToXmlStringCollection(XmlWriter w, StringCollection collection, string itemName, int parentId)
		{
			var collectionEleName = "StringCollection" + itemName;
			w.WriteStartElement(collectionEleName);
			var uniId = GetUniId();
			WriteAttributeString(w, "UniqId", uniId.ToString());
			WriteAttributeString(w, "ParentId", parentId.ToString());
			WriteAttributeString(w, "Name", itemName);
			var ser = new XmlSerializer(collection.GetType());
			var ms = new MemoryStream();
			ser.Serialize(ms, collection);
			WriteAttributeString(w, "Value", ToBase64String(Encoding.UTF8.GetString(ms.ToArray())));
			w.WriteEndElement();
        }

		/// <summary>
		/// When several collections share parentId, GetElement returns them under root, and the one
		/// whose Name matches is chosen; a single element is used only if its own Name matches. Its
		/// items are then looked up under its UniqId, and each yields a LanguageInfo with decoded
		/// Lcid and Name.
		/// </summary>
		internal static List<LanguageInfo> FromXmlLaguageInfo(SnapReader reader, IXmlSerializable obj, int parentId, string itemName)
		{
			var resultCollection = new List<LanguageInfo>();
			var collectionElemName = "LanguageInfoCollection";
			var collection = reader.GetElement(collectionElemName, parentId, obj);
			if (collection == null)
			{
				return resultCollection;
			}
			var nodes = collection.SelectNodes(collectionElemName);
			XmlElement collNode = nodes.Count == 0 && collection.GetAttribute("Name") == itemName ? collection : null;
			foreach (XmlElement node in nodes)
			{
				var name = node.GetAttribute("Name");
				if (name != null && name == itemName)
				{
					collNode = node;
					break;
				}
			}

			if (collNode == null)
			{
				return resultCollection;
			}
			var uniId = int.Parse(collNode.GetAttribute("UniqId"));
			var count = int.Parse(collNode.GetAttribute("Count"));
			//load item properties from xml
			var languageInfo = new LanguageInfo();
			var itemNode = reader.GetElement(languageInfo.XmlElementName, uniId, obj);
			if (itemNode == null)
			{
				return resultCollection;
			}
			var childNodes = itemNode.Name.Equals(languageInfo.XmlElementName) ? new List<object> { itemNode } : itemNode.SelectNodes(languageInfo.XmlElementName).Cast<object>().ToList();
			foreach (object childNode in childNodes)
			{
				var xmlNode = childNode as XmlElement;
				if (xmlNode != null)
				{
					var info = new LanguageInfo();
					info.Lcid = (int)GetDecodedValue(typeof(int), xmlNode.GetAttribute("Lcid"));
					info.Name = (string)GetDecodedValue(typeof(string), xmlNode.GetAttribute("Name"));
					resultCollection.Add(info);
				}
			}
			return resultCollection;
        }

		internal static object[] FromXmlObjects(SnapReader reader, IXmlSerializable obj, int parentId, string itemName)
		{
			var resultCollection = new List<object>();
			var collectionElemName = "ObjectCollection";
			// Index 0 makes GetElement return every match, wrapped in root when there are several.
			var collection = reader.GetElement(collectionElemName, parentId, 0);
			if (collection == null)
			{
				return resultCollection.ToArray();
			}
			var nodes = collection.SelectNodes(collectionElemName);
			XmlElement collNode = nodes.Count == 0 && collection.GetAttribute("Name") == itemName ? collection : null;
			foreach (XmlElement node in nodes)
			{
				var name = node.GetAttribute("Name");
				if (name != null && name == itemName)
				{
					collNode = node;
					break;
				}
			}

			if (collNode == null)
			{
				return resultCollection.ToArray();
			}
			var uniId = int.Parse(collNode.GetAttribute("UniqId"));
			//load item properties from xml
			var itemNode = reader.GetElement("ObjItem", uniId, 0);
			if (itemNode == null)
			{
				return resultCollection.ToArray();
			}
			var childNodes = itemNode.Name.Equals("ObjItem") ? new List<object> { itemNode } : itemNode.SelectNodes("ObjItem").Cast<object>().ToList();
			foreach (object childNode in childNodes)
			{
				var xmlNode = childNode as XmlElement;
				if (xmlNode != null)
				{
					resultCollection.Add(GetDecodedValue(typeof(object), xmlNode.GetAttribute("Value")));
				}
			}
			return resultCollection.ToArray();
		}

		internal static StringCollection FromXmlStringCollection(SnapReader reader, IXmlSerializable obj, int parentId, string itemName)
		{
			var collectionEleName = "StringCollection" + itemName;
			var resultCollection = new StringCollection();

			var collection = reader.GetElement(collectionEleName, parentId, 0);
			if (collection == null)
			{
				return resultCollection;
			}
			var nodes = collection.SelectNodes(collectionEleName);
			XmlElement collNode = null;

			// Unlike the other readers, a single element must also carry the expected element name
			// before its Name attribute is compared.
			if (nodes.Count == 0 && collection.Name.Equals(collectionEleName))
			{
				var name = collection.GetAttribute("Name");
				if (name != null && name == itemName)
				{
					collNode = collection;
				}
			}
			else
			{
				foreach (XmlElement node in nodes)
				{
					var name = node.GetAttribute("Name");
					if (name != null && name == itemName)
					{
						collNode = node;
						break;
					}
				}
			}

			if (collNode == null)
			{
				return resultCollection;
			}
			var converted = FromBase64String(collNode.GetAttribute("Value"));
			var ser = new XmlSerializer(typeof(StringCollection));
			var ms = new MemoryStream(Encoding.UTF8.GetBytes(converted));
			resultCollection = (StringCollection) ser.Deserialize(ms);

			var finalCollection = new StringCollection();
			foreach (var item in resultCollection)
			{
				if (item == null)
				{
					finalCollection.Add(item);
                }
				else
				{
					// Each \n is widened to \r\n, so a deserialized "a\nb" comes back as "a\r\nb";
					// null items are kept as null.
					finalCollection.Add(item.Replace("\n", "\r\n"));
				}
			}
			return finalCollection;
		}

		/// <summary>
		/// Interlocked keeps ids distinct across threads writing at once.
		/// </summary>
		internal static int GetUniId()
		{
			var result = Interlocked.Increment(ref s_internalUniqCounter);
			return result;
		}

		/// <summary>
		/// A null value omits the attribute entirely, so readers see HasAttribute false and
		/// GetAttribute returning an empty string.
		/// </summary>
		internal static void WriteAttributeString(XmlWriter w, string name, string val)
		{
			if (val != null)
			{
				w.WriteAttributeString(name, val);
			}
		}
	}
}
