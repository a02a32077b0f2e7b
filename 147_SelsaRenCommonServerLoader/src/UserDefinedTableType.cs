/*
 * Wraps one SMO user-defined table type for two sources: a live SMO object, or a snapshot read
 * back through a SnapReader. Every getter calls InternalLoad with the lazy-load template first.
 * With no reader that returns false and the value comes from GetProperty on the wrapped object.
 * With a reader, the first call caches all values and child collections at once, and every later
 * getter reads from that cache. ToXml writes the scalar values as attributes, optionally the
 * generated script, and then the child collections keyed by UniqId.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using System.Collections.Specialized;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;
namespace SelsaRen.Common.ServerLoader
{
  public class UserDefinedTableType : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.UserDefinedTableType>, ISqlObject, ISqlScriptableObject
  {
    /// <summary>
    /// Wraps an existing SMO table type under its owning wrapper, leaving m_reader unset so every
    /// getter reads from SMO.
    /// </summary>
    internal UserDefinedTableType(Microsoft.SqlServer.Management.Smo.UserDefinedTableType OriginalObject, SqlObjectBase Parent)
      :base(OriginalObject, Parent)
    {
    }

    /// <summary>
    /// Parameterless form used when the object is rebuilt from a snapshot through FromXml.
    /// </summary>
    public UserDefinedTableType()
      :base()
    {
    }

    public CheckCollection Checks
    {
      get
      {
        // As an example, take an instance filled by FromXml without ForceLoad. The first getter
        // call finds m_loaded false, caches every key and returns true, so the cached value is
        // returned. A second call finds m_loaded true and returns true at once, which reads the
        // cache again without touching the reader's loading path.
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyObjectCached<CheckCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Checks", null);
        }
        // Without a reader, each access wraps the SMO collection in a new CheckCollection, so
        // callers get a fresh wrapper every time.
        return new CheckCollection(GetProperty(x => x.Checks), this);
      }
    }

    public string Collation
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Collation", true);
        }
        return GetProperty(x => x.Collation);
      }
    }

    public ColumnCollection Columns
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyObjectCached<ColumnCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Columns", null);
        }
        return new ColumnCollection(GetProperty(x => x.Columns), this);
      }
    }

    public DateTime CreateDate
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          // The cached value is fetched as DateTime, matching the type InternalLoad used when it
          // stored this key.
          return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
        }
        return GetProperty(x => x.CreateDate);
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
        return GetProperty(x => x.DateLastModified);
      }
    }

    public ExtendedPropertyCollection ExtendedProperties
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
        }
        return new ExtendedPropertyCollection(GetProperty(x => x.ExtendedProperties), this);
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
        return GetProperty(x => x.ID);
      }
    }

    public IndexCollection Indexes
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyObjectCached<IndexCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Indexes", null);
        }
        return new IndexCollection(GetProperty(x => x.Indexes), this);
      }
    }

    public bool IsMemoryOptimized
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsMemoryOptimized", true);
        }
        return GetProperty(x => x.IsMemoryOptimized);
      }
    }

    public bool IsSchemaOwned
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaOwned", true);
        }
        return GetProperty(x => x.IsSchemaOwned);
      }
    }

    public bool IsUserDefined
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsUserDefined", true);
        }
        return GetProperty(x => x.IsUserDefined);
      }
    }

    public Int16 MaxLength
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          // Int16 here must match the Int16 used for "MaxLength" in InternalLoad, because the
          // helper is called with the type as a generic argument.
          return XmlSerializationHelper.GetPropertyCached<Int16>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaxLength", true);
        }
        return GetProperty(x => x.MaxLength);
      }
    }

    public bool Nullable
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Nullable", true);
        }
        return GetProperty(x => x.Nullable);
      }
    }

    public string Owner
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
        }
        return GetProperty(x => x.Owner);
      }
    }

    public string Schema
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema", true);
        }
        return GetProperty(x => x.Schema);
      }
    }

    public override string Name
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
        }
        return GetProperty(x => x.Name);
      }
    }

    /// <summary>
    /// Both overloads hand straight to the base class's GenerateScript; this one passes no options.
    /// </summary>
    public StringCollection Script()
    {
      return GenerateScript();
    }

    public StringCollection Script(ScriptGeneratorOptions Options)
    {
      return GenerateScript(Options);
    }

    /// <summary>
    /// Stores the reader and parent id only. When options.ForceLoad is set, the full load runs now
    /// with the caller's options rather than the lazy-load template the getters pass.
    /// </summary>
    public override void FromXml(SelsaRen.Common.ServerLoader.SnapReader reader, SnapOptions options, int parentId)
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

    /// <summary>
    /// The attribute order here is the write order for the element. Child collections are written
    /// after WriteEndElement with this.UniqId as their parent id, so UniqId must already be set,
    /// either by InternalLoad or by the base class.
    /// </summary>
    public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
    {
      WriteStartElement(w, parentId);
      XmlSerializationHelper.WriteAttributeString(w, "Collation", GetValueSafe(() => Collation));
      XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe(() => CreateDate));
      XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe(() => DateLastModified));
      XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
      XmlSerializationHelper.WriteAttributeString(w, "IsMemoryOptimized", GetValueSafe(() => IsMemoryOptimized));
      XmlSerializationHelper.WriteAttributeString(w, "IsSchemaOwned", GetValueSafe(() => IsSchemaOwned));
      XmlSerializationHelper.WriteAttributeString(w, "IsUserDefined", GetValueSafe(() => IsUserDefined));
      XmlSerializationHelper.WriteAttributeString(w, "MaxLength", GetValueSafe(() => MaxLength));
      XmlSerializationHelper.WriteAttributeString(w, "Nullable", GetValueSafe(() => Nullable));
      XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe(() => Owner));
      XmlSerializationHelper.WriteAttributeString(w, "Schema", GetValueSafe(() => Schema));
      XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
      XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
      XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
      WriteEndElement(w);
      // The script is generated only when IncludeScript is set, and its lines are written under
      // the "AxScript" name tied to this object's UniqId.
      if (options.IncludeScript)
      {
        XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
      }
      // Each child is skipped when null, and Columns, Checks and Indexes are written in this fixed
      // order after the Urn.
      this.Urn?.ToXml(w, this.UniqId, options);
      this.Checks?.ToXml(w, this.UniqId, options);
      this.Indexes?.ToXml(w, this.UniqId, options);
      this.ExtendedProperties?.ToXml(w, this.UniqId, options);
      this.Columns?.ToXml(w, this.UniqId, options);
      this.Properties?.ToXml(w, this.UniqId, options);
    }

    /// <summary>
    /// Returns false only for a null reader, which tells each getter to use the SMO object instead.
    /// Setting m_loaded before the reads means a failing read is not attempted again, and nothing
    /// in this class resets the flag.
    /// </summary>
    protected override bool InternalLoad(SelsaRen.Common.ServerLoader.SnapReader reader, SnapOptions options)
    {
      if (reader == null)
      {
        return false;
      }
      if (!m_loaded)
      {
        m_loaded = true;
        // UniqId is the only value assigned directly here; the remaining calls are made only for
        // their effect of filling the helper's cache for each key.
        this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Collation", true);
        XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
        XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
        XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsMemoryOptimized", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaOwned", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsUserDefined", true);
        XmlSerializationHelper.GetPropertyCached<Int16>(reader, this, options, "MaxLength", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Nullable", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
        XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
        XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
        XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
        // Each collection key gets a factory that builds an empty wrapper around no SMO object,
        // with this as parent, for the helper to use for that key.
        XmlSerializationHelper.GetPropertyObjectCached<CheckCollection>(reader, this, options, "Checks", () => new CheckCollection((Microsoft.SqlServer.Management.Smo.CheckCollection)null, this));
        XmlSerializationHelper.GetPropertyObjectCached<IndexCollection>(reader, this, options, "Indexes", () => new IndexCollection((Microsoft.SqlServer.Management.Smo.IndexCollection)null, this));
        XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this));
        XmlSerializationHelper.GetPropertyObjectCached<ColumnCollection>(reader, this, options, "Columns", () => new ColumnCollection((Microsoft.SqlServer.Management.Smo.ColumnCollection)null, this));
        // SqlPropertyCollection takes the parent first and the SMO value second, the reverse of
        // the other wrappers' constructors.
        XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
      }
      return true;
    }
  }
}
