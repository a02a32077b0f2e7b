/*
 * Wraps the SMO XML schema collection list of a parent object and answers lookups, Contains, Count
 * and enumeration from an XML snapshot once FromXml has supplied a reader, or from the live SMO
 * collection otherwise. The name lookups and Contains check OriginalCollection for null and answer
 * null or false instead of querying SMO. InternalLoad reads the snapshot once, and ToXml writes
 * State, UserData, Urn, Properties and each item in the layout InternalLoad reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
public class XmlSchemaCollectionCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.XmlSchemaCollectionCollection, Microsoft.SqlServer.Management.Smo.XmlSchemaCollection, XmlSchemaCollection>, ISqlObjectCollection, ISqlObjectCollection<XmlSchemaCollection>
{

	 internal XmlSchemaCollectionCollection(Microsoft.SqlServer.Management.Smo.XmlSchemaCollectionCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
	 { 

	 }

	 public XmlSchemaCollectionCollection() 
	 {

	 }

	public new XmlSchemaCollection this[string Name, string Schema]
	{
		get
		{
			// A reader selects the snapshot. Without one, a null OriginalCollection gives null
			// instead of a query.
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				return m_snapCollection.FirstOrDefault(x => x.Name == Name && x.Schema == Schema);
			if (OriginalCollection != null)
			{
			var result = GetProperty(x=>x[Name, Schema]);

			if (result != null)
				return new XmlSchemaCollection(result, Parent);
			}
			return default(XmlSchemaCollection);
		}
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public new System.Collections.Generic.IEnumerator<XmlSchemaCollection> GetEnumerator()
	{
        // Enumeration goes on past the snapshot loop. With a reader, Count reports the snapshot
        // count, so a 3-item snapshot with OriginalCollection set yields those 3 and then every
        // live item, while an empty snapshot stops at the check below.
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
            foreach (var obj in m_snapCollection)
            {
                yield return obj;
            }
        }
        if (OriginalCollection == null || Count == 0) yield break;
        foreach (var obj in OriginalCollection)
        {
            var schemaCollection = obj as Microsoft.SqlServer.Management.Smo.XmlSchemaCollection;
            yield return GetDestinationObject(schemaCollection);
        }
	}

	public bool Contains(string Name)
	{
		if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			return m_snapCollection.Any(X => X.Name == Name);
		// The && short-circuits, so GetProperty is not reached when OriginalCollection is null.
		return OriginalCollection != null && GetProperty(X => X.Contains(Name));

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
			return "XmlSchemaCollections";
		}
	}

	public new bool Refresh()
	{
		return RefreshCollection();
	}

	public new XmlSchemaCollection this[string Name]
	{
		get
		{
  			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				return m_snapCollection.FirstOrDefault(x => x.Name == Name);
			if (OriginalCollection != null)
			{
			var result = GetProperty(x=>x[Name]);

			if (result != null)
				return new XmlSchemaCollection(result, Parent);
			}
			return default(XmlSchemaCollection);
		}
	}

	public new XmlSchemaCollection this[int Index]
	{
		get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				return m_snapCollection[Index];

			// The live result is wrapped without a null check, so a miss gives a wrapper around
			// null rather than null.
			return new XmlSchemaCollection(GetProperty(x=>x[Index]), Parent);
		}
	}

	public bool Contains(string Name, string Schema)
	{
		if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);
		return OriginalCollection != null && GetProperty(X => X.Contains(Name, Schema));
	}

	/// <summary>
	/// Keeps the reader and the parent id; the snapshot is read on first use, or right away when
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
        // The collection element and its attributes come before Urn, Properties and the items,
        // which use UniqId as their parent id.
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
            // Exceptions raised while enumerating are handed to ExceptionHandler instead of
            // propagating, so ToXml returns normally.
            ExceptionHandler.Handle(ex, this);
        }
	}

    /// <summary>
    /// Returns false only without a reader, which is the signal every member uses to fall back to
    /// the live collection.
    /// </summary>
    protected override bool InternalLoad(SnapReader reader, SnapOptions options)
    {
        if (reader == null) return false;

        if (!m_loaded)
        {
            // Set before the reads, so later calls skip loading even if a read threw.
            m_loaded = true;

            UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
            XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
            XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
            XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
            XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",() => new SqlPropertyCollection(this,null));
            XmlSerializationHelper.GetCollectionCached<XmlSchemaCollection>(reader, this, options, "Item", m_snapCollection,() => new XmlSchemaCollection(null,Parent));
        }
        return (true);

    }
}
}
