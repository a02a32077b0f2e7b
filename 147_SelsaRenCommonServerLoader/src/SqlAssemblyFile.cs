/*
 * Wraps one file of a CLR assembly and exposes only its ID and name through the same
 * snapshot-or-live lookup as SqlAssembly. Each getter calls InternalLoad and reads the cache by
 * name when a reader is set; otherwise it reads the wrapped object. It derives from SqlNamedObject
 * and has no Script methods, so ToXml writes only the attributes, the Urn and the properties, each
 * given UniqId as its parent id.
 */
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
  public class SqlAssemblyFile : SqlNamedObject<Microsoft.SqlServer.Management.Smo.SqlAssemblyFile>, ISqlObject
  {
    /// <summary>
    /// Wraps a live file under its owning object, which SqlAssemblyFileCollection supplies as this
    /// assembly.
    /// </summary>
    internal SqlAssemblyFile(Microsoft.SqlServer.Management.Smo.SqlAssemblyFile OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
    {
    }

    public SqlAssemblyFile()
    {
    }

    #region Properties

    public int ID
    {
      get
      {
        // A true result means a reader is bound and the cache has been filled, so ID comes from
        // the snapshot; otherwise it comes from the wrapped file.
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
        }

        return GetProperty(x => x.ID);
      }
    }

    public override string Name
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
        }

        return GetProperty(x => x.Name);
      }
    }

    #endregion Properties

    #region Methods IXmlLoadable Members

    /// <summary>
    /// Only binds the reader and parent id. With ForceLoad, the cache is filled now with these
    /// options; otherwise the first getter fills it using OptionsTemplateLazyLoad.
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

    /// <summary>
    /// There is no IncludeScript branch here, so no AxScript entry is written for a file even when
    /// scripts are requested.
    /// </summary>
    public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
    {
      WriteStartElement(w, parentId);
      {
        XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => this.ID));
        XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => this.Name));
        XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
        XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
      }
      WriteEndElement(w);
      this.Urn?.ToXml(w, UniqId, options);


      Properties?.ToXml(w, UniqId, options);
    }

    #endregion Methods IXmlLoadable Members

    #region Methods AxManagedObject Members

    /// <summary>
    /// A null reader returns false. m_loaded is set first, so the cache is filled once, and UniqId
    /// is kept because ToXml uses it as the parent id.
    /// </summary>
    protected override Boolean InternalLoad(SnapReader reader, SnapOptions options)
    {
      if (reader == null)
      {
        return false;
      }

      if (!m_loaded)
      {
        m_loaded = true;

        UniqId = XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "UniqId", false);
        XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);
        XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
        XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
        XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
        XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
        XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this); });
      }

      return true;
    }

    #endregion Methods AxManagedObject Members

  }
}
