/*
 * Wraps one SMO Property and serves its fields from one of three sources, checked in this order: a
 * snapshot reader set by FromXml, a SqlPropertyValuesHolder passed to the custom-values
 * constructor, or the wrapped SMO Property. ToXml writes each field as an attribute through
 * GetValueSafe, which turns a throwing getter into null or the encoded default of the field's
 * type. The Type field is written as a full type name and is resolved back to a System.Type on
 * read by searching the loaded assemblies, with a per-instance cache. A DateTime value is read
 * back from the snapshot by parsing its text in a fixed format.
 */
using System;
using System.Globalization;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using System.Linq;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
	/// PROPERTIES DOCUMENTATION: 
	/// <a href="https://docs.microsoft.com/dotnet/api/microsoft.sqlserver.management.smo.property">Microsoft: Property</a>
	/// </summary>
	public class SqlProperty : PropertyGrabber<Microsoft.SqlServer.Management.Smo.Property>
	{
		/// <summary>
		/// Set only by the custom-values constructor; when it is non-null, every getter outside the
		/// snapshot path reads from it instead of the SMO Property.
		/// </summary>
		private SqlPropertyValuesHolder m_CustomValues;

		public SqlProperty() : base(null, null)
		{
		}

		internal SqlProperty(Microsoft.SqlServer.Management.Smo.Property OriginalObject, SqlObjectBase Parent)
			: base(OriginalObject, Parent)
		{
		}

		/// <summary>
		/// Builds a property with no SMO object, so its fields come from the holder whenever no
		/// reader is set.
		/// </summary>
		internal SqlProperty(SqlPropertyValuesHolder CustomValues, SqlObjectBase Parent)
			: base(null, Parent)
		{
			m_CustomValues = CustomValues;
		}

		#region managed properties

		public bool Dirty
		{
			get
			{
				// The snapshot path takes priority over custom values, so a reader set by FromXml
				// hides m_CustomValues for every field.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Dirty");
				}
				else
				{
					if (m_CustomValues != null)
						return m_CustomValues.Dirty;
					else
						return GetProperty(x => x.Dirty);
				}
			}
		}

		public bool Expensive
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Expensive");
				}
				else
				{
					if (m_CustomValues != null)
						return m_CustomValues.Expensive;
					else
						return GetProperty(x => x.Expensive);
				}
			}
		}

		public bool IsNull
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsNull");
				}
				else
				{
					if (m_CustomValues != null)
						return m_CustomValues.IsNull;
					else
						return GetProperty(x => x.IsNull);
				}
			}
		}

		public string Name
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
				}
				else
				{
					if (m_CustomValues != null)
						return m_CustomValues.Name;
					else
						return GetProperty(x => x.Name);
				}
			}
		}

		public bool Readable
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Readable");
				}
				else
				{
					if (m_CustomValues != null)
						return m_CustomValues.Readable;
					else
						return GetProperty(x => x.Readable);
				}
			}
		}

		public bool Retrieved
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Retrieved");
				}
				else
				{
					if (m_CustomValues != null)
						return m_CustomValues.Retrieved;
					else
						return GetProperty(x => x.Retrieved);
				}
			}
		}

		public System.Type Type
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// The snapshot stores the type as its full name string, which _getType turns
					// back into a System.Type or null.
					var t = XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Type");
					return _getType(t);
				}
				else
				{
					if (m_CustomValues != null)
						return m_CustomValues.Type;
					else
						return GetProperty(x => x.Type);
				}
			}
		}

		public object Value
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					var value = XmlSerializationHelper.GetPropertyCached<object>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Value");

					// Because this runs on the snapshot path, Type also resolves from the
					// snapshot. A DateTime value is parsed with the exact invariant pattern
					// MM/dd/yyyy HH:mm:ss.ffff, and DateTime.ParseExact throws FormatException if
					// the text has any other shape.
					if (value != null && Type == typeof(DateTime))
					{
						//SMO fix
						return DateTime.ParseExact(value.ToString(), "MM/dd/yyyy HH:mm:ss.ffff", DateTimeFormatInfo.InvariantInfo);
					}
					return value;
				}
				else
				{
					if (m_CustomValues != null)
						return m_CustomValues.Value;
					else
						return GetProperty(x => x.Value);
				}
			}
		}

		public bool Writable
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Writable");
				}
				else
				{
					if (m_CustomValues != null)
						return m_CustomValues.Writable;
					else
						return GetProperty(x => x.Writable);
				}
			}
		}

		#endregion							   

		#region custom properties

		#endregion							   

		#region custom methods

		#endregion							   

		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			if(options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		/// <summary>
		/// Keyed by full type name; null results are cached as well, so a name that no assembly
		/// knows is searched for only once per instance.
		/// </summary>
		private Dictionary<string, Type> m_typesCache = new Dictionary<string, Type>();

		/// <summary>
		/// Encodes the getter's result for an attribute. A null result gives null; if the getter
		/// throws, the result is null for reference and nullable types and the encoded default
		/// otherwise, so a failing bool getter gives encoded false.
		/// </summary>
		public string GetValueSafe<PropertyType>(Func<PropertyType> func)
		{
			try
			{
				PropertyType value = func();
				if (value == null)
				{
					return null;
				}
				return XmlSerializationHelper.GetEncodedValue(value);
			}
			catch (Exception)
			{
				// This is true for reference types and Nullable types, so those get null rather
				// than an encoded default.
				if (default(PropertyType) == null)
				{
					return null;
				}
				else
				{
					//returns default value in case Get... fails, for example, in case a property does not exist for a specific server version
					return XmlSerializationHelper.GetEncodedValue(default(PropertyType));
				}
			}
		}

		public override string ToString()
		{
			// Both parts go through their getters, so this may trigger a snapshot load; a property
			// named X holding 5 gives X:5.
			return $"{Name}:{Value}";
		}

		/// <summary>
		/// Serializes the SMO go SNAP object.
		/// </summary>
		/// <param name="w"></param>
		/// <param name="parentId">When zero identifies root SNAP object</param>
		/// <param name="options"></param>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// Writes a single element with no child objects.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "Dirty", GetValueSafe(() => Dirty));
			XmlSerializationHelper.WriteAttributeString(w, "Expensive", GetValueSafe(() => Expensive));
			XmlSerializationHelper.WriteAttributeString(w, "IsNull", GetValueSafe(() => IsNull));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
			// Only the full name is written, and _getType needs that full name to find the type
			// again through Assembly.GetType.
			XmlSerializationHelper.WriteAttributeString(w, "Type", GetValueSafe(() => Type?.FullName)); //to support custom properties
			XmlSerializationHelper.WriteAttributeString(w, "Readable", GetValueSafe(() => Readable));
			XmlSerializationHelper.WriteAttributeString(w, "Writable", GetValueSafe(() => Writable));
			XmlSerializationHelper.WriteAttributeString(w, "Retrieved", GetValueSafe(() => Retrieved));
			XmlSerializationHelper.WriteAttributeString(w, "Value", GetValueSafe(() => Value));
			WriteEndElement(w);
		}

		/// <summary>
		/// Type is missing from the eager reads below and is fetched on demand by its getter
		/// instead.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if(reader == null)
			{
				return false;
			}
			if(!m_loaded)
			{
				m_loaded = true;
				// UniqId is read first and stored on the object, while the field values that
				// follow are only read into the cache.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Dirty");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Expensive");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsNull");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Readable");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Writable");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Retrieved");
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "Value");
			}
			return true;
		}

		/// <summary>
		/// Returns null for a null name. Otherwise the lookup runs under a lock on the cache, so
		/// concurrent calls on the same instance do not add the same key twice.
		/// </summary>
		private Type _getType(string tname)
		{
			if (tname == null)
				return null;

			lock (m_typesCache)
			{
				if (!m_typesCache.ContainsKey(tname))
				{
					// Assemblies are scanned in the order the AppDomain returns them, and the
					// first one that defines the name wins.
					var assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();

					Type result = null;
					foreach (var assembly in assemblies)
					{
						var type = assembly.GetType(tname);
						if (type != null)
						{
							result = type;
							break;
						}
					}

					// A miss is stored as null, so an assembly loaded after the first lookup is
					// not searched for that name on this instance.
					m_typesCache.Add(tname, result);
				}


				return m_typesCache[tname];
			}
		}
	}
}
