/*
 * Wraps a Service Broker route from SQL Server Management Objects so that its settings can be read
 * either from the live object or from a saved XML snapshot, and written back out as XML. Every
 * property getter first calls InternalLoad with the stored reader. When a reader exists, the value
 * comes from the snapshot cache by property name; otherwise it comes from GetProperty on the
 * wrapped route. FromXml only records the reader and parent id, so the snapshot is read on the
 * first property access unless ForceLoad is set. ToXml writes the attribute element and then the
 * optional script, Urn, extended properties and property collection, each given this object's
 * UniqId as its parent id.
 */
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Broker;
using System;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
  public class ServiceRoute : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Broker.ServiceRoute>, ISqlObject, ISqlScriptableObject
  {
    /// <summary>
    /// Wraps a live route together with its parent object; every getter falls back to this wrapped
    /// route when InternalLoad finds no reader.
    /// </summary>
    internal ServiceRoute(Microsoft.SqlServer.Management.Smo.Broker.ServiceRoute OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
    {
    }

    /// <summary>
    /// Creates an empty instance for the snapshot path; FromXml supplies the reader that its
    /// getters read from.
    /// </summary>
    public ServiceRoute()
    {
    }

    #region Properties

    public string Address
    {
      get
      {
        // InternalLoad returns false only when no reader is set. Otherwise it fills the snapshot
        // cache once and returns true, so this branch serves the value by its attribute name.
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Address", true);
        }

        return GetProperty(x => x.Address);
      }
    }

    public string BrokerInstance
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BrokerInstance", true);
        }

        return GetProperty(x => x.BrokerInstance);
      }
    }

    public System.DateTime ExpirationDate
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExpirationDate", true);
        }

        return GetProperty(x => x.ExpirationDate);
      }
    }

    public ExtendedPropertyCollection ExtendedProperties
    {
      get
      {
        // The getter calls InternalLoad first, so the load pass has already run before this lookup
        // passes a null factory. That load pass registered a factory for an empty collection.
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
        }

        // The live path builds a new ExtendedPropertyCollection wrapper on every call, so two
        // reads return different wrapper instances over the same route collection.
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

    public string MirrorAddress
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirrorAddress", true);
        }

        return GetProperty(x => x.MirrorAddress);
      }
    }

    public string Owner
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

    public string RemoteService
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteService", true);
        }

        return GetProperty(x => x.RemoteService);
      }
    }

    /// <summary>
    /// Overrides the base name so that ToString and the Name attribute written by ToXml go through
    /// the same snapshot-or-live lookup.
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
    /// Hides the inherited Script with new, so only calls through a ServiceRoute-typed reference
    /// reach this version. ToXml calls it when IncludeScript is set.
    /// </summary>
    public new StringCollection Script()
    {
      return GenerateScript();
    }

    public new StringCollection Script(ScriptGeneratorOptions Options)
    {
      return GenerateScript(Options);
    }

    #endregion Public Methods

    #region Methods IXmlLoadable Members

    /// <summary>
    /// Stores the reader and parent id without reading anything. With ForceLoad, the snapshot is
    /// loaded now using the given options; otherwise the first getter loads it using
    /// OptionsTemplateLazyLoad instead of these options.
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
      WriteStartElement(w, parentId);
      {
        XmlSerializationHelper.WriteAttributeString(w, "Address", this.GetValueSafe(() => this.Address));
        XmlSerializationHelper.WriteAttributeString(w, "BrokerInstance", this.GetValueSafe(() => this.BrokerInstance));
        XmlSerializationHelper.WriteAttributeString(w, "ExpirationDate", this.GetValueSafe(() => this.ExpirationDate));
        XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => this.ID));
        XmlSerializationHelper.WriteAttributeString(w, "MirrorAddress", this.GetValueSafe(() => this.MirrorAddress));
        XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe(() => this.Owner));
        XmlSerializationHelper.WriteAttributeString(w, "RemoteService", this.GetValueSafe(() => this.RemoteService));
        XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => this.Name));
        XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
        XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
      }
      WriteEndElement(w);

      // The script is written after the element is closed and is keyed by UniqId, as are the Urn
      // and collections below, so they are tied to this route by id.
      if (options.IncludeScript)
      {
        XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
      }




      // The null-conditional calls skip a missing Urn or collection instead of throwing.
      this.Urn?.ToXml(w, UniqId, options);

      ExtendedProperties?.ToXml(w, UniqId, options);


      Properties?.ToXml(w, UniqId, options);
    }

    #endregion Methods IXmlLoadable Members

    #region Methods AxManagedObject Members

    /// <summary>
    /// A null reader returns false, which sends every getter to the live object. The m_loaded flag
    /// is set before the reads, so the block runs at most once per instance and any later call just
    /// returns true.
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

        // UniqId is assigned directly because ToXml passes it as the parent id for the script and
        // child objects.
        UniqId = XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "UniqId", false);
        // The results of these reads are discarded here; the getters later fetch the same names
        // again from the cache.
        XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Address", true);
        XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "BrokerInstance", true);
        XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "ExpirationDate", true);
        XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);
        XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "MirrorAddress", true);
        XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Owner", true);
        XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "RemoteService", true);
        XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
        XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
        XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
        XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
        // Unlike the getters, which pass null, these calls supply factories that build empty
        // collections owned by this route.
        XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => { return new ExtendedPropertyCollection(null, this); });
        XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this); });


      }

      return true;
    }
    #endregion Methods AxManagedObject Members


  }
}
