/*
 * Reloads column, extended-property and foreign-key metadata from a SQL metadata source into the
 * scripting object model, one reader row at a time. Each reload method reads rows from a
 * DbDataReader supplied by SqlMetadataSource and resolves the row's ids to objects already
 * registered in m_scripting. It then builds a column, an extended property or a key/reference pair
 * and attaches it to its owner, usually only when the load options enable that object class.
 * Progress and cancellation are checked for each row, and every reader is closed in a finally
 * block. Columns added here pick up extended properties already attached to their table through
 * ProcessExPropertiesOfColumn, which matches them by subobject id.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using Logger = SelsaRen.Common.Logging.Logger;
using SelsaRen.Common.Logging;
using System.Data.SqlClient;
using SelsaRen.Common.Scripting;
using System.Data.SqlClient;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting.Metadata
{
    public partial class MetadataLoader
    {
        /// <summary>
        /// Adds light-loaded Sql2005Column objects to tabled objects that have no columns yet.
        /// Returns without reading anything when none of the table, view, function or data type
        /// classes are enabled for loading. Reader errors are traced and rethrown.
        /// </summary>
        internal void ReloadIndependentTablesColumns2005()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.Table] && !FormatProvider.Options.Load[SqlObjClass.View]
                && !FormatProvider.Options.Load[SqlObjClass.Function] && !FormatProvider.Options.Load[SqlObjClass.DataType])
                    return;

            // Starts progress reporting before any rows are read; each row then advances it by one
            // step through IncrementProgress.
            InitProgress(Resources.RELOADCOLUMNS, 1, 20, true);

            var source = m_metadataSource as SqlMetadataSource;
            DbDataReader rdr = null;
            try
            {
                // Reader columns used below: 0 object id, 1 column id, 2 column name, 3 user type
                // id, 4 user type name, 5 native type id, 6 native type name, 7 precision, 8
                // scale, 9 length, 10 identity flag, 11 computed flag.
                rdr = source.LightTablesColumns;

                // Id of the object whose columns are currently being added, so that consecutive
                // rows for the same object keep adding even after its first column makes
                // Columns.Count non-zero.
                int lastTableID = 0;

                while (rdr.Read())
                {
                    // Cancellation is checked before each row is processed.
                    CheckCancel();

                    CheckCancel();

                    IncrementProgress(string.Empty);

                    int id = (int)rdr[0];

                    ITabledObject tab = m_scripting.GetTopObjectById(id) as ITabledObject;
                    // Rows whose id does not resolve to an ITabledObject in m_scripting are
                    // skipped.
                    if (tab == null)
                    {
                        continue;
                    }
                    // An object that already had columns before this pass is skipped, but one
                    // being filled in this pass is not. Example: rows for id 5 (no columns), id 5
                    // again, then id 7 (already 3 columns). The first row adds a column and sets
                    // lastTableID to 5, the second passes because lastTableID equals 5, and the
                    // row for 7 is skipped with lastTableID still 5. This relies on the reader
                    // returning an object's rows consecutively.
                    if (tab.Columns.Count > 0)
                    {
                        if (lastTableID != id) continue;
                    }

                    lastTableID = id;

                    Sql2005Column col = new Sql2005Column();
                    // Marked as light-loaded; only the fields read below are filled, and
                    // ComputedText is set empty rather than read.
                    col.LightLoading = true;
                    col.Parent = tab;
                    col.Formater = FormatProvider;
                    col.ColumnId = (int)rdr[1];
                    col.Name = rdr[2] as string;
                    col.UserTypeId = (int)rdr[3];
                    col.NativeTypeId = (byte)rdr[5];

                    // A column has a user type when its user type id differs from its native type
                    // id; for example ids 300 and 3 give true, while 3 and 3 give false.
                    col.HasUserType = col.UserTypeId != col.NativeTypeId;

                    var temp = rdr[4] as string;
                    // The raw type name is kept in temp because it is also the fallback for
                    // NativeTypeName further down.
                    col.UnqualifiedUserTypeName = FormatProvider.SquareQuoted(temp);

                    // When the user type is in the loaded type table, the column refers to it by
                    // qualified name and records whether it is an assembly type. The quoted name
                    // is upper-cased with the invariant culture and compared with [SYSNAME], so
                    // that type keeps its unqualified name even when it is in the table.
                    ISqlObject dt = m_scripting.types[col.UserTypeId] as ISqlObject;
                    if (dt != null && col.UnqualifiedUserTypeName.ToUpper(CultureInfo.InvariantCulture) != "[SYSNAME]")
                    {
                        col.UserTypeName = dt.QualifiedName;
                        var t = dt as Sql2005Type;
                        if (t != null)
                        {
                            col.HasAssemblyType = t.IsAssemblyType;
                        }
                    }
                    else
                    {
                        // Unknown types and sysname fall back to the quoted unqualified name.
                        col.UserTypeName = col.UnqualifiedUserTypeName;
                    }

                    col.NativeTypeName = rdr[6] as string;
                    // An empty or null native type name from the reader is replaced by the raw
                    // user type name.
                    if (string.IsNullOrEmpty(col.NativeTypeName))
                        col.NativeTypeName = temp;

                    col.Precision = (byte)rdr[7];
                    col.Scale = (byte)rdr[8];
                    col.ComputedText = string.Empty;
                    col.IsTimestamp = (col.NativeTypeId == (int)SqlNativeType.TimeStamp);
                    // Length and MaxLength both take the same column 9 value.
                    col.Length = (short)rdr[9];
                    col.MaxLength = (short)rdr[9];
                    col.IsIdentity = (bool)rdr[10];
                    col.IsComputed = (bool)rdr[11];

                    // The column is added first so that ProcessExPropertiesOfColumn can bind
                    // extended properties the parent already holds to it by ColumnId.
                    AddColumn(tab, col);
                    ProcessExPropertiesOfColumn(col, tab as SqlObject);
                }
            }
            catch (Exception e)
            {
                // Logs the failing method name, message and stack, then rethrows the original
                // exception; the finally block still closes the reader.
                Logger.Trace("ReloadIndependentTablesColumns2005");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                    rdr.Close();
            }
        }

        /// <summary>
        /// Binds extended properties already loaded on the parent to a newly added column. Each
        /// parent property whose SubobjectId equals the column's ColumnId gets the column name as
        /// Level2Name and the column as ParentSubObject, and is added to the column's own list, so
        /// parent and column share one property object. Does nothing for a null parent or one with
        /// no extended properties.
        /// </summary>
        private void ProcessExPropertiesOfColumn(SqlColumn column, SqlObject parent)
        {
            if (parent == null || parent.ExProperties.Count == 0)
            {
                return;
            }

            foreach (SqlExProperty exProp in parent.ExProperties)
            {
                if (exProp.SubobjectId == column.ColumnId)
                {
                    exProp.Level2Name = column.Name;
                    exProp.ParentSubObject = column;
                    column.AddExtendedProperty(exProp);
                }
            }
        }

        /// <summary>
        /// Reloads extended properties with the given name after confirming the source is SQL-based
        /// and reachable. It then dispatches on server version: the 2000 reader layout for 2000 and
        /// 7.0, or the 2005 layout for 2005 and later including Azure V12. Any other version
        /// returns after FillMetadata with nothing reloaded.
        /// </summary>
        internal void ReloadExtendedProperties(string propertyName)
        {
            if (!(m_metadataSource is SqlMetadataSource) || !m_metadataSource.TryConnect())
                return;

            m_metadataSource.FillMetadata();

            if (IsSql2K || IsSql70)
            {
                ReloadExtendedProperties2000(propertyName);
            }
            else if (IsSql2005 || IsSql2008 || IsSql2012 || IsSql2014 || IsSql2016 || IsSql2017 || IsSql2019 || IsAzureV12)
            {
                ReloadExtendedProperties2005(propertyName);
            }
        }

        /// <summary>
        /// Reads extended properties in the older catalog layout: column 0 object id, 1 subobject
        /// id, 2 property type, 3 name, 4 value. The type byte selects how the owner is found and
        /// how the Level0/1/2 type and name path is filled. A SqlException raised anywhere here is
        /// traced by the inner catch and then swallowed by the outer one; other exceptions are
        /// traced and propagate.
        /// </summary>
        private void ReloadExtendedProperties2000(string propertyName)
        {
            InitProgress(Resources.RELOADEXTENDEDPROPERTIES, 1, 20, true);
            try
            {
                DbDataReader rdr = null;
                var source = m_metadataSource as SqlMetadataSource;
                if (source == null)
                {
                    return;
                }
                try
                {
                    rdr = source.GetExtendedPropertiesByName(propertyName);

                    while (rdr.Read())
                    {
                        CheckCancel();

                        IncrementProgress(string.Empty);

                        SqlObject obj1;
                        SqlExProperty prop;

                        // Column 2 is read as a byte and column 1 as a short, both widened to int
                        // for the switch and the ids.
                        int typeId = (byte)rdr[2];
                        int id = (int)rdr[0];
                        int subobjId = (short)rdr[1];

                        switch (typeId)
                        {
                            // Type 0 properties have no owning object: they go straight into the
                            // global m_scripting.ExProperties collection keyed by CollectionKey,
                            // and continue skips the common attach code.
                            case 0:
                                prop = new SqlExProperty();
                                prop.PropertyType = typeId;
                                prop.MajorId = id;
                                prop.MinorId = subobjId;
                                prop.Name = rdr[3] as string;
                                prop.Value = rdr[4];
                                prop.Parent = null;
                                prop.Formater = FormatProvider;

                                m_scripting.ExProperties.Add(prop.CollectionKey, prop);
                                continue;
                            case 1:
                                // Types 1 and 2 look the owner up by the subobject id from column
                                // 1, not the object id, and get only a Level0 path of TYPE or
                                // USER.
                                obj1 = m_scripting.GetObject(SqlObjClass.DataType, subobjId) as SqlDataType;
                                if (obj1 == null)
                                {
                                    continue;
                                }

                                prop = new SqlExProperty();
                                prop.Level0Type = "TYPE";
                                prop.Level0Name = obj1.Name;
                                break;
                            case 2:
                                obj1 = m_scripting.GetObject(SqlObjClass.User, subobjId) as SqlUser;
                                if (obj1 == null)
                                {
                                    continue;
                                }

                                prop = new SqlExProperty();
                                prop.Level0Type = "USER";
                                prop.Level0Name = obj1.Name;
                                break;

                            case 3:
                                // Type 3: a non-trigger top object gets a USER/class path. When
                                // the id names a trigger or no top object at all, it is resolved
                                // as a row subobject instead. The path then comes from the
                                // subobject's parent object or, without one, from the parent names
                                // stored on the subobject. A missing subobject or an empty parent
                                // name skips the row.
                                obj1 = m_scripting.GetTopObjectById(id);
                                if (obj1 != null && obj1.ObjectClass != SqlObjClass.Trigger)
                                {
                                    prop = new SqlExProperty();
                                    prop.Level0Type = "USER";
                                    prop.Level0Name = obj1.Owner;
                                    prop.Level1Type = obj1.ObjectClassName.ToUpperInvariant();
                                    prop.Level1Name = obj1.Name;
                                }
                                else
                                {
                                    // If obj1 is null at this point the property is still built,
                                    // but the attach block below requires obj1, so it is not kept.
                                    SqlRowSubObject subObj = m_scripting.GetRowSubObject(id);
                                    if (subObj == null)
                                    {
                                        continue;
                                    }

                                    var parentObj = subObj.Parent as SqlObject;
                                    prop = new SqlExProperty();
                                    prop.Level0Type = "USER";
                                    if (parentObj != null)
                                    {
                                        prop.Level0Name = parentObj.Owner;
                                        prop.Level1Type = parentObj.ObjectClassName.ToUpperInvariant();
                                        prop.Level1Name = parentObj.Name;
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(subObj.ParentName))
                                            continue;
                                        prop.Level0Name = subObj.ParentOwnerName;
                                        prop.Level1Type = subObj.ParentType.ToUpperInvariant();
                                        prop.Level1Name = subObj.ParentName;
                                    }
                                    prop.Level2Type = subObj.ObjectClassName.ToUpperInvariant();
                                    prop.Level2Name = subObj.Name;

                                    // For a table parent, the constraint object stored on the
                                    // table is picked by the subobject's type code: C checks, D
                                    // defaults, F foreign keys, UQ uniques, and PK the primary key
                                    // only when its Id matches. Other codes leave refSubObj null,
                                    // so no ParentSubObject is set.
                                    SqlSubObject refSubObj = null;
                                    var table = parentObj as SqlTable;
                                    if (table != null)
                                    {
                                        SqlRowSubObject rowSubObj = subObj;
                                        switch (rowSubObj.SubobjectType)
                                        {
                                            case "C":
                                                refSubObj = table.ChecksById[rowSubObj.Id];
                                                break;
                                            case "D":
                                                refSubObj = table.DefaultsById[rowSubObj.Id];
                                                break;
                                            case "F":
                                                refSubObj = table.ForeignKeysById[rowSubObj.Id];
                                                break;
                                            case "PK":
                                                refSubObj = table.PrimaryKey.Id == rowSubObj.Id ? table.PrimaryKey : null;
                                                break;
                                            case "UQ":
                                                refSubObj = table.UniquesById[rowSubObj.Id];
                                                break;
                                        }
                                    }
                                    if (refSubObj != null)
                                    {
                                        prop.ParentSubObject = refSubObj;
                                    }
                                }
                                break;



                            case 4:
                            case 5:
                                // Types 4 and 5 attach to a column (4) or parameter (5) of a
                                // secured top object. The row is skipped when the owner is missing
                                // or is not an ISecuredObject.
                                obj1 = m_scripting.GetTopObjectById(id);
                                if (obj1 == null)
                                {
                                    continue;
                                }

                                prop = new SqlExProperty();
                                prop.Level0Type = "USER";
                                prop.Level0Name = obj1.Owner;
                                prop.Level1Type = obj1.ObjectClassName.ToUpperInvariant();
                                prop.Level1Name = obj1.Name;

                                var obj2 = obj1 as ISecuredObject;
                                if (obj2 == null)
                                {
                                    continue;
                                }
                                prop.Level2Type = typeId == 4 ? "COLUMN" : "PARAMETER";

                                ITopObjectColumn col = obj2.GetTopObjectColumnById(subobjId);
                                // When the column is not loaded yet only SubobjectId is stored, so
                                // that ProcessExPropertiesOfColumn, which matches SubobjectId to
                                // ColumnId, can bind the property once that column is added.
                                if (col == null)
                                {
                                    prop.SubobjectId = subobjId;
                                }
                                else
                                {
                                    prop.Level2Name = col.Name;
                                    prop.ParentSubObject = col as SqlSubObject;
                                }
                                break;
                            case 6:
                                // Type 6 attaches to an index of an IIndexedObject. The row is
                                // skipped when the owner is missing, is not an IIndexedObject, or
                                // has no index with that id.
                                obj1 = m_scripting.GetTopObjectById(id);
                                if (obj1 == null)
                                {
                                    continue;
                                }

                                prop = new SqlExProperty();
                                prop.Level0Type = "USER";
                                prop.Level0Name = obj1.Owner;
                                prop.Level1Type = obj1.ObjectClassName.ToUpperInvariant();
                                prop.Level1Name = obj1.Name;

                                var obj3 = obj1 as IIndexedObject;
                                if (obj3 == null)
                                {
                                    continue;
                                }
                                prop.Level2Type = "INDEX";
                                SqlIndexedConstraint index = obj3.GetIndexedMemberById(subobjId);
                                if (index == null)
                                {
                                    continue;
                                }

                                prop.Level2Name = index.Name;
                                prop.ParentSubObject = index;
                                break;
                            // Any other type code is ignored.
                            default:
                                continue;
                        }

                        // Records the raw ids from the row; MinorId keeps the subobject id even
                        // when the row was resolved by name.
                        if (prop != null)
                        {
                            prop.PropertyType = typeId;
                            prop.MajorId = id;
                            prop.MinorId = subobjId;
                        }

                        // Name, value, parent and formatter are set only when an owner was found.
                        // The property is then attached to the owner and, if set, to the
                        // subobject, both only when the owner's class is enabled in Options.Load.
                        if (obj1 != null)
                        {
                            prop.Name = rdr[3] as string;
                            prop.Value = rdr[4];
                            prop.Parent = obj1;
                            prop.Formater = FormatProvider;

                            if (FormatProvider.Options.Load[obj1.ObjectClass])
                            {
                                obj1.AddExtendedProperty(prop);
                                if (prop.ParentSubObject != null)
                                {
                                    prop.ParentSubObject.AddExtendedProperty(prop);
                                }
                            }
                        }

                    }
                }
                catch (Exception e)
                {
                    Logger.Trace("ReloadExtendedProperties2000");
                    Logger.Trace(e.Message);
                    Logger.Trace(e.StackTrace);
                    throw;
                }
                finally
                {
                    if (rdr != null)
                        rdr.Close();
                }
            }
            catch (SqlException)
            {
            }
        }

        /// <summary>
        /// Reads extended properties in the 2005 catalog layout and resolves each row to a
        /// Level0/1/2 path plus owner objects. Columns: 0 property class, 1 name, 2 value, 3 major
        /// id, 4 minor id, 5 level-0 type name, 6 schema-scoped object id, 7 parent type name, 8
        /// parent object id, 9 level-2 type name, 10 subobject id. A switch on the class finds the
        /// objects and the code after it builds and attaches the property. A SqlException is
        /// swallowed after tracing.
        /// </summary>
        private void ReloadExtendedProperties2005(string propertyName)
        {
            InitProgress(Resources.RELOADEXTENDEDPROPERTIES, 1, 20, true);
            try
            {
                DbDataReader rdr = null;
                var source = m_metadataSource as SqlMetadataSource;
                if (source == null)
                {
                    return;
                }
                try
                {
                    rdr = source.GetExtendedPropertiesByName(propertyName);

                    while (rdr.Read())
                    {
                        CheckCancel();

                        IncrementProgress(string.Empty);

                        ISqlObject obj1 = null;
                        SqlExProperty prop;

                        int propType = (byte)rdr[0];
                        int majorId = (int)rdr[3];
                        int minorId = (int)rdr[4];
                        string propName = rdr[1] as string;
                        object propValue = rdr[2];
                        string propTypeName = rdr[5] as string;
                        int schemaScopedObjId = (int)rdr[6];
                        int parentObjId = (int)rdr[8];
                        string parentObjTypeName = rdr[7] as string;
                        string propNameType = rdr[9] as string;
                        int propSubobjmetadataId = (int)rdr[10];

                        // obj1 is the level-0 owner, parentObj the level-1 object and obj2 the
                        // level-2 subobject; the level strings carry names when a level is known
                        // only by name.
                        ISqlObject parentObj = null;
                        ISqlSubObject obj2 = null;

                        string level0ObjName = null;
                        string level1ObjName = null;
                        string level1ObjType = null;

                        switch (propType)
                        {
                            // Class 0 properties go into the global ExProperties collection
                            // exactly as in the 2000 loader.
                            case 0:
                                prop = new SqlExProperty();
                                prop.PropertyType = propType;
                                prop.MajorId = majorId;
                                prop.MinorId = minorId;
                                prop.Name = propName;
                                prop.Value = propValue;
                                prop.Parent = null;
                                prop.Formater = FormatProvider;

                                m_scripting.ExProperties.Add(prop.CollectionKey, prop);
                                continue;
                            case 1:
                                // Class 1: the schema-scoped id is tried as a schema first. If it
                                // is not one and the type name is not SCHEMA, it is tried as a
                                // service, kept only when the queue named by the parent id exists.
                                // Unless the type name is SERVICE, it is then tried as a DDL
                                // trigger, then as an event notification, and last as the parent
                                // function for an ASSEMBLY row whose parent type is AGGREGATE.
                                obj1 = m_scripting.GetObject(SqlObjClass.Schema, schemaScopedObjId);
                                if (obj1 == null && !string.Equals(propTypeName, "SCHEMA", StringComparison.OrdinalIgnoreCase))
                                {
                                    obj1 = m_scripting.GetObject(SqlObjClass.Service, schemaScopedObjId);
                                    if (obj1 != null)
                                    {
                                        parentObj = m_scripting.GetObject(SqlObjClass.Queue, parentObjId);
                                        if (parentObj == null)
                                        {
                                            obj1 = null;
                                        }
                                    }
                                    else if (!string.Equals(propTypeName, "SERVICE", StringComparison.OrdinalIgnoreCase))
                                    {
                                        obj1 = m_scripting.GetObject(SqlObjClass.DDLTrigger, schemaScopedObjId);
                                        if (obj1 == null)
                                        {
                                            obj1 = m_scripting.GetObject(SqlObjClass.EventNotification, schemaScopedObjId);
                                            if (obj1 == null && propTypeName == "ASSEMBLY" && parentObjTypeName == "AGGREGATE")
                                            {
                                                obj1 = m_scripting.GetObject(SqlObjClass.Function, parentObjId);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Schema found or type name SCHEMA: the parent object gives
                                    // level 1. Triggers on a view or table take their level-0 and
                                    // level-1 names from the row subobject, so the path survives
                                    // when the parent object itself is not loaded.
                                    parentObj = m_scripting.GetTopObjectById(parentObjId);
                                    if (propNameType.Equals("TRIGGER"))
                                    {
                                        if (parentObjTypeName.Equals("VIEW") || parentObjTypeName.Equals("TABLE"))
                                        {

                                            obj2 = m_scripting.GetRowSubObject(propSubobjmetadataId);
                                            var subObj = obj2 as SqlSubObject;
                                            if (subObj != null)
                                            {
                                                level1ObjName = subObj.ParentName;
                                                level0ObjName = subObj.ParentOwnerName;
                                                level1ObjType = parentObjTypeName;
                                            }
                                        }
                                    }

                                    // A missing parent clears obj1, so the row is kept only if a
                                    // level-0 name was found by name; otherwise the parent's
                                    // schema name becomes the level-0 name.
                                    if (parentObj == null)
                                    {
                                        obj1 = null;
                                    }
                                    else
                                    {
                                        var s2 = parentObj as ISql2005SchemaScopedObject;
                                        if (s2 != null)
                                        {
                                            level0ObjName = s2.SchemaName;
                                        }
                                    }

                                    // When a subobject id is present, columns are looked up on the
                                    // parent as an ISecuredObject. A parent that is not one throws
                                    // ReloadingErrorException, which is not a SqlException and so
                                    // aborts the whole reload. Trigger and constraint rows resolve
                                    // the subobject id as a row subobject instead.
                                    if (propNameType != "TRIGGER" && propNameType != "CONSTRAINT")
                                    {
                                        if (parentObj != null && propSubobjmetadataId != 0)
                                        {
                                            if (!(parentObj is ISecuredObject))
                                            {
                                                Logger.Trace("ReloadExProperties2005 - obj1 as ISecuredObject 2");
                                                throw new ReloadingErrorException("ReloadExProperties2005 - obj1 as ISecuredObject 2");
                                            }
                                            obj2 = (parentObj as ISecuredObject).GetTopObjectColumnById(propSubobjmetadataId) as SqlColumn;
                                        }
                                    }
                                    else
                                    {
                                        obj2 = m_scripting.GetRowSubObject(propSubobjmetadataId);
                                    }
                                }
                                break;
                            case 2:
                                // Class 2 follows the class-1 schema path but expects the
                                // subobject to be a SqlParameter; any other result becomes null
                                // through the as cast.
                                obj1 = m_scripting.GetObject(SqlObjClass.Schema, schemaScopedObjId);
                                if (obj1 != null || string.Equals(propTypeName, "SCHEMA", StringComparison.OrdinalIgnoreCase))
                                {
                                    parentObj = m_scripting.GetTopObjectById(parentObjId);
                                    if (parentObj == null)
                                    {
                                        obj1 = null;
                                    }
                                    else
                                    {
                                        var s2 = parentObj as ISql2005SchemaScopedObject;
                                        if (s2 != null)
                                        {
                                            level0ObjName = s2.SchemaName;
                                        }
                                    }

                                    if (parentObj != null && propSubobjmetadataId != 0)
                                    {
                                        if (!(parentObj is ISecuredObject))
                                        {
                                            Logger.Trace("ReloadExProperties2005 - obj1 as ISecuredObject");
                                            throw new ReloadingErrorException("ReloadExProperties2005 - obj1 as ISecuredObject");
                                        }
                                        obj2 = (parentObj as ISecuredObject).GetTopObjectColumnById(propSubobjmetadataId) as SqlParameter;
                                    }
                                }
                                break;
                            case 3:
                                // Classes 3, 4 and 5 resolve only a level-0 object from the
                                // schema-scoped id, as a schema, a member or an assembly; no
                                // parent or subobject is set.
                                obj1 = m_scripting.GetObject(SqlObjClass.Schema, schemaScopedObjId);
                                break;
                            case 4:
                                obj1 = m_scripting.GetMemberById(schemaScopedObjId);
                                break;
                            case 5:
                                obj1 = m_scripting.GetObject(SqlObjClass.Assembly, schemaScopedObjId);
                                break;
                            case 6:
                                // Class 6 takes its level-1 object from the data types by parent
                                // id.
                                obj1 = m_scripting.GetObject(SqlObjClass.Schema, schemaScopedObjId);
                                if (obj1 != null || string.Equals(propTypeName, "SCHEMA", StringComparison.OrdinalIgnoreCase))
                                {
                                    parentObj = m_scripting.GetObject(SqlObjClass.DataType, parentObjId);
                                    if (parentObj == null)
                                    {
                                        obj1 = null;
                                    }
                                    else
                                    {
                                        var s2 = parentObj as ISql2005SchemaScopedObject;
                                        if (s2 != null)
                                        {
                                            level0ObjName = s2.SchemaName;
                                        }
                                    }
                                }
                                break;
                            case 7:
                                // Class 7 resolves an index through IIndexedObject. A parent that
                                // is not indexed throws ReloadingErrorException. A missing index
                                // clears obj1, so the row is then kept only if the parent's schema
                                // name was found.
                                obj1 = m_scripting.GetObject(SqlObjClass.Schema, schemaScopedObjId);
                                if (obj1 != null || string.Equals(propTypeName, "SCHEMA", StringComparison.OrdinalIgnoreCase))
                                {
                                    parentObj = m_scripting.GetTopObjectById(parentObjId);
                                    if (parentObj == null)
                                    {
                                        obj1 = null;
                                    }
                                    else
                                    {
                                        var s2 = parentObj as ISql2005SchemaScopedObject;
                                        if (s2 != null)
                                        {
                                            level0ObjName = s2.SchemaName;
                                        }
                                    }

                                    if (parentObj != null && propSubobjmetadataId != 0)
                                    {
                                        if (!(parentObj is IIndexedObject))
                                        {
                                            Logger.Trace("ReloadExProperties2005 - obj1 as IIndexedObject");
                                            throw new ReloadingErrorException("ReloadExProperties2005 - obj1 as IIndexedObject");
                                        }
                                        obj2 = (parentObj as IIndexedObject).GetIndexedMemberById(propSubobjmetadataId);
                                        if (obj2 == null)
                                            obj1 = null;
                                    }
                                }
                                break;
                            case 8:
                                // Class 8 applies only to a Sql2008Type that is a table type with
                                // a loaded table object. The column comes from that object, and
                                // the type's schema name gives level 0; any other data type clears
                                // obj1.
                                obj1 = m_scripting.GetObject(SqlObjClass.Schema, schemaScopedObjId);
                                if (obj1 != null || string.Equals(propTypeName, "SCHEMA", StringComparison.OrdinalIgnoreCase))
                                {
                                    Sql2008Type tabType = m_scripting.GetObject(SqlObjClass.DataType, parentObjId) as Sql2008Type;
                                    if (tabType != null && tabType.IsTableType && tabType.TableTypeObject != null)
                                    {
                                        parentObj = tabType;
                                        obj2 = tabType.TableTypeObject.GetColumnById(propSubobjmetadataId);
                                        level0ObjName = tabType.SchemaName;
                                    }
                                    else
                                    {
                                        obj1 = null;
                                    }
                                }
                                break;
                            case 10:
                                obj1 = m_scripting.GetObject(SqlObjClass.Schema, schemaScopedObjId);
                                if (obj1 != null || string.Equals(propTypeName, "SCHEMA", StringComparison.OrdinalIgnoreCase))
                                {
                                    // Class 10 takes its level-1 object from the XML schema
                                    // collections by parent id.
                                    parentObj = m_scripting.GetObject(SqlObjClass.XmlSchemaCollection, parentObjId);
                                    if (parentObj == null)
                                    {
                                        obj1 = null;
                                    }
                                    else
                                    {
                                        var s2 = parentObj as ISql2005SchemaScopedObject;
                                        if (s2 != null)
                                        {
                                            level0ObjName = s2.SchemaName;
                                        }
                                    }
                                }
                                break;
                            case 15:
                                // Classes 15 to 19 and 21 resolve only a level-0 object in the
                                // matching collection, like classes 3 to 5.
                                obj1 = m_scripting.GetObject(SqlObjClass.MessageType, schemaScopedObjId);
                                break;
                            case 16:
                                obj1 = m_scripting.GetObject(SqlObjClass.Contract, schemaScopedObjId);
                                break;
                            case 17:
                                obj1 = m_scripting.GetObject(SqlObjClass.Service, schemaScopedObjId);
                                break;
                            case 18:
                                obj1 = m_scripting.GetObject(SqlObjClass.RemoteServiceBinding, schemaScopedObjId);
                                break;
                            case 19:
                                obj1 = m_scripting.GetObject(SqlObjClass.Route, schemaScopedObjId);
                                break;
                            case 20:
                                // Class 20 reads from filegroupsById, checked with Contains before
                                // the indexer is used.
                                if (m_scripting.filegroupsById.Contains(schemaScopedObjId))
                                {
                                    obj1 = m_scripting.filegroupsById[schemaScopedObjId] as ISqlObject;
                                }
                                break;
                            case 0x15:
                                obj1 = m_scripting.GetObject(SqlObjClass.PartitionFunction, schemaScopedObjId);
                                break;
                        }

                        // A row is kept when an owner object was found or a level-0 name was
                        // obtained by name. Unlisted classes and listed ones that resolved nothing
                        // leave both empty and are skipped. An owner's own name overrides a
                        // level-0 name found through the parent.
                        if (obj1 != null || !string.IsNullOrEmpty(level0ObjName))
                        {
                            if (obj1 != null)
                            {
                                level0ObjName = obj1.Name;
                            }

                            prop = new SqlExProperty();
                            prop.Name = propName;
                            prop.Value = propValue;
                            prop.Formater = FormatProvider;

                            // Event notifications whose ParentClass is not 100 get a
                            // schema/queue/notification path from their parent queue object, or
                            // from the stored parent names when the queue is not loaded. If
                            // neither is available, Parent stays null and the property is not
                            // attached.
                            var eventNot = obj1 as Sql2005EventNotification;
                            if (eventNot != null && eventNot.ParentClass != 100)
                            {
                                var queue = eventNot.Parent as Sql2005Queue;
                                if (queue != null && queue.Schema != null)
                                {
                                    prop.Level0Type = queue.Schema.ObjectClassName.ToUpperInvariant();
                                    prop.Level0Name = queue.SchemaName;
                                    prop.Level1Type = queue.ObjectClassName.ToUpperInvariant();
                                    prop.Level1Name = queue.Name;
                                    prop.Level2Type = eventNot.ObjectClassName.ToUpperInvariant();
                                    prop.Level2Name = eventNot.Name;
                                    prop.Parent = eventNot;
                                }
                                else if (!string.IsNullOrEmpty(eventNot.ParentName) && !string.IsNullOrEmpty(eventNot.ParentSchemaName))
                                {
                                    prop.Level0Type = "SCHEMA";
                                    prop.Level0Name = eventNot.ParentSchemaName;
                                    prop.Level1Type = "QUEUE";
                                    prop.Level1Name = eventNot.ParentName;
                                    prop.Level2Type = eventNot.ObjectClassName.ToUpperInvariant();
                                    prop.Level2Name = eventNot.Name;
                                    prop.Parent = eventNot;
                                }
                            }
                            else
                            {
                                // Other rows use the reader's level-0 type name, with obj1 as a
                                // provisional parent. A level-1 object or name replaces it, so the
                                // property hangs off the most specific top-level object known.
                                prop.Level0Type = propTypeName;
                                prop.Level0Name = level0ObjName;
                                prop.Parent = obj1;
                                if (parentObj != null || !string.IsNullOrEmpty(level1ObjName))
                                {
                                    if (parentObj != null)
                                    {
                                        level1ObjName = parentObj.Name;
                                        level1ObjType = parentObj.ObjectClassName.ToUpperInvariant();
                                    }
                                    prop.Level1Name = level1ObjName;
                                    prop.Level1Type = level1ObjType;
                                    prop.Parent = parentObj;

                                    if (obj2 != null)
                                    {
                                        prop.Level2Name = obj2.Name;
                                        prop.Level2Type = propNameType;

                                        SqlSubObject subObj = null;

                                        // Row subobjects on a table are swapped for the table's
                                        // own constraint instance by type code. In the PK case the
                                        // table's primary key is taken when the subobject's parent
                                        // id equals the table id.
                                        if (obj2 is SqlRowSubObject)
                                        {
                                            var table = prop.Parent as SqlTable;
                                            if (table != null)
                                            {
                                                SqlRowSubObject rowSubObj = obj2 as SqlRowSubObject;
                                                switch (rowSubObj.SubobjectType)
                                                {
                                                    case "C":
                                                        subObj = table.ChecksById[rowSubObj.Id];
                                                        break;
                                                    case "D":
                                                        subObj = table.DefaultsById[rowSubObj.Id];
                                                        break;
                                                    case "F":
                                                        subObj = table.ForeignKeysById[rowSubObj.Id];
                                                        break;
                                                    case "PK":
                                                        subObj = table.PrimaryKey != null && table.Id == rowSubObj.Parent.Id ? table.PrimaryKey : null;
                                                        break;
                                                    case "UQ":
                                                        subObj = table.UniquesById[rowSubObj.Id];
                                                        break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            subObj = obj2 as SqlSubObject;
                                        }
                                        // The subobject receives the property only when its
                                        // parent's class is enabled; the top-level attach further
                                        // down is checked separately.
                                        if (subObj != null)
                                        {
                                            prop.ParentSubObject = subObj;
                                            if (subObj.Parent != null && FormatProvider.Options.Load[subObj.Parent.ObjectClass])
                                                subObj.AddExtendedProperty(prop);
                                        }
                                        // For triggers the subobject id is resolved as a top
                                        // object, and that object becomes the parent the property
                                        // is attached to below.
                                        if (propNameType == "TRIGGER")
                                        {
                                            prop.Parent = m_scripting.GetTopObjectById(propSubobjmetadataId);
                                        }
                                    }
                                    else
                                    {
                                        // Without a loaded subobject, column and parameter rows
                                        // store only SubobjectId and Level2Type, leaving
                                        // Level2Name for ProcessExPropertiesOfColumn to fill when
                                        // the column is added.
                                        if (propSubobjmetadataId > 0)
                                        {
                                            if (propNameType.Equals("COLUMN") || propNameType.Equals("PARAMETER"))
                                            {
                                                prop.Level2Type = propNameType;
                                                prop.SubobjectId = propSubobjmetadataId;
                                            }
                                        }
                                    }
                                }
                            }

                            // Any row that has a subobject id but still no Level2Type takes the
                            // reader's level-2 type name.
                            if (string.IsNullOrEmpty(prop.Level2Type as string))
                            {
                                if (propSubobjmetadataId > 0)
                                    prop.Level2Type = propNameType;
                            }

                            // Attaches to the final parent only when it is a SqlObject whose class
                            // is enabled in Options.Load; a null parent leaves the property
                            // unattached.
                            var o = prop.Parent as SqlObject;
                            if (o != null && FormatProvider.Options.Load[o.ObjectClass])
                            {
                                o.AddExtendedProperty(prop);
                            }

                            // The raw class and ids are stored on the same instance after it has
                            // been attached.
                            if (prop != null)
                            {
                                prop.PropertyType = propType;
                                prop.MajorId = majorId;
                                prop.MinorId = minorId;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Trace("ReloadExtendedProperties2005");
                    Logger.Trace(e.Message);
                    Logger.Trace(e.StackTrace);
                    throw;
                }
                finally
                {
                    if (rdr != null)
                        rdr.Close();
                }
            }
            catch (SqlException)
            {
            }
        }

        /// <summary>
        /// Reloads foreign keys after confirming a reachable SQL source. It dispatches to the 2000
        /// layout for 2000 and 7.0 and to the 2005 loader for 2005 and later, including Azure,
        /// passing false for loadForScript in both cases.
        /// </summary>
        internal void ReloadIndependentReferences()
        {
            if (!(m_metadataSource is SqlMetadataSource) || !m_metadataSource.TryConnect())
                return;

            if (IsSql2K || IsSql70)
            {
                ReloadIndependentReferences2000(false);
            }
            else if (IsSql2005 || IsSql2008 || IsSql2012 || IsSql2014 || IsSql2016 || IsSql2017 || IsSql2019 || IsAzure)
            {
                ReloadIndependentReferences2005(false);
            }
        }

        /// <summary>
        /// Builds a SqlForeignKey on the referencing table and a matching SqlReference on the
        /// referenced table for each foreign key row, unless table loading is off; with
        /// loadForScript true only the key is added. Reader columns: 0 key id, 1 name, 2
        /// referencing table id, 3 referenced table id, 4 referenced key id, 5 to 9 integer flags
        /// where 1 means true, then column names.
        /// </summary>
        private void ReloadIndependentReferences2000(bool loadForScript)
        {
            if (!FormatProvider.Options.LoadTables)
                return;

            InitProgress(Resources.RELOADFOREIGNKEYS, 1, 20, true);
            var source = m_metadataSource as SqlMetadataSource;
            if (source == null)
            {
                return;
            }
            DbDataReader rdr = null;
            try
            {
                rdr = source.ReferencesWithColumnNames;

                // Same grouping rule as lastTableID in the column loader: a table that already had
                // foreign keys before this pass is skipped, while consecutive rows for the table
                // being filled are all added.
                int lastInsertedFK = 0;

                while (rdr.Read())
                {
                    CheckCancel();

                    IncrementProgress(string.Empty);

                    int id = (int)rdr[0];
                    string name = rdr[1] as string;
                    int FKTableId = (int)rdr[2];
                    int refTableId = (int)rdr[3];
                    bool notreplicated = (int)rdr[5] == 1;
                    bool withnocheck = (int)rdr[6] == 1;
                    bool deleteCascade = (int)rdr[7] == 1;
                    bool updateCascade = (int)rdr[8] == 1;
                    bool isDisabled = (int)rdr[9] == 1;
                    int refKeyId = (short)rdr[4];

                    SqlTable fkTable = m_scripting.GetTopObjectById(FKTableId) as SqlTable;
                    SqlTable refTable = m_scripting.GetTopObjectById(refTableId) as SqlTable;
                    // Both tables must be loaded as SqlTable, otherwise the row is skipped.
                    if (fkTable == null || refTable == null)
                    {
                        continue;
                    }
                    if (fkTable.ForeignKeys.Count > 0)
                    {
                        if (lastInsertedFK != FKTableId)
                            continue;
                    }
                    lastInsertedFK = FKTableId;

                    // Key and reference carry the same id, name, flags and column lists; only the
                    // key records the cascade options.
                    SqlForeignKey key = new SqlForeignKey();
                    SqlReference refer = new SqlReference();

                    key.WithNoCheck = withnocheck;
                    refer.WithNoCheck = withnocheck;

                    key.NotForReplication = notreplicated;
                    refer.NotForReplication = notreplicated;

                    key.DeleteCascade = deleteCascade;

                    key.UpdateCascade = updateCascade;
                    key.IsDisabled = isDisabled;
                    refer.IsDisabled = isDisabled;

                    key.Id = id;
                    refer.Id = id;

                    key.Name = name;
                    refer.Name = name;

                    // The key belongs to the referencing table and the reference to the referenced
                    // table, and each points at the other table.
                    key.Parent = fkTable;
                    refer.FKTable = fkTable;

                    key.RefTable = refTable;
                    refer.Parent = refTable;

                    key.RefKeyId = refKeyId;
                    refer.RefKeyId = refKeyId;

                    key.Formater = FormatProvider;
                    refer.Formater = FormatProvider;

                    // Reads up to 15 column pairs: position i takes the referencing column from
                    // reader column 9+i and the referenced column from 25+i, so i=1 reads columns
                    // 10 and 26 and i=15 reads 24 and 40. Null or empty names are skipped, so a
                    // position is added only for a side that has a name.
                    for (int i = 1; i < 16; i++)
                    {
                        string fkCol = rdr[10 + i - 1] as string;
                        string refCol = rdr[26 + i - 1] as string;
                        if (!string.IsNullOrEmpty(fkCol))
                        {
                            key.AddFKColumn(i, fkCol);
                            refer.AddFKColumn(i, fkCol);
                        }
                        if (!string.IsNullOrEmpty(refCol))
                        {
                            key.AddRefColumn(i, refCol);
                            refer.AddRefColumn(i, refCol);
                        }
                    }

                    fkTable.AddForeignKey(key);

                    // The reference is registered on the referenced table only when not loading
                    // for script.
                    if (!loadForScript)
                        refTable.AddReference(refer);
                }
            }
            catch (Exception e)
            {
                Logger.Trace("ReloadIndependentReferences");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                    rdr.Close();
            }
        }
    }
}
