/*
 * Wraps one SMO user-defined function parameter so its values come either from the live SMO object
 * or from a snapshot reader. Each getter first calls InternalLoad with the lazy-load template.
 * When FromXml has set a reader, the value comes from XmlSerializationHelper's cache; otherwise
 * GetProperty reads it from the wrapped object. InternalLoad fills that cache once per instance,
 * guarded by m_loaded, and ToXml writes the same values back out with the child objects keyed by
 * UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;
namespace SelsaRen.Common.ServerLoader
{
  public class UserDefinedFunctionParameter : SqlNamedObject<Microsoft.SqlServer.Management.Smo.UserDefinedFunctionParameter>, ISqlObject
  {
    /// <summary>
    /// Wraps an existing SMO parameter under its owning wrapper, so m_reader stays unset and every
    /// getter reads through GetProperty.
    /// </summary>
    internal UserDefinedFunctionParameter(Microsoft.SqlServer.Management.Smo.UserDefinedFunctionParameter OriginalObject, SqlObjectBase Parent)
      :base(OriginalObject, Parent)
    {
    }

    /// <summary>
    /// Parameterless form for instances that FromXml fills later from a reader.
    /// </summary>
    public UserDefinedFunctionParameter()
      :base()
    {
    }

    public DataType DataType
    {
      get
      {
        // InternalLoad returns false only when no reader is set, so an instance built around an
        // SMO object falls through to the SMO read below.
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyObjectCached<DataType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataType", null);
        }
        // Each read without a reader builds a new DataType wrapper around the SMO value, so two
        // reads return two separate instances.
        return new DataType(GetProperty(x => x.DataType), this);
      }
    }

    public string DefaultValue
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultValue", true);
        }
        return GetProperty(x => x.DefaultValue);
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

    public bool IsReadOnly
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsReadOnly", true);
        }
        return GetProperty(x => x.IsReadOnly);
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
    /// Only records the reader and parent id, which defers the actual read to the first getter call
    /// unless options.ForceLoad asks for it now.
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
    /// Scalar values go out as attributes between WriteStartElement and WriteEndElement. The Urn,
    /// extended properties, data type and property collection are written after that, each given
    /// this.UniqId as its parent id, and any child that is null is skipped.
    /// </summary>
    public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
    {
      WriteStartElement(w, parentId);
      XmlSerializationHelper.WriteAttributeString(w, "DefaultValue", GetValueSafe(() => DefaultValue));
      XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
      XmlSerializationHelper.WriteAttributeString(w, "IsReadOnly", GetValueSafe(() => IsReadOnly));
      XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
      XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
      XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
      WriteEndElement(w);
      this.Urn?.ToXml(w, this.UniqId, options);
      this.ExtendedProperties?.ToXml(w, this.UniqId, options);
      this.DataType?.ToXml(w, this.UniqId, options);
      this.Properties?.ToXml(w, this.UniqId, options);
    }

    /// <summary>
    /// The m_loaded flag is set before the reads, so a read that throws is not retried on the next
    /// call, and nothing here clears it. A later FromXml with another reader therefore reuses what
    /// the first load cached.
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
        // UniqId is stored on the object itself because ToXml passes it as the parent id of every
        // child element.
        this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultValue", true);
        XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsReadOnly", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
        XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
        XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
        XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
        // The factory builds an empty collection wrapper with no SMO object and this as parent,
        // and it is handed to the helper for this key.
        XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this));
        XmlSerializationHelper.GetPropertyObjectCached<DataType>(reader, this, options, "DataType", () => new DataType((Microsoft.SqlServer.Management.Smo.DataType)null, this));
        XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
      }
      return true;
    }
  }
}
