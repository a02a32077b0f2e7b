/*
 * Wraps a SQL Server check constraint so that its values come either from a live SMO object or
 * from a saved XML snapshot. Every property getter first calls InternalLoad, which succeeds only
 * once FromXml has set a snapshot reader. On success the value comes from the snapshot cache, and
 * otherwise from the wrapped SMO object through GetProperty. InternalLoad reads all snapshot
 * values once, guarded by m_loaded. ToXml writes the same values back as attributes, then the
 * optional script and the Urn, extended-property and property children, each keyed to this
 * object's UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{	
public class Check : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Check>, ISqlObject, ISqlScriptableObject
{
	
	/// <summary>
	/// Used for live objects: with no reader set, every getter below falls through to the wrapped
	/// OriginalObject.
	/// </summary>
	internal Check(global::Microsoft.SqlServer.Management.Smo.Check OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
	{
	}
	
	/// <summary>
	/// Used when rebuilding from a snapshot; FromXml then supplies the reader that the getters read
	/// from.
	/// </summary>
	public Check()
	{
	}
	public DateTime CreateDate
	{
		
		get
		{
			// Every getter in this class follows this pattern: a non-null reader means the saved
			// value under the string key is returned, and the live SMO property is read only when
			// no reader has been set.
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
			}
			return GetProperty<DateTime>(((global::Microsoft.SqlServer.Management.Smo.Check x) =>
			{
				return x.CreateDate;
			}));
		}
	}
	public DateTime DateLastModified
	{
		
		get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
			}
			return GetProperty<DateTime>(((global::Microsoft.SqlServer.Management.Smo.Check x) =>
			{
				return x.DateLastModified;
			}));
		}
	}
	public ExtendedPropertyCollection ExtendedProperties
	{
		
		get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// No factory is passed here; InternalLoad has just requested the same entry with a
				// factory that builds an empty wrapper.
				return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
			}
			// The live path builds a new wrapper around the SMO collection on every call, with
			// this object as its parent.
			return new ExtendedPropertyCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection>(((global::Microsoft.SqlServer.Management.Smo.Check x) =>
			{
				return x.ExtendedProperties;
			})), this);
		}
	}
	public int ID
	{
		
		get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
			}
			return GetProperty<int>(((global::Microsoft.SqlServer.Management.Smo.Check x) =>
			{
				return x.ID;
			}));
		}
	}
	public bool IsChecked
	{
		
		get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsChecked", true);
			}
			return GetProperty<bool>(((global::Microsoft.SqlServer.Management.Smo.Check x) =>
			{
				return x.IsChecked;
			}));
		}
	}
	public bool IsEnabled
	{
		
		get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEnabled", true);
			}
			return GetProperty<bool>(((global::Microsoft.SqlServer.Management.Smo.Check x) =>
			{
				return x.IsEnabled;
			}));
		}
	}
	public bool IsFileTableDefined
	{
		
		get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFileTableDefined", true);
			}
			return GetProperty<bool>(((global::Microsoft.SqlServer.Management.Smo.Check x) =>
			{
				return x.IsFileTableDefined;
			}));
		}
	}
	public bool IsSystemNamed
	{
		
		get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemNamed", true);
			}
			return GetProperty<bool>(((global::Microsoft.SqlServer.Management.Smo.Check x) =>
			{
				return x.IsSystemNamed;
			}));
		}
	}
	public bool NotForReplication
	{
		
		get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NotForReplication", true);
			}
			return GetProperty<bool>(((global::Microsoft.SqlServer.Management.Smo.Check x) =>
			{
				return x.NotForReplication;
			}));
		}
	}
	public string Text
	{
		
		get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Text", true);
			}
			return GetProperty<string>(((global::Microsoft.SqlServer.Management.Smo.Check x) =>
			{
				return x.Text;
			}));
		}
	}
	public override string Name
	{
		
		get
		{
			// Name overrides the base member, so ToString and ToXml also follow the
			// snapshot-or-live choice.
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
			}
			return GetProperty<string>(((global::Microsoft.SqlServer.Management.Smo.Check x) =>
			{
				return x.Name;
			}));
		}
	}
	public StringCollection Script()
	{
		// Both overloads delegate to the base class's GenerateScript; ToXml uses the parameterless
		// form.
		return GenerateScript();
	}
	public StringCollection Script(ScriptGeneratorOptions Options)
	{
		return GenerateScript(Options);
	}
	
	/// <summary>
	/// Only the reader and parent id are stored; unless ForceLoad is set, loading is deferred until
	/// the first getter runs.
	/// </summary>
	public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
	{
		m_reader = reader;
		m_parentId = parentId;
		if (options.ForceLoad)
		{
			InternalLoad(m_reader, options);
		}
	}
	public override string ToString()
	{
		return Name;
	}
	public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
	{
		// The attributes must be written between the start and end elements; the child collections
		// are written after the element has closed.
		WriteStartElement(w, parentId);
		XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe<DateTime>(() => CreateDate));
		XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe<DateTime>(() => DateLastModified));
		XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => ID));
		XmlSerializationHelper.WriteAttributeString(w, "IsChecked", GetValueSafe<bool>(() => IsChecked));
		XmlSerializationHelper.WriteAttributeString(w, "IsEnabled", GetValueSafe<bool>(() => IsEnabled));
		XmlSerializationHelper.WriteAttributeString(w, "IsFileTableDefined", GetValueSafe<bool>(() => IsFileTableDefined));
		XmlSerializationHelper.WriteAttributeString(w, "NotForReplication", GetValueSafe<bool>(() => NotForReplication));
		XmlSerializationHelper.WriteAttributeString(w, "Text", GetValueSafe<string>(() => Text));
		XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => Name));
		XmlSerializationHelper.WriteAttributeString(w, "IsSystemNamed", GetValueSafe<bool>(() => IsSystemNamed));
		// State and UserData are written here but have no getters in this class; they are
		// inherited members.
		XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => State));
		XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<object>(() => UserData));
		WriteEndElement(w);
		// The script is stored as a string collection named AxScript under this object's UniqId,
		// so a reader can find it by that id.
		if (options.IncludeScript)
		{
			XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
		}
		// The null-conditional calls skip any absent child instead of writing an empty one.
		this.Urn?.ToXml(w, UniqId, options);
		ExtendedProperties?.ToXml(w, UniqId, options);
		Properties?.ToXml(w, UniqId, options);
	}
	/// <summary>
	/// Returns false only for a null reader, and that result is what sends the getters to the live
	/// SMO path; once a reader is present it returns true on every call, loaded or not.
	/// </summary>
	protected override bool InternalLoad(SnapReader reader, SnapOptions options)
	{
		if (reader == null)
		{
			return false;
		}
		if (!m_loaded)
		{
			// The flag is set before any values are read, so a nested call made while loading
			// returns true without starting the load a second time.
			m_loaded = true;
			// UniqId is read first and stored, because the children written by ToXml are keyed to
			// it.
			UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
			XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
			XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
			XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsChecked", true);
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEnabled", true);
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFileTableDefined", true);
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NotForReplication", true);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Text", true);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemNamed", true);
			XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
			XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
			XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
			// For both collections, the factory creates an empty wrapper with no SMO collection
			// behind it, so ExtendedProperties and Properties still yield an object when the
			// snapshot has no entry.
			XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this));
			XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
		}
		return true;
	}
}
}
