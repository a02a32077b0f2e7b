/*
 * Wraps the SMO user-defined table type collection of a parent object. It answers name, schema and
 * index lookups, Contains, Count and enumeration from an XML snapshot when FromXml has supplied a
 * reader, and from the live SMO collection otherwise. InternalLoad picks the source: it returns
 * false without a reader, and otherwise reads the snapshot into m_snapCollection once. ToXml
 * writes State, UserData, Urn, Properties and every item in the layout InternalLoad reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
public class UserDefinedTableTypeCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.UserDefinedTableTypeCollection, Microsoft.SqlServer.Management.Smo.UserDefinedTableType, UserDefinedTableType>, ISqlObjectCollection, ISqlObjectCollection<UserDefinedTableType>
{

	 /// <summary>
	 /// No system-object filtering applies here, so every live member goes straight to the SMO
	 /// collection through GetProperty.
	 /// </summary>
	 internal UserDefinedTableTypeCollection(Microsoft.SqlServer.Management.Smo.UserDefinedTableTypeCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
	 { 

	 }

	 public UserDefinedTableTypeCollection() 
	 {

	 }

	public new UserDefinedTableType this[string Name, string Schema]
	{
		get
		{
			// Snapshot lookups compare name and schema exactly. A live hit is wrapped in a new
			// UserDefinedTableType on each call, and a miss returns null.
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				return m_snapCollection.FirstOrDefault(x => x.Name == Name && x.Schema == Schema);

			var result = GetProperty(x=>x[Name, Schema]);

			if (result != null)
				return new UserDefinedTableType(result, Parent);
			return default(UserDefinedTableType);
		}
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public new System.Collections.Generic.IEnumerator<UserDefinedTableType> GetEnumerator()
	{
        // A collection with a snapshot reader yields only the snapshot items; otherwise the live
        // items are yielded when OriginalCollection is set.
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
            foreach (var obj in m_snapCollection)
            {
                yield return obj;
            }
            yield break;
        }
        if (OriginalCollection != null)
        {
            // Without a reader, Count reports the live count, and zero ends enumeration before the
            // SMO collection is walked.
            if (Count == 0) yield break;
            foreach (var obj in OriginalCollection)
            {
                var tableType = obj as Microsoft.SqlServer.Management.Smo.UserDefinedTableType;
                yield return GetDestinationObject(tableType);
            }
        }
	}

	public bool Contains(string Name)
	{
		if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			return m_snapCollection.Any(X => X.Name == Name);
		return GetProperty(X => X.Contains(Name));

	}

	public new int Count
	{
		get
		{
		if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			return m_snapCollection.Count;
			return GetProperty(x=>x.Count);
		}
	}

	public new string Name
	{
		get
		{
			return "UserDefinedTableTypes";
		}
	}

	public new bool Refresh()
	{
		// Returns whatever RefreshCollection reports; this collection keeps no filtered copy that
		// would need rebuilding.
		return RefreshCollection();
	}

	public new UserDefinedTableType this[string Name]
	{
		get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				return m_snapCollection.FirstOrDefault(x => x.Name == Name);

			var result = GetProperty(x=>x[Name]);

			if (result != null)
				return new UserDefinedTableType(result, Parent);
			return default(UserDefinedTableType);
		}
	}

	public new UserDefinedTableType this[int Index]
	{
		get
		{
			// The snapshot path returns the stored item itself, while the live path builds a new
			// wrapper on each read.
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				return m_snapCollection[Index];

			var result = GetProperty(x=>x[Index]);

			if (result != null)
				return new UserDefinedTableType(result, Parent);
			return default(UserDefinedTableType);
		}
	}

	public bool Contains(string Name, string Schema)
	{
		if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);
		return GetProperty(X => X.Contains(Name, Schema));
	}

	/// <summary>
	/// Stores the reader and the parent id for lazy reading; the snapshot is read now only when
	/// ForceLoad is set.
	/// </summary>
	public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
	{
	   m_reader = reader;
       m_parentId = parentId;
       if (options.ForceLoad)
			InternalLoad(m_reader, options);

	}

	public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
	{
        // The element, Urn and Properties come first, and the items follow with this collection's
        // UniqId as their parent id.
        WriteStartElement(w,parentId);
        XmlSerializationHelper.WriteAttributeString(w,"State", this.GetValueSafe<SQLState>(() => State));
        XmlSerializationHelper.WriteAttributeString(w,"UserData", this.GetValueSafe<object>(() => UserData));
        WriteEndElement(w);
        Urn?.ToXml(w, UniqId, options);
        Properties?.ToXml(w, UniqId, options);

        try
        {
        foreach(var item in this)
        {
              item?.ToXml(w, UniqId, options);
        }

        }
        catch (Exception ex)
        {
            // Exceptions raised while enumerating go to ExceptionHandler, so items already written
            // stay in the output.
            ExceptionHandler.Handle(ex, this);
        }
	}

    /// <summary>
    /// Returns false only when the reader is null. Otherwise it returns true and fills UniqId, the
    /// cached properties and m_snapCollection on the first call only.
    /// </summary>
    protected override bool InternalLoad(SnapReader reader, SnapOptions options)
    {
        if (reader == null) return false;

        if (!m_loaded)
        {
            // Set before reading, so a failed read is not attempted again.
            m_loaded = true;

            UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
            XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
            XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
            XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
            XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",() => new SqlPropertyCollection(this,null));
            XmlSerializationHelper.GetCollectionCached<UserDefinedTableType>(reader, this, options, "Item", m_snapCollection,() => new UserDefinedTableType(null,Parent));
        }
        return (true);

    }
}
}
