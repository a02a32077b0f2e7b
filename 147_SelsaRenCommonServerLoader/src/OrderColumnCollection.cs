/*
 * Wraps the SMO collection of order columns so that the same members serve both a live server
 * connection and a saved XML snapshot. Each member calls InternalLoad with the reader stored by
 * FromXml. If that returns true, the answer comes from the snapshot list, which is filled once. If
 * not, the member queries the SMO collection through GetProperty and wraps what it finds in
 * OrderColumn objects that share the collection's Parent. ToXml writes the collection's element
 * and then its Urn, Properties and columns as separate records linked by UniqId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;

namespace SelsaRen.Common.ServerLoader
{
  #region OrderColumnCollection
  public class OrderColumnCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.OrderColumnCollection, Microsoft.SqlServer.Management.Smo.OrderColumn, OrderColumn>, ISqlObjectCollection, ISqlObjectCollection<OrderColumn>
  {
    #region Constructors

    /// <summary>
    /// Used for live mode: keeps the SMO collection and the owner passed on to every wrapper it
    /// creates.
    /// </summary>
    internal OrderColumnCollection(Microsoft.SqlServer.Management.Smo.OrderColumnCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
    { }

    /// <summary>
    /// No SMO collection here, so data comes from the reader that FromXml supplies.
    /// </summary>
    public OrderColumnCollection()
    { }

    #endregion

    /// <summary>
    /// Returns the typed enumerator, so both kinds of foreach give the same columns.
    /// </summary>
    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public new IEnumerator<OrderColumn> GetEnumerator()
    {
      if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
      {
        foreach (var o in m_snapCollection)
          yield return (OrderColumn)o;
      }
      if (OriginalCollection != null)
      {
        foreach (var o in OriginalCollection)
          yield return GetDestinationObject(o as Microsoft.SqlServer.Management.Smo.OrderColumn);
      }
    }

    #region Properties

    #region Contains

    public bool Contains(String Name)
    {
      if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
      {
        // Matching uses ==, which is ordinal and case-sensitive: "Col" and "col" are different
        // names.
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
        // With a snapshot of 4 columns this gives 4 and sends no query to SMO.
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
        // Fixed label, independent of the columns held.
        return "OrderColumns";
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

    public new OrderColumn this[String Name]
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          // Null when no column has the name; the first one when several do.
          return m_snapCollection.FirstOrDefault(x => x.Name == Name);
        }
        else
        {
          Microsoft.SqlServer.Management.Smo.OrderColumn O = GetProperty(x => x[Name]);
          // A new wrapper is made on every live read, so repeated reads do not return the same
          // object.
          if (O != null)
            return new OrderColumn(O, Parent);
          return null;
        }
      }
    }
    #endregion
    #region [Index]

    public new OrderColumn this[Int32 Index]
    {
      get
      {
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
          // The index is not range-checked before the snapshot list is read.
          return m_snapCollection[Index];
        }
        else
        {
          Microsoft.SqlServer.Management.Smo.OrderColumn O = GetProperty(x => x[Index]);
          if (O != null)
            return new OrderColumn(O, Parent);
          return null;
        }
      }
    }
    #endregion

    #endregion

    #region FromXml

    /// <summary>
    /// Records the reader and parent id only. Loading happens on first use unless ForceLoad asks
    /// for it immediately.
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
      // Only State and UserData go into this element, which is closed before the children. Urn,
      // Properties and each column are written after it with this.UniqId as their parent id; for a
      // UniqId of 12, each gets 12.
      WriteStartElement(w, parentId);

      XmlSerializationHelper.WriteAttributeString(w,  "State", GetValueSafe(() => State));
      XmlSerializationHelper.WriteAttributeString(w,  "UserData", GetValueSafe(() => UserData));

      WriteEndElement(w);


      Urn?.ToXml(w, this.UniqId, options);

      Properties?.ToXml(w, this.UniqId, options);

      // Enumerating may load the snapshot first. Any exception while loading or writing columns is
      // passed to ExceptionHandler, and output written before it stays.
      try
      {
        foreach (OrderColumn i in this)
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
      // False only when no reader exists; that result steers every member to the live SMO path.
      if (reader == null)
        return false;

      if (!m_loaded)
      {
        // Setting the flag first makes nested calls during loading return true without reloading,
        // and keeps a failed load from running again.
        m_loaded = true;

        UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);


        XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);


        XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);

        XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null); 

        XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

        // Columns read from the snapshot are created with this collection's Parent, the same owner
        // that live wrappers receive.
        XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new OrderColumn(null, Parent));
      }

      return true;
    }

    #endregion
  }
  #endregion
}
