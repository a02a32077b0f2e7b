/*
 * Builds an in-memory catalogue of database objects from a scripting session and answers name
 * lookups against it, following the database's case sensitivity. The constructors load objects,
 * work out the server version and load the database list, in that order. Loading reads the
 * session's objects, tables from tempdb when a connection string is set, filegroups and the
 * indexes of the current database's tables, then sorts the collection. FindObjects and FindObject
 * search that sorted collection with a type-and-name comparer, and QualifyName builds on
 * FindObject to fill in a schema. The same case flag drives the string comparer interfaces, the
 * item comparer and EqualsString, so all of them agree on whether "Orders" equals "ORDERS".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarDbLib.Core;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Expressions;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.Formatting.Refactoring.Helpers;

/// <summary>
/// The class is also its own string and ObjectName comparer, so a caller can pass the helper
/// wherever names must be compared under the database's collation rules.
/// </summary>
public class MetadataHelper : IComparer<string>, IEqualityComparer<string>, IEqualityComparer<ObjectName>
{
    #region Fields

    /// <summary>
    /// Shared by every FindObjects call, so its case flag must always match m_isCaseInsensitive.
    /// </summary>
    private readonly ObjectItemEqualityComparer m_objectComparer = new ObjectItemEqualityComparer();
    /// <summary>
    /// Cache filled on the first ConvertToScriptActions call and never rebuilt.
    /// </summary>
    private List<ScriptAction> m_actions;
    private DbDescription m_dbDescription;

    private bool m_isCaseInsensitive;
    /// <summary>
    /// Highest object id seen while loading, which is the base for NextObjectId.
    /// </summary>
    private int m_maxObjectId;
    private Scripting.Scripting m_scripting;

    #endregion End Fields

    #region Properties

    internal List<string> Databases { get; private set; }
    internal List<string> DatabaseNames { get; } = new List<string>();

    internal string ConnectionString { get; set; }

    /// <summary>
    /// Empty rather than null when there is no description, so InitObjectName can still assign it.
    /// </summary>
    private string DatabaseName => Description == null ? string.Empty : Description.Name;

    internal virtual DbDescription Description => m_dbDescription;

    internal bool IsCaseInsensitive
    {
        get { return m_isCaseInsensitive; }
        // Updates the item comparer along with the flag, so lookups switch case rules together
        // with the string comparers.
        set
        {
            m_isCaseInsensitive = value;
            m_objectComparer.IsCaseInsensitive = value;
        }
    }

    /// <summary>
    /// Pre-increments on every read. If the highest loaded id is 42, two reads return 43 and then
    /// 44.
    /// </summary>
    internal int NextObjectId => ++m_maxObjectId;

    protected internal SortedCollection<ObjectItem> Objects { get; set; }

    public virtual Scripting.Scripting Scripting
    {
        get => m_scripting;

        set => m_scripting = value;
    }

    /// <summary>
    /// Kept as Sql2014 when DetermineServerVersion finds no matching branch.
    /// </summary>
    internal virtual ServerVersion ServerVersion { get; set; } = ServerVersion.Sql2014;

    #endregion Properties

    #region Constructors

    public MetadataHelper(Scripting.Scripting scripting, string connectionString)
    {
        m_scripting = scripting;

        // Set before LoadObjects because LoadObjects reads it to decide whether to load tempdb
        // tables.
        ConnectionString = connectionString;

        // LoadObjects must run first: it sets the description and case flag that
        // DetermineServerVersion reads.
        LoadObjects();
        DetermineServerVersion();
        LoadDatabases();
    }

    public MetadataHelper(Scripting.Scripting scripting)
    {
        m_scripting = scripting;

        LoadObjects();
        DetermineServerVersion();
        LoadDatabases();
    }

    /// <summary>
    /// Leaves Objects, the description and the session unset. A derived type must supply them
    /// before any lookup, since FindObjects reads Objects directly.
    /// </summary>
    protected MetadataHelper()
    {
    }

    #endregion Constructors

    #region Methods

    public int Compare(string x, string y)
    {
        if (!m_isCaseInsensitive)
        {
            return string.CompareOrdinal(x, y);
        }

        return StringHelper.CaseInsensitiveCompareString(x, y);
    }

    /// <summary>
    /// Returns false when either side is null, including when both are null.
    /// </summary>
    public bool Equals(ObjectName x, ObjectName y)
    {
        if (x == null || y == null)
        {
            return false;
        }

        return x.EqualsInSelect(y, this);
    }

    public int GetHashCode(ObjectName obj)
    {
        if (obj == null)
        {
            throw new ArgumentNullException(nameof(obj));
        }

        return obj.GetHashCode(this);
    }

    public bool Equals(string x, string y)
    {
        if (!m_isCaseInsensitive)
        {
            return string.Equals(x, y, StringComparison.Ordinal);
        }

        return StringHelper.CaseInsensitiveEqualsString(x, y);
    }

    public int GetHashCode(string obj)
    {
        if (obj == null)
        {
            throw new ArgumentNullException(nameof(obj));
        }

        if (!m_isCaseInsensitive)
        {
            return obj.GetHashCode();
        }

        return StringHelper.GetCaseInsensitiveHash(obj);
    }

    /// <summary>
    /// With several matches, only items whose type name equals a member of the private ObjectType
    /// enum are kept, ordered as that enum lists them (schemas first, message types last). The
    /// first of those in schema dbo wins, else the first in that order. If no match has one of
    /// these types, the result is null even though matches existed.
    /// </summary>
    public virtual ObjectItem FindObject(ObjectName objectName, SqlTypes types)
    {
        var list = FindObjects(objectName, types);

        if (list.Count == 0)
        {
            return null;
        }

        if (list.Count == 1)
        {
            return list[0];
        }

        var list1 = new List<ObjectItem>();
        list1.AddRange(list.Where(m => m.ObjectType.ToString() == ObjectType.Schema.ToString()));
        list1.AddRange(list.Where(m => m.ObjectType.ToString() == ObjectType.Role.ToString()));
        list1.AddRange(list.Where(m => m.ObjectType.ToString() == ObjectType.User.ToString()));
        list1.AddRange(list.Where(m => m.ObjectType.ToString() == ObjectType.DdlTrigger.ToString()));
        list1.AddRange(list.Where(m => m.ObjectType.ToString() == ObjectType.FulltextCatalog.ToString()));
        list1.AddRange(list.Where(m => m.ObjectType.ToString() == ObjectType.Service.ToString()));
        list1.AddRange(list.Where(m => m.ObjectType.ToString() == ObjectType.Contract.ToString()));
        list1.AddRange(list.Where(m => m.ObjectType.ToString() == ObjectType.FulltextStopList.ToString()));
        list1.AddRange(list.Where(m => m.ObjectType.ToString() == ObjectType.SearchPropertyList.ToString()));
        list1.AddRange(list.Where(m => m.ObjectType.ToString() == ObjectType.MessageType.ToString()));
        list = list1;

        if (list.Count == 0)
        {
            return null;
        }

        foreach (var item in list)
        {
            if (StringHelper.CaseInsensitiveEqualsString(item.Schema, "dbo"))
            {
                return item;
            }
        }

        return list[0];
    }

    // find objects but not columns
    public virtual List<ObjectItem> FindObjects(ObjectName objectName, SqlTypes types)
    {
        // Builds a probe item from the name and type flags and collects every stored item the item
        // comparer calls equal to it.
        var objItem = new ObjectItem(objectName, types);
        return Objects.FindAll(objItem, m_objectComparer);
    }

    public virtual List<ObjectItem> FindObjects(SqlTypes types)
    {
        // Name is empty and the comparer looks only at shared type bits, so this returns every
        // item of any requested type.
        var objItem = new ObjectItem(new ObjectName(string.Empty), types);
        return Objects.FindAll(objItem, new ObjectTypeEqualityComparer(), false);
    }

    public ObjectName QualifyName(ObjectName objectName, SqlTypes types)
    {
        return QualifyName(objectName, types, string.Empty);
    }

    /// <summary>
    /// Mutates the caller's objectName: a default schema stays on it when that lookup succeeds.
    /// Example: "Orders" with default "sales" first searches sales.Orders. If that fails, the
    /// schema is cleared and plain Orders is searched, and a match in dbo returns a clone named
    /// dbo.Orders.
    /// </summary>
    public ObjectName QualifyName(ObjectName objectName, SqlTypes types, string defaultSchemaName)
    {
        // A database or server part that names something other than the loaded database makes the
        // name unresolvable here, so null is returned.
        if (!string.IsNullOrEmpty(objectName.DatabaseName))
        {
            if (!EqualsString(Description.Name, objectName.DatabaseName))
            {
                return null;
            }
        }

        if (!string.IsNullOrEmpty(objectName.ServerName))
        {
            if (!EqualsString(Description.ServerName, objectName.ServerName))
            {
                return null;
            }
        }

        var schemaNameAdded = false;
        if (string.IsNullOrEmpty(objectName.SchemaName))
        {
            if (!string.IsNullOrEmpty(defaultSchemaName))
            {
                objectName.SchemaName = defaultSchemaName;
                schemaNameAdded = true;
            }
        }

        var found = FindObject(objectName, types);

        if (found == null && schemaNameAdded)
        {
            objectName.SchemaName = string.Empty;
            found = FindObject(objectName, types);
        }

        if (found != null)
        {
            var newName = objectName.Clone();
            // Names starting with "#" come back as a clone without taking the found item's schema.
            if (newName.Name.StartsWith("#"))
            {
                return newName;
            }

            newName.SchemaName = found.Schema;

            return newName;
        }

        return null;
    }

    // loading method
    protected void LoadObjects()
    {
        if (Scripting != null)
        {
            // Copies the session's description and case rule before any item is added, so the
            // comparers already use the right case rule while loading.
            m_dbDescription = m_scripting.Description;

            m_objectComparer.IsCaseInsensitive = Description.IsCaseInsensitive;
            m_isCaseInsensitive = Description.IsCaseInsensitive;

            Objects = new SortedCollection<ObjectItem>();

            foreach (SqlObject so in Scripting.Objects)
            {
                var objItem = new ObjectItem(so, Scripting);

                // A failed add is logged and skipped, and the loop carries on with the next
                // object.
                try
                {
                    Objects.Add(objItem);
                    SetMaxObjectId(so.Id);
                }
                catch (Exception e)
                {
                    FormattingLogger.Instance.Exception(e);
                    FormattingLogger.Instance.Error(
                        "Error: Item: " + objItem.Name + " , Type: " + objItem.ObjectType + " at line 511");
                    // A failed add is logged and skipped, and the loop then carries on with the
                    // next item. The same happens in each loading loop below.
                }
            }

            // added for work with tables too
            if (ConnectionString != null)
            {
                // Opens a separate connection on the same server with the catalogue switched to
                // tempdb, so tables stored there also become known items.
                var cnn = new SqlConnection(new SqlConnectionStringBuilder(ConnectionString) {InitialCatalog = "tempdb"}
                    .ConnectionString);
                var scripting = new Scripting.Scripting();

                // Without a data source the connection is never opened and the new session is not
                // initialised, but the table loop below still runs.
                if (!string.IsNullOrEmpty(cnn.DataSource))
                {
                    cnn.Open();
                    scripting.Init(cnn);

                    scripting.ReloadObjectsList(SqlObjClass.Table);
                }

                foreach (SqlTable so in scripting.Tables)
                {
                    var objItem = new ObjectItem(so, scripting);

                    try
                    {
                        Objects.Add(objItem);
                        SetMaxObjectId(so.Id);
                    }
                    catch (Exception e)
                    {
                        FormattingLogger.Instance.Exception(e);
                        FormattingLogger.Instance.Error(
                            "Error: Item: " + objItem.Name + " , Type: " + objItem.ObjectType + " at line 541");
                    }
                }

                cnn.Dispose();
            }

            // added for work with filegroup too
            foreach (SqlFileGroup so in Scripting.FileGroups)
            {
                var objItem = new ObjectItem(so, Scripting);

                try
                {
                    Objects.Add(objItem);
                    SetMaxObjectId(so.Id);
                }
                catch (Exception e)
                {
                    FormattingLogger.Instance.Exception(e);
                    FormattingLogger.Instance.Error(
                        "Error: Item: " + objItem.Name + " , Type: " + objItem.ObjectType + " at line 557");
                }
            }

            // Only tables of the loaded database contribute indexes. Each index is stored with its
            // name alone, so it has no schema and matches any schema during lookups.
            foreach (var table in Scripting.Tables.Cast<SqlTable>().Where(table =>
                table.Db.Name == Scripting.Description.Name))
            {
                Scripting.ReloadSubObjectsList(SqlSubObjectClass.Index);

                foreach (SqlIndex so in table.Indexes)
                {
                    var objItem = new ObjectItem(new ObjectName(so.Name), SqlTypes.Index);

                    try
                    {
                        Objects.Add(objItem);
                        SetMaxObjectId(so.Id);
                    }
                    catch (Exception e)
                    {
                        FormattingLogger.Instance.Exception(e);
                        FormattingLogger.Instance.Error(
                            "Error: Item: " + objItem.Name + " , Type: " + objItem.ObjectType + " at line 511");
                    }
                }
            }

            // The collection is searched after loading, so it has to be sorted here. If sorting
            // fails it is replaced by an empty collection, and every later lookup then finds
            // nothing.
            try
            {
                // sort
                Objects.Sort();
            }
            catch (Exception e)
            {
                FormattingLogger.Instance.Exception(e);
                FormattingLogger.Instance.Exception(e.InnerException);
                FormattingLogger.Instance.Error("Sort() at line 588");

                Objects = new SortedCollection<ObjectItem>();
            }
        }
        else // script = null
        {
            // With no session there are no objects, and names are treated as case-insensitive by
            // default.
            m_dbDescription = new DbDescription();
            m_dbDescription.ServerVersion = 110; //SqlVersion.Sql2012

            m_objectComparer.IsCaseInsensitive =
                m_dbDescription.IsCaseInsensitive = m_isCaseInsensitive = true;

            Objects = new SortedCollection<ObjectItem>();
        }
    }

    protected void SetDbDescription(DbDescription value)
    {
        m_dbDescription = value;
    }

    /// <summary>
    /// Keeps the running maximum, so ids loaded in any order leave the largest one.
    /// </summary>
    protected void SetMaxObjectId(int id)
    {
        if (m_maxObjectId < id)
        {
            m_maxObjectId = id;
        }
    }

    /// <summary>
    /// Turns each stored item into a create action with its database, schema, name, type, columns
    /// and parameter count. Every action shares one location made of minimum values, so none of
    /// them points to real source text.
    /// </summary>
    internal virtual List<ScriptAction> ConvertToScriptActions()
    {
        if (m_actions == null)
        {
            m_actions = new List<ScriptAction>();

            var emptyLocation = new Location(int.MinValue, int.MinValue, int.MinValue);

            foreach (var obj in Objects)
            {
                var result = new CreateObjectAction();
                result.Location = emptyLocation;
                result.Database = Description.Name;
                result.Schema = obj.Schema;
                result.Name = obj.Name;
                result.ObjectType = obj.ObjectType;

                result.SetIsCaseInsensitiveObject(obj.IsCaseInsensitiveObject);

                result.BaseObjectName = obj.BaseObjectName;

                foreach (var column in obj.Columns)
                {
                    result.AddColumn(column.Name, column.ColumnType);
                }

                result.SetParameterCount(obj.ParametersCount);

                m_actions.Add(result);
            }
        }

        return m_actions;
    }

    /// <summary>
    /// Maps the description's numeric version down through thresholds. For example, 105 fails the
    /// 120 and 110 tests and becomes Sql2008. Values from -110 up to 79 become Azure11, values from
    /// -120 to -111 become Azure12, and values below -120 leave the current setting. Without a
    /// description, the session's script compatibility option decides, with Sql70 treated as
    /// Sql2000.
    /// </summary>
    internal void DetermineServerVersion()
    {
        if (Scripting != null)
        {
            if (Description != null)
            {
                if (Description.ServerVersion >= 120)
                {
                    ServerVersion = ServerVersion.Sql2014;
                }
                else if (Description.ServerVersion >= 110)
                {
                    ServerVersion = ServerVersion.Sql2012;
                }
                else if (Description.ServerVersion >= 100)
                {
                    ServerVersion = ServerVersion.Sql2008;
                }
                else if (Description.ServerVersion >= 90)
                {
                    ServerVersion = ServerVersion.Sql2005;
                }
                else if (Description.ServerVersion >= 80)
                {
                    ServerVersion = ServerVersion.Sql2000;
                }
                else if (Description.ServerVersion >= -110)
                {
                    ServerVersion = ServerVersion.Azure11;
                }
                else if (Description.ServerVersion >= -120)
                {
                    ServerVersion = ServerVersion.Azure12;
                }
            }
            else
            {
                if (Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql70 ||
                    Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2000)
                {
                    ServerVersion = ServerVersion.Sql2000;
                }
                else if (Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2005)
                {
                    ServerVersion = ServerVersion.Sql2005;
                }
                else if (Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2008)
                {
                    ServerVersion = ServerVersion.Sql2008;
                }
                else if (Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2012)
                {
                    ServerVersion = ServerVersion.Sql2012;
                }
                else if (Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2014)
                {
                    ServerVersion = ServerVersion.Sql2014;
                }
                else if (Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Azure)
                {
                    ServerVersion = ServerVersion.Azure11;
                }
            }
        }
    }

    internal bool EqualsString(string string1, string string2)
    {
        if (m_isCaseInsensitive)
        {
            return StringHelper.CaseInsensitiveEqualsString(string1, string2);
        }

        // Case-sensitive mode uses the plain equality operator, which is ordinal.
        return string1 == string2;
    }

    /// <summary>
    /// Only the name is hashed, upper-cased invariantly in case-insensitive mode, so names that
    /// differ only in case hash alike and the schema never changes the hash.
    /// </summary>
    internal int EvaluateHashCode(ObjectName obj)
    {
        if (m_isCaseInsensitive)
        {
            return obj.Name.ToUpper(CultureInfo.InvariantCulture).GetHashCode();
        }

        return obj.Name.GetHashCode();
    }

    internal virtual bool ExistDatabase(string databaseName)
    {
        // BinarySearch relies on the list being sorted with the same ignore-case comparer, which
        // both SetDatabases and LoadDatabases do. A null list gives null, and null >= 0 is false.
        return Databases?.BinarySearch(databaseName, StringComparer.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// Empties the catalogue and releases the session, but the description stays assigned.
    /// </summary>
    internal virtual void Free()
    {
        Objects.Clear();

        if (m_scripting != null)
        {
            m_scripting.Free();
            m_scripting = null;
        }
    }

    // init the db name if it is not presenent
    internal void InitObjectName(ObjectName name)
    {
        // A bare system aggregate name, with no schema, database or server part, is left
        // untouched. Every other name without a database gets the loaded database's name.
        if (string.IsNullOrEmpty(name.SchemaName) &&
            string.IsNullOrEmpty(name.DatabaseName) &&
            string.IsNullOrEmpty(name.ServerName) &&
            RefactorHelper.IsSystemAggregate(name.Name))
        {
            return;
        }

        if (string.IsNullOrEmpty(name.DatabaseName))
        {
            name.DatabaseName = DatabaseName;
        }
    }

    internal void InitObjectNameWithCheck(ObjectName name)
    {
        // Bare names for which IsDsAbbreviation holds are also left unchanged. Everything else
        // goes through InitObjectName.
        if (string.IsNullOrEmpty(name.SchemaName) &&
            string.IsNullOrEmpty(name.DatabaseName) &&
            string.IsNullOrEmpty(name.ServerName) &&
            RefactorHelper.IsDsAbbreviation(name.Name))
        {
            return;
        }

        InitObjectName(name);
    }

    /// <summary>
    /// Null input keeps the current list. Otherwise the contents are replaced and sorted
    /// ignore-case so that ExistDatabase can binary-search them.
    /// </summary>
    internal void SetDatabases(List<string> databases)
    {
        if (databases == null)
        {
            return;
        }

        if (Databases == null)
        {
            Databases = new List<string>();
        }

        Databases.Clear();

        Databases.AddRange(databases);
        Databases.Sort(StringComparer.OrdinalIgnoreCase);
    }

    private void LoadDatabases()
    {
        // Runs only when the session exposes databases. Otherwise Databases stays null until
        // SetDatabases is called.
        if (Scripting != null && Scripting.Databases != null)
        {
            Databases = new List<string>();

            foreach (DbDescription vDB in Scripting.Databases)
            {
                Databases.Add(vDB.Name);
            }

            Databases.Sort(StringComparer.OrdinalIgnoreCase);
        }
    }

    #endregion Methods

    #region Classes

    /// <summary>
    /// Two items match when their type flags share at least one bit, their schemas match or either
    /// schema is empty, and their names are equal under the chosen case rule.
    /// </summary>
    protected class ObjectItemEqualityComparer : IEqualityComparer<ObjectItem>
    {
        public bool IsCaseInsensitive { get; set; }

        public bool Equals(ObjectItem x, ObjectItem y)
        {
            if (!IsCaseInsensitive)
            {
                return InternalEqualsCaseSensitive(x, y);
            }
            else
            {
                return InternalEqualsCaseInsensitive(x, y);
            }
        }

        public int GetHashCode(ObjectItem obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            return obj.GetHashCode();
        }

        // private functions
        private static bool InternalEqualsCaseInsensitive(ObjectItem objectItem1, ObjectItem objectItem2)
        {
            // The bitwise AND lets a probe with several type flags match an item of any one of
            // them.
            if ((objectItem1.ObjectType & objectItem2.ObjectType) > 0)
            {
                // Empty schemas are checked first, which also keeps SchemaEquals from upper-casing
                // a null schema.
                if (string.IsNullOrEmpty(objectItem1.Schema) || string.IsNullOrEmpty(objectItem2.Schema) ||
                    SchemaEquals(objectItem1, objectItem2, false))
                {
                    return StringHelper.CaseInsensitiveEqualsString(objectItem1.Name, objectItem2.Name);
                }
            }

            return false;
        }

        private static bool InternalEqualsCaseSensitive(ObjectItem objectItem1, ObjectItem objectItem2)
        {
            if ((objectItem1.ObjectType & objectItem2.ObjectType) > 0)
            {
                if (string.IsNullOrEmpty(objectItem1.Schema) || string.IsNullOrEmpty(objectItem2.Schema) ||
                    SchemaEquals(objectItem1, objectItem2, true))
                {
                    return objectItem1.Name == objectItem2.Name;
                }
            }

            return false;
        }

        private static bool SchemaEquals(ObjectItem objectItem1, ObjectItem objectItem2, bool caseSensitive)
        {
            var result = caseSensitive
                ? objectItem1.Schema == objectItem2.Schema
                : StringHelper.CaseInsensitiveEqualsString(objectItem1.Schema, objectItem2.Schema);

            // Different schemas still count as equal for procedures when the first item is in sys
            // and the second is in dbo. The reverse order does not match: dbo first and sys second
            // is not equal.
            if (result == false)
            {
                if ((objectItem1.ObjectType & SqlTypes.Procedure) != 0 ||
                    (objectItem2.ObjectType & SqlTypes.Procedure) != 0)
                {
                    return caseSensitive
                        ? objectItem1.Schema == "sys" && objectItem2.Schema == "dbo"
                        : objectItem1.Schema.ToUpperInvariant() == "SYS" && objectItem2.Schema.ToUpperInvariant() == "DBO";
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Ignores names and schemas and matches any item that shares a type bit. Null arguments throw
    /// instead of comparing.
    /// </summary>
    private class ObjectTypeEqualityComparer : IEqualityComparer<ObjectItem>
    {
        public bool Equals(ObjectItem x, ObjectItem y)
        {
            if (x == null)
            {
                throw new ArgumentNullException(nameof(x));
            }

            if (y == null)
            {
                throw new ArgumentNullException(nameof(y));
            }

            return (x.ObjectType & y.ObjectType) > 0;
        }

        public int GetHashCode(ObjectItem obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            return obj.GetHashCode();
        }
    }

    /// <summary>
    /// Used only through ToString in FindObject, where member names are matched against the stored
    /// items' type names and the declaration order sets the priority.
    /// </summary>
    private enum ObjectType
    {
        Schema,
        Role,
        User,
        DdlTrigger,
        FulltextCatalog,
        Service,
        Contract,
        FulltextStopList,
        SearchPropertyList,
        MessageType
    }

    #endregion Classes
}
