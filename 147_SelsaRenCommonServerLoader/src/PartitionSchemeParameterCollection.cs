/*
 * Wraps the SMO collection of partition scheme parameters so that callers can read it from the
 * live server or from an XML snapshot, and save it back as XML. The snapshot side rests on
 * FromXml, which stores a reader. InternalLoad then fills the snapshot list and the collection's
 * own values from that reader one time only. Every query member asks InternalLoad first: true
 * means answer from the snapshot list, false means there is no reader, so the SMO collection is
 * queried through GetProperty and its items are wrapped with the shared Parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;

namespace SelsaRen.Common.ServerLoader
{
  #region PartitionSchemeParameterCollection
  public class PartitionSchemeParameterCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.PartitionSchemeParameterCollection, Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter, PartitionSchemeParameter>, ISqlObjectCollection, ISqlObjectCollection<PartitionSchemeParameter>
  {
    #region Constructors

    /// <summary>
    /// Live constructor: keeps the SMO collection and the owner given to each wrapper it builds.
    /// </summary>
    internal PartitionSchemeParameterCollection(Microsoft.SqlServer.Management.Smo.PartitionSchemeParameterCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
    { }

    /// <summary>
    /// Built without an SMO collection, so its data must come through FromXml's reader.
    /// </summary>
    public PartitionSchemeParameterCollection()
    { }

    #endregion

    /// <summary>
    /// The non-generic enumerator is the typed one, so both yield identical items.
    /// </summary>
    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public new IEnumerator<PartitionSchemeParameter> GetEnumerator()
    {
      if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
      {
        foreach (var o in m_snapCollection)
          yield return (PartitionSchemeParameter)o;
      }
      if (OriginalCollection != null)
      {
        foreach (var o in OriginalCollection)
          yield return GetDestinationObject(o as Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter);
      }
    }

    #region Properties

    #region Contains

    public bool Contains(String Name)
    {
      if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
      {
        // Names are compared with ==, ordinally and with case, so "P1" is not found when the
        // stored name is "p1".
        return m_snapCollection.Any(X => X.Name == Name);
      }
      else
      {
        return GetProperty<bool>(X => X.Contains(Name));
      }
    }

    #endregion
    #region Count

    public new int Count
    {
      get
      {
        // A snapshot holding 2 parameters makes this return 2 with no call to SMO.
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          return m_snapCollection.Count;
        }
        else
        {
          return GetProperty(x => x.Count);
        }
      }
    }

    #endregion
    #region Name

    public new String Name
    {
      get
      {
        // The same fixed label whatever parameters are present.
        return "PartitionSchemeParameters";
      }
    }
    #endregion

    #endregion

    #region Methods

    #region Refresh

    public bool Refresh()
    {
      return RefreshCollection();
    }

    #endregion

    #endregion

    #region Indexers

    #region [Name]

    public new PartitionSchemeParameter this[String Name]
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          // Finds the first parameter with that exact name, or returns null when none has it.
          return m_snapCollection.FirstOrDefault(x => x.Name == Name);
        }
        else
        {
          Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter O = GetProperty(x => x[Name]);
          // Each live read wraps the SMO item anew, so identical lookups return distinct objects.
          if (O != null)
            return new PartitionSchemeParameter(O, Parent);
          return null;
        }
      }
    }
    #endregion
    #region [Index]

    public new PartitionSchemeParameter this[Int32 Index]
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          // The index reaches the snapshot list without a range check here.
          return m_snapCollection[Index];
        }
        else
        {
          Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter O = GetProperty(x => x[Index]);
          if (O != null)
            return new PartitionSchemeParameter(O, Parent);
          return null;
        }
      }
    }
    #endregion

    #endregion

    #region FromXml

    /// <summary>
    /// Saves the reader and parent id. The snapshot is read now only under ForceLoad; otherwise the
    /// first member access reads it.
    /// </summary>
    public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
    {
      m_reader = reader;
      m_parentId = parentId;
      if (options.ForceLoad)
        InternalLoad(m_reader, options);
    }

    #endregion

    #region ToXml

    public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
    {
      // The element gets the State and UserData attributes and is closed at once. Urn, Properties
      // and every parameter are written afterwards as separate records whose parent id is
      // this.UniqId; a UniqId of 5 gives each of them parent id 5.
      WriteStartElement(w, parentId);

      XmlSerializationHelper.WriteAttributeString(w,  "State", GetValueSafe(() => State));
      XmlSerializationHelper.WriteAttributeString(w,  "UserData", GetValueSafe(() => UserData));

      WriteEndElement(w);


      Urn?.ToXml(w, this.UniqId, options);

      Properties?.ToXml(w, this.UniqId, options);

      // Looping over this may load the snapshot. A failure in that load or in writing a parameter
      // is routed to ExceptionHandler, so the parameters already written remain.
      try
      {
        foreach (PartitionSchemeParameter i in this)
          i?.ToXml(w, this.UniqId, options);

      }
      catch(Exception e)
      {
        ExceptionHandler.Handle(e, this);
      }
    }

    #endregion

    #region InternalLoad

    protected override bool InternalLoad(SnapReader reader, SnapOptions options)
    {
      // Without a reader the method returns false, and callers fall back to the live SMO
      // collection.
      if (reader == null)
        return false;

      if (!m_loaded)
      {
        // The flag is set before any reading, so a call that arrives during the load returns true
        // straight away, and a load that fails does not run again.
        m_loaded = true;

        UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);


        XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);


        XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);

        XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null); 

        // When the snapshot holds no Properties entry, this factory supplies the collection object
        // with this collection as its owner.
        XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

        // Parameters read from the snapshot are created with this collection's Parent, so they
        // share the owner used for live wrappers.
        XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new PartitionSchemeParameter(null, Parent));
      }

      return true;
    }

    #endregion
  }
  #endregion
}
