/*
 * Wraps a SQL Server SMO configuration option so its values can come either from the live SMO
 * object or from a snapshot reader. Each getter asks InternalLoad whether a reader is attached. If
 * one is, the value is read through the cached XML helper; if not, it is taken from the wrapped
 * SMO object via GetProperty. FromXml only stores the reader and parent id, and reads nothing yet
 * unless ForceLoad is set. ToXml with a property name writes one element whose attributes mirror
 * the getters, and each value passes through GetValueSafe so that a throwing getter does not abort
 * the write.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	public class ConfigProperty : PropertyGrabber<Microsoft.SqlServer.Management.Smo.ConfigProperty>
	{
		/// <summary>
		/// Appended to XmlElementName, so options with different ConfigName values get different
		/// element names.
		/// </summary>
		internal string ConfigName { get; set; } = string.Empty;

		#region Constructors
		internal ConfigProperty(SqlObjectBase Parent, Microsoft.SqlServer.Management.Smo.ConfigProperty OriginalObject) : base(OriginalObject, Parent)
		{
		}
		/// <summary>
		/// Passes a null object and parent, so values are available only after FromXml attaches a
		/// reader.
		/// </summary>
		public ConfigProperty() : base(null, null)
		{
		}
		#endregion

		#region Properties
		public int ConfigValue
		{
			get
			{
				// InternalLoad returns false while m_reader is null, so this test picks snapshot
				// data over the live SMO object; every getter below follows the same pattern.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ConfigValue", true);
				}
				else
				{
					return GetProperty<int>(x => x.ConfigValue);
				}
			}
		}

		public string Description
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Description", true);
				}
				else
				{
					return GetProperty<string>(x => x.Description);
				}
			}
		}

		public string DisplayName
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DisplayName", true);
				}
				else
				{
					return GetProperty<string>(x => x.DisplayName);
				}
			}
		}

		public bool IsAdvanced
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsAdvanced", true);
				}
				else
				{
					return GetProperty<bool>(x => x.IsAdvanced);
				}
			}
		}

		public bool IsDynamic
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDynamic", true);
				}
				else
				{
					return GetProperty<bool>(x => x.IsDynamic);
				}
			}
		}

		public int Maximum
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Maximum", true);
				}
				else
				{
					return GetProperty<int>(x => x.Maximum);
				}
			}
		}

		public int Minimum
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Minimum", true);
				}
				else
				{
					return GetProperty<int>(x => x.Minimum);
				}
			}
		}

		public int Number
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Number", true);
				}
				else
				{
					return GetProperty<int>(x => x.Number);
				}
			}
		}

		public int RunValue
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RunValue", true);
				}
				else
				{
					return GetProperty<int>(x => x.RunValue);
				}
			}
		}

		/// <summary>
		/// For example, type name ConfigProperty with ConfigName MaxDop gives ConfigPropertyMaxDop;
		/// spaces and dots are stripped from the type name only, not from ConfigName.
		/// </summary>
		public override string XmlElementName => GetType().Name.Replace(" ", string.Empty).Replace(".", string.Empty) + ConfigName;
		#endregion

		#region Methods
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			// Without ForceLoad, the first getter call performs the load instead.
			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}
		/// <summary>
		/// Encodes a non-null result and returns null for a null result. If func throws, the
		/// exception is swallowed and the encoded type default is returned, for example 0 for int
		/// or false for bool.
		/// </summary>
		public string GetValueSafe<PropertyType>(Func<PropertyType> func)
		{
			try
			{
				var result = func();
				if (result != null)
				{
					return XmlSerializationHelper.GetEncodedValue(result);
				}
				else
				{
					return null;
				}
			}
			catch (Exception)
			{
				// Only value types have a non-null default, so strings fall through to null.
				if (default(PropertyType) != null)
				{
					return XmlSerializationHelper.GetEncodedValue(default(PropertyType));
				}
				else
				{
					return null;
				}
			}
		}
		public override string ToString()
		{
			// Goes through the ConfigValue getter, so it may trigger the snapshot load or access
			// the SMO object.
			return ConfigValue.ToString();
		}
		public virtual void ToXml(XmlWriter w, int parentId, SnapOptions options, string propName)
		{
			// A fresh id is drawn on every call, so writing the same instance twice yields two
			// different UniqId values.
			UniqId = XmlSerializationHelper.GetUniId();
			w.WriteStartElement(XmlElementName + propName);
			XmlSerializationHelper.WriteAttributeString(w, "UniqId", UniqId.ToString());
			XmlSerializationHelper.WriteAttributeString(w, "ParentId", parentId.ToString());
			XmlSerializationHelper.WriteAttributeString(w, "ConfigValue", GetValueSafe(() => ConfigValue));
			XmlSerializationHelper.WriteAttributeString(w, "Description", GetValueSafe(() => Description));
			XmlSerializationHelper.WriteAttributeString(w, "DisplayName", GetValueSafe(() => DisplayName));
			XmlSerializationHelper.WriteAttributeString(w, "IsAdvanced", GetValueSafe(() => IsAdvanced));
			XmlSerializationHelper.WriteAttributeString(w, "IsDynamic", GetValueSafe(() => IsDynamic));
			XmlSerializationHelper.WriteAttributeString(w, "Maximum", GetValueSafe(() => Maximum));
			XmlSerializationHelper.WriteAttributeString(w, "Minimum", GetValueSafe(() => Minimum));
			XmlSerializationHelper.WriteAttributeString(w, "Number", GetValueSafe(() => Number));
			XmlSerializationHelper.WriteAttributeString(w, "RunValue", GetValueSafe(() => RunValue));
			WriteEndElement(w);
		}
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// This overload always throws, so callers must use the overload that takes propName.
			throw new InvalidOperationException();
		}
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if (reader == null)
				return false;
			// m_loaded is set before any read, so the load runs at most once per instance; later
			// calls return true without rereading, even when given different options.
			if (!m_loaded)
			{
				m_loaded = true;
				// Replaces the current UniqId with the one stored in the snapshot.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ConfigValue", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Description", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DisplayName", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsAdvanced", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDynamic", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Maximum", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Minimum", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Number", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "RunValue", true);
			}
			return true;
		}
		#endregion
	}
}
