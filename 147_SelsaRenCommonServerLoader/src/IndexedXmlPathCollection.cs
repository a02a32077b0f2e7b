/*
 * Wraps a SQL Server SMO collection of indexed XML paths so that it can be read live from the
 * server or from a saved XML snapshot, and written back out as XML. Every public member first
 * calls InternalLoad with the stored reader. When FromXml has supplied a reader, answers come from
 * the loaded snapshot list. Otherwise they are fetched from the wrapped SMO collection through
 * GetProperty and wrapped in IndexedXmlPath objects. The snapshot is read at most once: on first
 * access, or during FromXml when ForceLoad is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;

namespace SelsaRen.Common.ServerLoader
{
  #region IndexedXmlPathCollection
  public class IndexedXmlPathCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.IndexedXmlPathCollection, Microsoft.SqlServer.Management.Smo.IndexedXmlPath, IndexedXmlPath>, ISqlObjectCollection, ISqlObjectCollection<IndexedXmlPath>
  {
    #region Constructors

    /// <summary>
    /// Live mode keeps the SMO collection and the owning object, so that lookups can wrap SMO items
    /// with that same parent.
    /// </summary>
    internal IndexedXmlPathCollection(Microsoft.SqlServer.Management.Smo.IndexedXmlPathCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
    { }

    /// <summary>
    /// Takes no SMO collection, so the members get their data from a snapshot once FromXml gives
    /// them a reader.
    /// </summary>
    public IndexedXmlPathCollection()
    { }

    #endregion

    /// <summary>
    /// Non-generic enumeration hands back the same sequence as the typed enumerator below.
    /// </summary>
    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public new IEnumerator<IndexedXmlPath> GetEnumerator()
    {
      if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
      {
        foreach (var o in m_snapCollection)
          yield return (IndexedXmlPath)o;
      }
      if (OriginalCollection != null)
      {
        foreach (var o in OriginalCollection)
          yield return GetDestinationObject(o as Microsoft.SqlServer.Management.Smo.IndexedXmlPath);
      }
    }

    #region Properties

    #region Contains

    /// <summary>
    /// The snapshot lookup compares names with ==, an ordinal and case-sensitive match, so "Path1"
    /// does not find "path1".
    /// </summary>
    public bool Contains(String Name)
    {
      if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
      {
        return m_snapCollection.Any(X => X.Name == Name);
      }
      else
      {
        return GetProperty<bool>(X => X.Contains(Name));
      }
    }

    #endregion
    #region Count

    /// <summary>
    /// Hides the base Count. With a snapshot of 3 items it returns 3 without querying SMO.
    /// </summary>
    public new int Count
    {
      get
      {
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
        // Constant label, the same whatever the collection holds.
        return "IndexedXmlPaths";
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

    public new IndexedXmlPath this[String Name]
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          // Returns the first item whose name matches, or null when none does.
          return m_snapCollection.FirstOrDefault(x => x.Name == Name);
        }
        else
        {
          Microsoft.SqlServer.Management.Smo.IndexedXmlPath O = GetProperty(x => x[Name]);
          // Each live access builds a new wrapper, so two reads of the same name give different
          // objects.
          if (O != null)
            return new IndexedXmlPath(O, Parent);
          return null;
        }
      }
    }
    #endregion
    #region [Index]

    public new IndexedXmlPath this[Int32 Index]
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          // The index goes straight to the snapshot list with no range check here.
          return m_snapCollection[Index];
        }
        else
        {
          Microsoft.SqlServer.Management.Smo.IndexedXmlPath O = GetProperty(x => x[Index]);
          if (O != null)
            return new IndexedXmlPath(O, Parent);
          return null;
        }
      }
    }
    #endregion

    #endregion

    #region FromXml

    /// <summary>
    /// Only records the reader and parent id. Reading waits for the first member access unless
    /// ForceLoad asks for it now.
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
      // The element carries only State and UserData and is closed before any children are written.
      // Urn, Properties and items then follow as siblings that point back through this.UniqId:
      // with a UniqId of 7, each one is written with parent id 7.
      WriteStartElement(w, parentId);

      XmlSerializationHelper.WriteAttributeString(w,  "State", GetValueSafe(() => State));
      XmlSerializationHelper.WriteAttributeString(w,  "UserData", GetValueSafe(() => UserData));

      WriteEndElement(w);


      Urn?.ToXml(w, this.UniqId, options);

      Properties?.ToXml(w, this.UniqId, options);

      // Enumerating this may start the lazy snapshot load. A failure while loading or writing
      // items goes to ExceptionHandler, and the items already written stay in the output.
      try
      {
        foreach (IndexedXmlPath i in this)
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
      // Returns false only when there is no reader, which every caller here takes as the cue to
      // use the live SMO collection.
      if (reader == null)
        return false;

      if (!m_loaded)
      {
        // The flag is set before reading. A nested InternalLoad call during loading therefore
        // returns true without starting over, and a load that throws is not retried.
        m_loaded = true;

        UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);


        XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);


        XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);

        XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null); 

        XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

        // Items are created with this collection's Parent rather than with the collection itself,
        // matching the parent used for live wrappers.
        XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new IndexedXmlPath(null, Parent));
      }

      return true;
    }

    #endregion
  }
  #endregion
}
