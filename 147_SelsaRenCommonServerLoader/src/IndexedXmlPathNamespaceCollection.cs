/*
 * Presents the SMO collection of indexed XML path namespaces in two modes: live, backed by the SMO
 * collection, and snapshot, backed by a list read from XML. Enumeration, Contains, Count and both
 * indexers all start with InternalLoad on the reader stored by FromXml. A true result sends them
 * to the snapshot list; a false one, meaning no reader, sends them to GetProperty on the SMO
 * collection, whose items are wrapped as IndexedXmlPathNamespace with the shared Parent. ToXml
 * writes the collection's own element, then its Urn, Properties and each item, all tied to this
 * collection's UniqId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;

namespace SelsaRen.Common.ServerLoader
{
  #region IndexedXmlPathNamespaceCollection
  public class IndexedXmlPathNamespaceCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespaceCollection, Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespace, IndexedXmlPathNamespace>, ISqlObjectCollection, ISqlObjectCollection<IndexedXmlPathNamespace>
  {
    #region Constructors

    /// <summary>
    /// Live constructor that keeps the SMO collection and the owner that wrappers created later
    /// will receive as their parent.
    /// </summary>
    internal IndexedXmlPathNamespaceCollection(Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespaceCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
    { }

    /// <summary>
    /// No SMO collection is given here, so data arrives through the reader set by FromXml.
    /// </summary>
    public IndexedXmlPathNamespaceCollection()
    { }

    #endregion

    /// <summary>
    /// Forwards to the typed enumerator, so non-generic callers see the same items.
    /// </summary>
    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public new IEnumerator<IndexedXmlPathNamespace> GetEnumerator()
    {
      // Yields snapshot items when a reader is set; otherwise yields live items.
      if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
      {
        foreach (var o in m_snapCollection)
          yield return (IndexedXmlPathNamespace)o;
        // Ends the iterator here, so the live SMO items are never appended after the snapshot
        // items.
        yield break;
      }
      if (OriginalCollection != null)
      {
        foreach (var o in OriginalCollection)
          yield return GetDestinationObject(o as Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespace);
      }
    }

    #region Properties

    #region Contains

    public bool Contains(String Name)
    {
      if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
      {
        // Uses ==, an ordinal and case-sensitive comparison, so a name differing only in letter
        // case counts as absent.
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
        // For a snapshot of 2 namespaces this returns 2 and never touches the SMO collection.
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
        // Fixed text that does not change with the collection's contents.
        return "IndexedXmlPathNamespaces";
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

    public new IndexedXmlPathNamespace this[String Name]
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          // Gives the first match when names repeat, and null when there is none.
          return m_snapCollection.FirstOrDefault(x => x.Name == Name);
        }
        else
        {
          Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespace O = GetProperty(x => x[Name]);
          // A fresh wrapper is built on every live read, so comparing results by reference fails
          // even for the same name.
          if (O != null)
            return new IndexedXmlPathNamespace(O, Parent);
          return null;
        }
      }
    }
    #endregion
    #region [Index]

    public new IndexedXmlPathNamespace this[Int32 Index]
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          // No bounds check is made here before indexing the snapshot list.
          return m_snapCollection[Index];
        }
        else
        {
          Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespace O = GetProperty(x => x[Index]);
          if (O != null)
            return new IndexedXmlPathNamespace(O, Parent);
          return null;
        }
      }
    }
    #endregion

    #endregion

    #region FromXml

    public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
    {
      // Stores the reader and parent id for later. With ForceLoad the snapshot is read at once;
      // otherwise the first member access triggers it.
      m_reader = reader;
      m_parentId = parentId;
      if (options.ForceLoad)
        InternalLoad(m_reader, options);
    }

    #endregion

    #region ToXml

    public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
    {
      // The element is closed right after the State and UserData attributes. Urn, Properties and
      // items are written after it, each passed this.UniqId as its parent id rather than being
      // nested inside.
      WriteStartElement(w, parentId);

      XmlSerializationHelper.WriteAttributeString(w,  "State", GetValueSafe(() => State));
      XmlSerializationHelper.WriteAttributeString(w,  "UserData", GetValueSafe(() => UserData));

      WriteEndElement(w);


      Urn?.ToXml(w, this.UniqId, options);

      Properties?.ToXml(w, this.UniqId, options);

      // Iterating this can trigger the snapshot load. Errors from loading or from writing items
      // are passed to ExceptionHandler instead of being thrown, so the items written before the
      // error remain.
      try
      {
        foreach (IndexedXmlPathNamespace i in this)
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
      // A null reader yields false, which selects the live path in every member.
      if (reader == null)
        return false;

      if (!m_loaded)
      {
        // Marking the collection as loaded before the reads means reentrant calls return true at
        // once, and a failed load is not attempted again.
        m_loaded = true;

        UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);


        XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);


        XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);

        XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null); 

        XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

        // Each item read from the snapshot is created with this collection's Parent, the same
        // owner that live wrappers get.
        XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new IndexedXmlPathNamespace(null, Parent));
      }

      return true;
    }

    #endregion
  }
  #endregion
}
