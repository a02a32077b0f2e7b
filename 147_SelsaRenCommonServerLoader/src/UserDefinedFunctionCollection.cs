/*
 * Wraps the SMO user-defined function collection of a parent object and answers lookups, Contains,
 * Count and enumeration either from an XML snapshot or from the live SMO collection. Each of these
 * members first calls InternalLoad with the reader stored by FromXml. When a reader exists, the
 * snapshot list m_snapCollection answers; otherwise the live collection does. When
 * ExecludeSystemObjects is set, live answers come from m_FilteredList, a copy built by Init that
 * keeps only functions whose IsSystemObject is false, so that copy has to be rebuilt after
 * Refresh. ToXml writes the collection and its items in the layout InternalLoad reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
public class UserDefinedFunctionCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.UserDefinedFunctionCollection, Microsoft.SqlServer.Management.Smo.UserDefinedFunction, UserDefinedFunction>, ISqlObjectCollection, ISqlObjectCollection<UserDefinedFunction>
{

	 /// <summary>
	 /// Init runs after the flag is assigned because it reads the flag to decide whether to build
	 /// the filtered list.
	 /// </summary>
	 internal UserDefinedFunctionCollection(Microsoft.SqlServer.Management.Smo.UserDefinedFunctionCollection OriginalCollection, SqlObjectBase Parent, bool ExecludeSystemObjects) : base(OriginalCollection, Parent)
	 { 
		this.ExecludeSystemObjects = ExecludeSystemObjects;
		Init();
	 }

	 public UserDefinedFunctionCollection(bool ExecludeSystemObjects) 
	 {
		this.ExecludeSystemObjects = ExecludeSystemObjects;
		Init();
	 }

	 /// <summary>
	 /// Leaves ExecludeSystemObjects false and m_FilteredList null, so the live members use the
	 /// unfiltered SMO collection.
	 /// </summary>
	 public UserDefinedFunctionCollection() 
	 {

	 }

    /// <summary>
    /// Copy of the non-system functions taken when Init last ran; server changes show up here only
    /// after Refresh rebuilds it.
    /// </summary>
    private List<Microsoft.SqlServer.Management.Smo.UserDefinedFunction> m_FilteredList;

    public bool ExecludeSystemObjects { get; }

	public new UserDefinedFunction this[string Name, string Schema]
	{
            get {
                // Snapshot and filtered lookups compare name and schema with ==, which is exact
                // and case-sensitive; the unfiltered path defers to the SMO indexer. A live hit is
                // wrapped in a new UserDefinedFunction on every call, and a miss returns null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name && x.Schema == Schema);
                Microsoft.SqlServer.Management.Smo.UserDefinedFunction result = null;
                if (ExecludeSystemObjects)
                    result = m_FilteredList.Where(x => x.Name == Name && x.Schema == Schema).FirstOrDefault();
                else
                    result = GetProperty(x => x[Name, Schema]);

                if (result != null)
                    return new UserDefinedFunction(result, Parent);
                return default(UserDefinedFunction);
            }
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public new System.Collections.Generic.IEnumerator<UserDefinedFunction> GetEnumerator()
	{
        // After the snapshot items, enumeration continues into the live part. With a reader, Count
        // reports the snapshot count, so a 2-item snapshot with OriginalCollection set yields
        // those 2 and then the live items, while an empty snapshot ends at the Count check.
        if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
        {
            foreach (var obj in m_snapCollection)
            {
                yield return obj;
            }
        }
        if (OriginalCollection != null)
        {
            // Count uses the same source choice, so with the filter on, an SMO collection holding
            // only system functions ends enumeration here.
            if (Count == 0) yield break;
            if (ExecludeSystemObjects)
            {
                foreach (var obj in m_FilteredList)
                {
                    yield return GetDestinationObject(obj);
                }
            }
            else
            {
                foreach (var obj in OriginalCollection)
                {
                    var function = obj as Microsoft.SqlServer.Management.Smo.UserDefinedFunction;
                    yield return GetDestinationObject(function);
                }
            }
        }
	}

	public bool Contains(string Name)
	{
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);
            if (ExecludeSystemObjects)
                return m_FilteredList.Where(x => x.Name == Name).Any();
            return GetProperty(X => X.Contains(Name));

	}

	public new int Count
	{
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                // With the filter on, 10 functions of which 4 are system objects give a Count of
                // 6.
                if (ExecludeSystemObjects)
                    return m_FilteredList.Count;
                return GetProperty(x => x.Count);
            }
	}

	public new string Name
	{
            get {
                return "UserDefinedFunctions";
            }
	}

	public new bool Refresh()
	{
            // The result of RefreshCollection is returned unchanged, and Init runs afterwards so
            // the filtered copy matches the refreshed contents.
            var changed = RefreshCollection();
            if (ExecludeSystemObjects)
                Init();
            return changed;

	}

	public new UserDefinedFunction this[string Name]
	{
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                Microsoft.SqlServer.Management.Smo.UserDefinedFunction result = null;
                if (ExecludeSystemObjects)
                    result = m_FilteredList.Where(x => x.Name == Name).FirstOrDefault();
                else
                    result = GetProperty(x => x[Name]);

                if (result != null)
                    return new UserDefinedFunction(result, Parent);
                return default(UserDefinedFunction);
            }
	}

	public new UserDefinedFunction this[int Index]
	{
            get {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                Microsoft.SqlServer.Management.Smo.UserDefinedFunction result = null;
                // With the filter on, Index counts only non-system functions. Index 0 is the first
                // non-system function in SMO order, and an index at or past the filtered count
                // throws from the list.
                if (ExecludeSystemObjects)
                    result = m_FilteredList[Index];
                else
                    result = GetProperty(x => x[Index]);

                if (result != null)
                    return new UserDefinedFunction(result, Parent);
                return default(UserDefinedFunction);
            }
	}

	public bool Contains(string Name, string Schema)
	{
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);
            if (ExecludeSystemObjects)
                return m_FilteredList.Where(x => x.Name == Name && x.Schema == Schema).Any();
            return GetProperty(X => X.Contains(Name, Schema));
	}

	/// <summary>
	/// Only stores the reader and the parent id. Reading waits for the first member that calls
	/// InternalLoad, unless ForceLoad asks for it now.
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
        // Attributes, Urn and Properties are written before the items, and each item uses this
        // collection's UniqId as its parent id.
        WriteStartElement(w,parentId);
        XmlSerializationHelper.WriteAttributeString(w,"ExecludeSystemObjects", this.GetValueSafe<bool>(() => ExecludeSystemObjects));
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
            // An exception during enumeration goes to ExceptionHandler, so items written before it
            // stay in the output.
            ExceptionHandler.Handle(ex, this);
        }
    }

    /// <summary>
    /// Returns false only when there is no reader, which sends callers to the live collection. With
    /// a reader it returns true on every call but reads the snapshot only once.
    /// </summary>
    protected override bool InternalLoad(SnapReader reader, SnapOptions options)
    {
        if (reader == null) return false;

        if (!m_loaded)
        {
            // Set before the reads, so a read that throws is not retried on later calls.
            m_loaded = true;

            // UniqId is the only value assigned from a return here. The item list is filled into
            // m_snapCollection, with each entry created by the factory from a null SMO object and
            // this collection's Parent.
            UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
            XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ExecludeSystemObjects", true);
            XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
            XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
            XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
            XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",() => new SqlPropertyCollection(this,null));
            XmlSerializationHelper.GetCollectionCached<UserDefinedFunction>(reader, this, options, "Item", m_snapCollection,() => new UserDefinedFunction(null,Parent));
        }
        return (true);

    }
    private void Init()
    {
        if (ExecludeSystemObjects)
        {
            try
            {
                // If casting or reading IsSystemObject throws, the catch leaves an empty list
                // rather than null, so the filtered members can still run.
                m_FilteredList = OriginalCollection.Cast<Microsoft.SqlServer.Management.Smo.UserDefinedFunction>().Where(x => x.IsSystemObject == false).ToList();
            }
            catch
            {
                m_FilteredList = new List<Microsoft.SqlServer.Management.Smo.UserDefinedFunction>();
            }

        }
    }
}
}
