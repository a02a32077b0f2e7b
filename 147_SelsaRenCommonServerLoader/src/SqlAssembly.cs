/*
 * Wraps a CLR assembly registered in SQL Server and exposes its security level, dates, owner, key,
 * version, files and name through a dual lookup. Each getter calls InternalLoad and reads the
 * snapshot cache by name when a reader is set; otherwise it reads the wrapped Management Objects
 * assembly. FromXml only records the reader, unless ForceLoad asks for an immediate load. ToXml
 * can skip system assemblies entirely and can leave out the nested file collection by object type.
 * Otherwise it writes the attributes, the optional script, the Urn, extended properties, files and
 * properties, passing UniqId as the parent id.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
  public class SqlAssembly : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.SqlAssembly>, ISqlObject, ISqlScriptableObject
  {
    /// <summary>
    /// Wraps a live assembly and its parent; the getters use it whenever InternalLoad reports no
    /// reader.
    /// </summary>
    internal SqlAssembly(Microsoft.SqlServer.Management.Smo.SqlAssembly OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
    {
    }

    /// <summary>
    /// Creates an empty instance that FromXml later binds to a snapshot reader.
    /// </summary>
    public SqlAssembly()
    {
    }

    #region Properties

    /// <summary>
    /// The snapshot value is cached as the enum type itself, while the live value from GetProperty
    /// is cast explicitly to the same enum.
    /// </summary>
    public AssemblySecurityLevel AssemblySecurityLevel
    {
      get
      {
        // The same pattern holds for every getter below: a true result means a reader exists and
        // the cache has been filled, so the value is looked up by this attribute name.
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<AssemblySecurityLevel>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AssemblySecurityLevel", true);
        }

        return (AssemblySecurityLevel)GetProperty(x => x.AssemblySecurityLevel);
      }
    }

    public System.DateTime CreateDate
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
        }

        return GetProperty(x => x.CreateDate);
      }
    }

    public System.String Culture
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Culture", true);
        }

        return GetProperty(x => x.Culture);
      }
    }

    public ExtendedPropertyCollection ExtendedProperties
    {
      get
      {
        // InternalLoad has already run by this point and registered an empty-collection factory,
        // so this lookup can pass null.
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
        }

        // A new wrapper is built on every live read, with this assembly as its owner.
        return new ExtendedPropertyCollection(GetProperty(x => x.ExtendedProperties), this);
      }
    }

    public int ID
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
        }

        return GetProperty(x => x.ID);
      }
    }

    public bool IsSystemObject
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
        }

        return GetProperty(x => x.IsSystemObject);
      }
    }

    public bool IsVisible
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsVisible", true);
        }

        return GetProperty(x => x.IsVisible);
      }
    }

    public System.String Owner
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
        }

        return GetProperty(x => x.Owner);
      }
    }

    public System.Byte[] PublicKey
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.Byte[]>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PublicKey", true);
        }

        return GetProperty(x => x.PublicKey);
      }
    }

    /// <summary>
    /// The live path wraps the SMO file collection with this assembly as parent, building a new
    /// wrapper on each call. The snapshot path returns the collection that InternalLoad registered
    /// before this lookup.
    /// </summary>
    public SqlAssemblyFileCollection SqlAssemblyFiles
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyObjectCached<SqlAssemblyFileCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlAssemblyFiles", null);
        }

        return new SqlAssemblyFileCollection(GetProperty(x => x.SqlAssemblyFiles), this);
      }
    }

    public System.Version Version
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.Version>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Version", true);
        }

        return GetProperty(x => x.Version);
      }
    }

    /// <summary>
    /// Overrides the base name so that ToString and the Name attribute follow the same
    /// snapshot-or-live lookup.
    /// </summary>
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

    #region Public Methods



    /// <summary>
    /// Hides the inherited Script with new; ToXml calls this overload when IncludeScript is set.
    /// </summary>
    public new StringCollection Script()
    {
      return GenerateScript();
    }

    /// <summary>
    /// This overload passes the caller's generator options through unchanged.
    /// </summary>
    public new StringCollection Script(ScriptGeneratorOptions Options)
    {
      return GenerateScript(Options);
    }

    #endregion Public Methods

    #region Methods IXmlLoadable Members

    /// <summary>
    /// Only binds the reader and parent id. Without ForceLoad, loading waits for the first getter
    /// and then uses OptionsTemplateLazyLoad rather than these options.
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
      // With IgnoreSystemObject set, a system assembly writes nothing at all, not even its script
      // or children. Reading IsSystemObject here can itself trigger the lazy load.
      if (options.IgnoreSystemObject)
        if (IsSystemObject == true)
          return;

      WriteStartElement(w, parentId);
      {
        XmlSerializationHelper.WriteAttributeString(w, "AssemblySecurityLevel", this.GetValueSafe(() => this.AssemblySecurityLevel));
        XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(() => this.CreateDate));
        XmlSerializationHelper.WriteAttributeString(w, "Culture", this.GetValueSafe(() => this.Culture));
        XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => this.ID));
        XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe(() => this.IsSystemObject));
        XmlSerializationHelper.WriteAttributeString(w, "IsVisible", this.GetValueSafe(() => this.IsVisible));
        XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe(() => this.Owner));
        XmlSerializationHelper.WriteAttributeString(w, "PublicKey", this.GetValueSafe(() => this.PublicKey));
        XmlSerializationHelper.WriteAttributeString(w, "Version", this.GetValueSafe(() => this.Version));
        XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => this.Name));
        XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
        XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
      }
      WriteEndElement(w);

      // The script goes out after the element closes and is keyed by UniqId, so it is tied to this
      // assembly by id.
      if (options.IncludeScript)
      {
        XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
      }




      this.Urn?.ToXml(w, UniqId, options);

      ExtendedProperties?.ToXml(w, UniqId, options);

      // The file collection is left out when SQLASSEMBLYFILE is marked ignored, while the extended
      // properties and properties are still written.
      if (!options.IgnoreObjectType[SnapObjectType.SQLASSEMBLYFILE])
      {
        SqlAssemblyFiles?.ToXml(w, UniqId, options);
      }


      Properties?.ToXml(w, UniqId, options);
    }

    #endregion Methods IXmlLoadable Members

    #region Methods AxManagedObject Members

    /// <summary>
    /// A null reader returns false and sends the getters to the live object. m_loaded is set before
    /// the reads, so the cache is filled at most once per instance.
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

        // UniqId is kept in a field because ToXml uses it as the parent id for the script, Urn and
        // child collections.
        UniqId = XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "UniqId", false);
        // The values read here are discarded; the getters later fetch them from the cache under
        // the same names.
        XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.AssemblySecurityLevel>(reader, this, options, "AssemblySecurityLevel", true);
        XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
        XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Culture", true);
        XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);
        XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "IsSystemObject", true);
        XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "IsVisible", true);
        XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Owner", true);
        XmlSerializationHelper.GetPropertyCached<System.Byte[]>(reader, this, options, "PublicKey", true);
        XmlSerializationHelper.GetPropertyCached<System.Version>(reader, this, options, "Version", true);
        XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
        XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
        XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
        XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
        XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => { return new ExtendedPropertyCollection(null, this); });
        // This factory supplies an empty file collection owned by this assembly, which the
        // null-factory lookup in SqlAssemblyFiles then finds.
        XmlSerializationHelper.GetPropertyObjectCached<SqlAssemblyFileCollection>(reader, this, options, "SqlAssemblyFiles", () => { return new SqlAssemblyFileCollection(null, this); });
        XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this); });
      }

      return true;
    }

    #endregion Methods AxManagedObject Members

  }
}
