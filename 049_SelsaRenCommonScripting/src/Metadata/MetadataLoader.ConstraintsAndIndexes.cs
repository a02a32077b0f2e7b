/*
 * Loads SQL Server 2005-and-later metadata for module parameters, CLR assembly modules, check and
 * default constraints, and XML, full-text and ordinary indexes. Each row is attached to an object
 * that earlier loading already placed in m_scripting. Most routines follow the same shape. They
 * return early unless the relevant load options are set, start the progress counter, and stream
 * rows from a DbDataReader exposed by m_metadataSource, calling CheckCancel and IncrementProgress
 * per row. They then resolve the owner by id, build and fill a child object, and hand it to that
 * owner. Rows whose owner cannot be resolved are skipped, so owners, users, assemblies, filegroups
 * and catalogs must be loaded before these routines run. Failures are traced through Logger and
 * rethrown, and the reader is closed in a finally block.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Xml;

using SelsaRen.Common.Scripting.Properties;

using ConstantsOptions = SelsaRen.Common.Scripting.Metadata.Constants.Options;
using ConstantsScript = SelsaRen.Common.Scripting.Metadata.Constants.Script;
using ConstantsSqlEncoding = SelsaRen.Common.Scripting.Metadata.Constants.SqlEncoding;
using ConstantsSpecificMetadata = SelsaRen.Common.Scripting.Metadata.Constants.SpecificMetadataFormatsFlags;

using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Version-dependant metadata procedures to load.
    /// </summary>
    public partial class MetadataLoader
    {
        #region Internal Routines

        // MS SQL 2005 and later.

        internal void ReloadParameters2005()
        {
            // Returns without reading the metadata source or showing progress when none of these
            // six load options (defaults, rules, functions, procedures, triggers, views) is set.
            if (!FormatProvider.Options.LoadDefaults
                && !FormatProvider.Options.LoadRules
                && !FormatProvider.Options.LoadFunctions
                && !FormatProvider.Options.LoadProcedures
                && !FormatProvider.Options.LoadTriggers
                && !FormatProvider.Options.LoadViews)
                return;

            // Init the progress counter.
            InitProgress(Properties.Resources.RELOADFUNCTIONPARAMETERS, 1, 20, true);

            // Declared outside the try so the finally block can close whatever reader was
            // obtained, even when Read, a cast or an attach call throws part way through.
            DbDataReader reader = null;

            try
            {
                // Each row describes one parameter, and columns are read by position. The ordinals
                // used below must therefore match the column order of the query behind Parameters.
                reader = m_metadataSource.Parameters;
                while (reader.Read())
                {
                    // Check for cancel requests.
                    CheckCancel();
                    // Advances the progress counter once per row with no message text; CheckCancel
                    // just above runs first, so cancellation is observed between rows.
                    IncrementProgress(string.Empty);

                    // The name is read with as, so a DBNull name becomes null. The integer, byte
                    // and bool columns below use direct casts and would throw on DBNull, which
                    // ends in the trace-and-rethrow path.
                    string name = reader[2] as string;
                    int objId = (int)reader[0];
                    // Only owners that are already loaded and implement ISql2005ModuleObject
                    // receive parameters. Rows for any other object id are skipped silently.
                    var topObj = m_scripting.GetTopObjectById(objId) as ISql2005ModuleObject;
                    if (topObj != null)
                    {
                        Sql2005Parameter parameter = new Sql2005Parameter();
                        parameter.Parent = topObj;
                        parameter.Formater = FormatProvider;
                        parameter.ColumnId = (int)reader[1];
                        parameter.Name = name;
                        parameter.NativeTypeId = (byte)reader[3];
                        parameter.Precision = (byte)reader[4];
                        parameter.Scale = (byte)reader[5];
                        // The system type id indexes m_scripting.types. When that yields a
                        // SqlDataType, its NativeType is used; otherwise the type name from column
                        // 11 of the row is the fallback.
                        var dataType = m_scripting.types[parameter.NativeTypeId] as SqlDataType;
                        if (dataType != null)
                        {
                            parameter.NativeTypeName = dataType.NativeType;
                        }
                        else
                        {
                            parameter.NativeTypeName = reader[11] as string;
                        }

                        parameter.UserTypeId = (int)reader[6];
                        // A user type found in m_scripting.types supplies both the UserType object
                        // and its QualifiedName. Otherwise only a name is built from the schema
                        // and name in columns 12 and 13, and UserType stays unset.
                        SqlDataType userType = m_scripting.types[parameter.UserTypeId] as SqlDataType;
                        if (userType != null)
                        {
                            parameter.UserType = userType;
                            parameter.UserTypeName = userType.QualifiedName;
                        }
                        else
                        {
                            string userTypeSchema = reader[12] as string;
                            string userTypeName = reader[13] as string;
                            // When ScriptCompatibility is at or above MSSQL2005, or is SqlAzure,
                            // the name is built from both schema and type name via
                            // BuildQualifiedName. At lower levels only the type name is
                            // square-quoted and the schema is dropped.
                            parameter.UserTypeName = (int)FormatProvider.Options.ScriptCompatibility >= MSSQL2005 ||
                                                     FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlAzure
                            ? FormatProvider.BuildQualifiedName(userTypeSchema, userTypeName)
                            : FormatProvider.SquareQuoted(userTypeName);
                        }
                        parameter.IsOutput = (bool)reader[10];
                        parameter.IsXmlDocument = (bool)reader[8];
                        parameter.MaxLength = (short)reader[7];
                        parameter.XmlCollectionId = (int)reader[9];
                        // A ColumnId of 0 on an IScalarFunction owner becomes that function's
                        // ReturnParameter instead of a list entry. For any other owner, a row with
                        // ColumnId 0 is added with AddParameter like every non-zero row. Example:
                        // a procedure row with ColumnId 0 lands in the parameter list, but the
                        // same row on a scalar function does not.
                        if (parameter.ColumnId == 0)
                        {
                            IScalarFunction function = topObj as IScalarFunction;
                            if (function != null)
                                function.ReturnParameter = parameter;
                            else
                                ((SqlCommentedObject)topObj).AddParameter(parameter);
                        }
                        else
                            ((SqlCommentedObject)topObj).AddParameter(parameter);
                    }
                }
            }
            catch (Exception e)
            {
                // Traces the routine name, message and stack, then rethrows with a bare throw, so
                // callers still see the original stack trace.
                Logger.Trace("ReloadParameters2005");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                // The reader is null only if obtaining Parameters itself threw. Otherwise it is
                // closed whether the loop finished or an exception escaped.
                if (reader != null)
                    reader.Close();
            }
        }

        internal void ReloadAssemblyModules2005()
        {
            // Assembly modules are loaded only when functions, procedures, triggers or DDL
            // triggers are requested. The DDL trigger option is read through the Load indexer
            // rather than a dedicated property.
            if (!FormatProvider.Options.LoadFunctions
                && !FormatProvider.Options.LoadProcedures
                && !FormatProvider.Options.LoadTriggers
                && !FormatProvider.Options.Load[SqlObjClass.DDLTrigger])
                return;

            // Init the progress counter.
            InitProgress(Properties.Resources.RELOADASSEMBLYMODULES, 1, 20, true);
            DbDataReader reader = null;

            try
            {
                // Columns here are addressed through named ordinals on AssemblyModules2005 rather
                // than raw numbers, so only that mapping must track the query.
                reader = m_metadataSource.AssemblyModules;
                while (reader.Read())
                {
                    // Check for cancel requests.
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    int objectId = (int)reader[AssemblyModules2005.OBJECT_ID];
                    // The id is looked up among top-level objects first, then among DDL triggers
                    // via GetObject. A module id found in neither place is skipped by continue
                    // before any field is written.
                    ISql2005AssemblyModule mod = m_scripting.GetTopObjectById(objectId) as ISql2005AssemblyModule;
                    if (mod == null)
                    {
                        mod = m_scripting.GetObject(SqlObjClass.DDLTrigger, objectId) as ISql2005AssemblyModule;
                        if (mod == null) continue;
                    }

                    mod.AssemblyId = (int)reader[AssemblyModules2005.ASSEMBLY_ID];
                    mod.AssemblyClass = reader[AssemblyModules2005.ASSEMBLY_CLASS] as string;
                    mod.AssemblyMethod = reader[AssemblyModules2005.ASSEMBLY_METHOD] as string;
                    mod.NullOnNullInput = (bool)reader[AssemblyModules2005.NULL_ON_NULL_INPUT];
                    mod.ExecuteAsPrincipalId = (int)reader[AssemblyModules2005.EXECUTE_AS_PRINCIPAL_ID];
                    Sql2005Function func = mod as Sql2005Function;
                    // Only a Sql2005Function resolves its execute-as principal to a User object,
                    // and only when the id is neither -1 nor -2. The raw principal id and the
                    // principal name from the row are stored for every module.
                    if (func != null && mod.ExecuteAsPrincipalId != -1 && mod.ExecuteAsPrincipalId != -2)
                        func.ExecuteAsPrincipal = m_scripting.GetObject(SqlObjClass.User, mod.ExecuteAsPrincipalId);
                    mod.ExecuteAsPrincipalName = reader[AssemblyModules2005.EXECUTE_AS_PRINCIPAL_NAME] as string;
                    // The assembly is resolved by id among loaded Assembly objects. When found,
                    // the module is also registered on the assembly, so the link exists in both
                    // directions. When not found, Assembly stays null and the AssemblyName read
                    // below is the only reference left.
                    mod.Assembly = m_scripting.GetObject(SqlObjClass.Assembly, mod.AssemblyId) as Sql2005Assembly;

                    if (mod.Assembly != null)
                        mod.Assembly.AddModule(mod);

                    mod.AssemblyName = reader[AssemblyModules2005.ASSEMBLY_NAME] as string;
                }
            }
            catch (Exception e)
            {
                Logger.Trace("ReloadAssemblyModules2005");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        internal void ReloadCheckConstraints2005()
        {
            // Skipped when neither tables nor data types are being loaded, or when
            // LightLoadingWithoutScript is set; the data type option is read through the Load
            // indexer.
            if ((!FormatProvider.Options.LoadTables && !FormatProvider.Options.Load[SqlObjClass.DataType]) ||
                FormatProvider.Options.LightLoadingWithoutScript)
                return;

            // Init the progress counter.
            InitProgress(Properties.Resources.RELOADCHECKCONSTRAINTS, 1, 20, true);
            DbDataReader reader = null;

            try
            {
                reader = m_metadataSource.CheckConstraints;
                while (reader.Read())
                {
                    // Check for cancel requests.
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // A parent column id of 0 or less leaves ColumnName unset further down, so the
                    // constraint is kept as a table-level check.
                    int objId = (int)reader[CheckConstraints2005.PARENT_TABLE_ID];
                    int colId = (int)reader[CheckConstraints2005.PARENT_COLUMN_ID];

                    // Rows whose parent id does not resolve to a loaded SqlTable are skipped.
                    var tbl = m_scripting.GetTopObjectById(objId) as SqlTable;
                    if (tbl != null)
                    {
                        SqlCheckConstraint cst = new SqlCheckConstraint();
                        cst.Parent = tbl;
                        cst.Formater = FormatProvider;
                        cst.Id = (int)reader[CheckConstraints2005.CHECK_CONSTRAINT_ID];
                        cst.Name = reader[CheckConstraints2005.CHECK_CONSTRAINT_NAME] as string;
                        // For a column-level check whose column id is not found on the table,
                        // ColumnName also stays unset, and the constraint is still added as if it
                        // were table-level.
                        if (colId > 0)
                        {
                            var col = tbl.GetColumnById(colId);
                            if (col != null)
                                cst.ColumnName = col.Name;
                        }
                        // Column IS_NOT_TRUSTED feeds WithNoCheck; the other flags map to
                        // properties of matching meaning.
                        cst.NotForReplication = (bool)reader[CheckConstraints2005.IS_NOT_FOR_REPLICATION];
                        cst.WithNoCheck = (bool)reader[CheckConstraints2005.IS_NOT_TRUSTED];
                        cst.Body = reader[CheckConstraints2005.DEFINITION] as string;
                        cst.IsDisabled = (bool)reader[CheckConstraints2005.IS_DISABLED];

                        // A null definition (DBNull read with as) is replaced by a SQL comment
                        // placeholder, so Body is never null when the constraint reaches AddCheck.
                        if (cst.Body == null)
                            cst.Body = "/* Check constraint body could not be loaded because current user may have insufficient permissions */";

                        tbl.AddCheck(cst);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Trace("ReloadCheckConstraints2005");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        internal void ReloadDefaultConstraints2005()
        {
            // Returns when LightLoadingWithoutScript is set. It also returns when neither tables
            // nor data types are loaded and one of the IsSql2008 through IsSql2019 flags is true.
            // When none of those version flags is set, the method goes on reading even with both
            // load options off.
            if (((!FormatProvider.Options.LoadTables &&
                  !FormatProvider.Options.LoadDataTypes)
                 && (IsSql2008 || IsSql2012 || IsSql2014 || IsSql2016 || IsSql2017 || IsSql2019)) ||
                FormatProvider.Options.LightLoadingWithoutScript)
                return;

            // Init the progress counter.
            InitProgress(Properties.Resources.RELOADDEFAULTCONSTRAINTS, 1, 20, true);
            DbDataReader reader = null;

            try
            {
                reader = m_metadataSource.DefaultConstraints;
                while (reader.Read())
                {
                    // Check for cancel requests.
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    int objId = (int)reader[DefaultConstraints2005.PARENT_TABLE_ID];
                    int colId = (int)reader[DefaultConstraints2005.PARENT_COLUMN_ID];

                    var tbl = m_scripting.GetTopObjectById(objId) as SqlTable;
                    if (tbl != null)
                    {
                        SqlDefaultConstraint df = new SqlDefaultConstraint();
                        df.Parent = tbl;
                        df.Formater = FormatProvider;
                        df.Id = (int)reader[DefaultConstraints2005.DEFAULT_CONSTRAINT_ID];
                        df.Name = reader[DefaultConstraints2005.DEFAULT_CONSTRAINT_NAME] as string;

                        // Unlike check constraints, a default constraint is kept only when its
                        // column resolves. It is then linked from the column through
                        // DefaultConstraint and listed on the table through AddDefault. A row with
                        // an unknown column id is dropped entirely, including its definition.
                        SqlColumn col = tbl.GetColumnById(colId);
                        if (col != null)
                        {
                            df.ColumnName = col.Name;
                            df.Body = reader[DefaultConstraints2005.DEFINITION] as string;

                            col.DefaultConstraint = df;
                            tbl.AddDefault(df);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Trace("ReloadDefaultConstraints2005");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }


        /// <summary>
        /// XML indexes are read in three passes over separate readers: index rows, then namespace
        /// rows, then path rows. The last two find their index through tbl.IndexedById, so they
        /// only attach to indexes that the first pass added to a table.
        /// </summary>
        internal void ReloadXmlIndexes200x()
        {
            if (!FormatProvider.Options.LoadTables)
                return;

            // Path rows later look up m_scripting.types to fill a missing SqlTypeDescription, so
            // an empty type list is loaded first.
            if (m_scripting.types.Count == 0)
            {
                // The DataTypes flag is OR-ed in only for the duration of the type reload. The
                // saved options are then put back, so later routines see the caller's original
                // flags.
                ReloadObjectListOptions saveLocal = m_reloadObjectListOptions;
                m_reloadObjectListOptions |= ReloadObjectListOptions.DataTypes;

                // IsSql2005 selects the 2005 type query; every other version uses
                // ReloadTypes2008_2014.
                if (IsSql2005)
                    ReloadTypes2005();
                else
                    ReloadTypes2008_2014();
                m_reloadObjectListOptions = saveLocal;
            }

            // Init the progress counter.
            InitProgress(Properties.Resources.RELOADXMLINDEXES, 1, 20, true);

            DbDataReader reader = null;

            try
            {
                reader = m_metadataSource.XmlIndexes;
                while (reader.Read())
                {
                    // Check for cancel requests.
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // XmlIndex definition.
                    int tableId = (int)reader[0];
                    // Owners that resolve to a Sql2005Table get a full XML index. Any other id is
                    // looked up among system objects.
                    Sql2005Table tbl = m_scripting.GetTopObjectById(tableId) as Sql2005Table;
                    Sql2005XmlIndex ndx;
                    if (tbl == null)
                    {
                        // this index may be on a view.  Find it and ignore for now.
                        SqlObject indexedObject = m_scripting.GetSystemObjectById(tableId);
                        // For a system object, only a reduced index is built and registered
                        // through AddIndexed. It carries id, name, fill factor, lock flags and the
                        // disabled flag, but no column, secondary type, namespaces or paths. Ids
                        // found nowhere are skipped.
                        if (indexedObject != null)
                        {
                            // The index comes from CreateXmlIndex200x rather than new. Code below
                            // relies only on Sql2005XmlIndex members, except for the
                            // Sql2017XmlIndex cast further on.
                            ndx = CreateXmlIndex200x();
                            ndx.Id = (int)reader[1];
                            ndx.Name = reader[2] as string;
                            ndx.Formater = FormatProvider;
                            ndx.Parent = tbl;

                            ndx.FillFactor = (byte)reader[5];
                            ndx.AllowPageLocks = (bool)reader[10];
                            ndx.AllowRowLocks = (bool)reader[9];
                            ndx.IsDisabled = (bool)reader[12];
                            // Rows is zeroed rather than read from this reader.
                            ndx.Rows = 0;

                            AddIndexed(indexedObject, ndx);
                        }
                    }
                    else
                    {
                        // table index
                        ndx = CreateXmlIndex200x();
                        ndx.Id = (int)reader[1];
                        ndx.Name = reader[2] as string;
                        ndx.Formater = FormatProvider;
                        ndx.Parent = tbl;

                        // Column 11 holds the indexed column id. Its name is resolved through the
                        // table, and ColumnName stays unset when the id is not found.
                        ndx.ColumnId = (int)reader[11];

                        IColumn col = tbl.GetColumnById(ndx.ColumnId);
                        if (col != null)
                            ndx.ColumnName = col.Name;

                        ndx.SecondaryType = reader[3] as string;
                        // UsingXmlIndexId is stored as a raw id from column 4 and is not resolved
                        // to an index object here.
                        ndx.UsingXmlIndexId = (int)reader[4];
                        ndx.FillFactor = (byte)reader[5];
                        ndx.Rows = 0;
                        ndx.IsPadIndex = (bool)reader[6];
                        ndx.IgnoreDupKeys = (bool)reader[7];
                        ndx.NoRecompute = (bool)reader[8];
                        ndx.AllowPageLocks = (bool)reader[10];
                        ndx.AllowRowLocks = (bool)reader[9];
                        ndx.IsDisabled = (bool)reader[12];

                        // The XmlIndexType in column 13 is read only for 2017-compatible or Azure
                        // V12 sources, and only when the factory produced a Sql2017XmlIndex. Other
                        // index objects never touch column 13.
                        if (IsSql2017Compatible || IsAzureV12)
                        {
                            Sql2017XmlIndex xi = ndx as Sql2017XmlIndex;
                            if (xi != null && reader[13] != null)
                            {
                                xi.XmlIndexType = (byte)reader[13];
                            }
                        }

                        tbl.AddXmlIndex(ndx);
                    }
                }

                // The first reader is closed before the variable is reused. The finally block only
                // closes the reader assigned last, so without this call the index reader would
                // stay open.
                reader.Close();

                // normal Xml index namespace definitions
                reader = m_metadataSource.XmlIndexNamespaces;
                // XmlIndexNamespaces may be null, in which case the namespace pass is skipped;
                // XmlIndexPaths is checked the same way below.
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        // Check for cancel requests.
                        CheckCancel();
                        IncrementProgress(string.Empty);

                        int tableId = (int)reader[0];
                        int indexId = (int)reader[1];

                        Sql2005Table tbl = m_scripting.GetTopObjectById(tableId) as Sql2005Table;
                        if (tbl != null)
                        {
                            // Namespaces attach only to an index found by id on a loaded table
                            // that is a Sql2017XmlIndex. Rows for indexes on other objects, or for
                            // plain Sql2005XmlIndex objects, are skipped.
                            Sql2017XmlIndex ndx = tbl.IndexedById[indexId] as Sql2017XmlIndex;
                            if (ndx != null)
                            {
                                Sql2017XmlIndexNamespace ns = CreateXmlIndexNamespace();

                                // Columns 2 to 4 are read with the SafeGet helpers on the reader
                                // instead of the direct casts used in the first pass.
                                ns.IsDefaultUri = reader.SafeGetBool(2);
                                ns.Uri = reader.SafeGetString(3);
                                ns.Prefix = reader.SafeGetString(4);

                                ndx.AddXmlNamespace(ns);
                            }
                        }
                    }

                    // Closed before the variable is reassigned, for the same reason as the index
                    // reader above.
                    reader.Close();
                }

                // normal Xml index path definitions
                reader = m_metadataSource.XmlIndexPaths;
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        // Check for cancel requests.
                        CheckCancel();
                        IncrementProgress(string.Empty);

                        int tableId = (int)reader[0];
                        int indexId = (int)reader[1];

                        Sql2005Table tbl = m_scripting.GetTopObjectById(tableId) as Sql2005Table;
                        if (tbl != null)
                        {
                            Sql2017XmlIndex ndx = tbl.IndexedById[indexId] as Sql2017XmlIndex;
                            if (ndx != null)
                            {
                                // The path object is created through CreateXmlIndexPath and filled
                                // from scattered columns. The ordinals from 2 to 20 are not read
                                // in order, so each must match its query column.
                                Sql2017XmlIndexPath path = CreateXmlIndexPath();

                                path.Id = (int)reader[2];
                                path.Path = reader.SafeGetString(3);
                                path.Name = reader.SafeGetString(4);
                                path.PathType = reader.SafeGetByte(5);
                                path.XqueryTypeDescription = reader.SafeGetString(8);
                                path.XqueryMaxLength = reader.SafeGetInt(10);
                                path.IsNode = reader.SafeGetBool(12);
                                path.IsSingleton = reader.SafeGetBool(19);
                                path.MaxLength = reader.SafeGetShort(15);
                                path.Precision = reader.SafeGetByte(16);
                                path.Scale = reader.SafeGetByte(17);
                                path.SystemTypeId = reader.SafeGetByte(13);
                                path.UserTypeId = reader.SafeGetByte(14);
                                path.SqlTypeDescription = reader.SafeGetString(20);

                                // still no path type available?  deduce from SystemType
                                if (path.PathType == 1 && string.IsNullOrEmpty(path.SqlTypeDescription))
                                {
                                    var sqlDataType = m_scripting.types[path.SystemTypeId] as SqlDataType;
                                    if (sqlDataType != null)
                                    {
                                        path.SqlTypeDescription = sqlDataType.NativeType;
                                    }
                                }

                                ndx.AddXmlPath(path);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Trace("ReloadXmlIndexes200x");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                // Closes whichever reader was assigned last, normally the path reader. If a pass
                // failed early, it closes the reader that pass was using.
                if (reader != null)
                    reader.Close();
            }

        }


        /// <summary>
        /// Runs two passes, each in its own try/finally: index headers first, then index columns.
        /// Columns attach only to owners whose FulltextIndex the first pass set.
        /// </summary>
        internal void ReloadFulltextIndexes2005()
        {
            // Skipped when neither tables nor views are loaded, or when LightLoadingWithoutScript
            // is set.
            if ((!FormatProvider.Options.LoadTables && !FormatProvider.Options.LoadViews) ||
                FormatProvider.Options.LightLoadingWithoutScript)
                return;

            // Init the progress counter.
            InitProgress(Properties.Resources.RELOADFULLTEXTINDEXES, 1, 20, true);
            DbDataReader reader = null;

            try
            {
                reader = m_metadataSource.FullTextIndexes;
                while (reader.Read())
                {
                    // Check for cancel requests.
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    int objId = (int)reader[0];
                    SqlObject obj = m_scripting.GetTopObjectById(objId);
                    IIndexedObject idx = obj as IIndexedObject;
                    IFulltextIndexedObject flt = obj as IFulltextIndexedObject;

                    // The owner must implement both IIndexedObject, to find its key index, and
                    // IFulltextIndexedObject, to hold the result. Otherwise the row is skipped.
                    if (obj != null && idx != null && flt != null)
                    {
                        Sql2005FulltextIndex ndx = CreateFulltextIndex200x();
                        // there's no ID or name for this object, but they aren't used anyway.
                        ndx.Id = 0;
                        ndx.Name = string.Empty;

                        ndx.Formater = FormatProvider;
                        ndx.Parent = obj;

                        // The catalog id from column 2 is always stored. When the catalog object
                        // is not loaded, its name from column 6 is kept as the fallback reference.
                        var catalogId = (int)reader[2];
                        ndx.FulltextCatalog = m_scripting.GetObject(SqlObjClass.FulltextCatalog, catalogId) as Sql2005FulltextCatalog;
                        ndx.FulltextCatalogId = catalogId;

                        if (ndx.FulltextCatalog == null)
                            ndx.FulltextCatalogName = reader[6] as string;

                        ndx.IsEnabled = (bool)reader[3];

                        ndx.ChangeTrackingState = reader[4] as string;
                        ndx.CrawlType = reader[5] as string;
                        // Column 1 identifies the key index among the owner's indexed members.
                        // UniqueIndex is null when that member is missing or is not an
                        // ISql2005IndexedConstraint.
                        ndx.UniqueIndex = idx.GetIndexedMemberById((int)reader[1]) as ISql2005IndexedConstraint;
                        flt.FulltextIndex = ndx;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Trace("ReloadFulltextIndexes2005");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                // Closing here frees the variable for the column reader. The second try has its
                // own finally that closes that reader.
                if (reader != null)
                    reader.Close();
            }

            try
            {
                reader = m_metadataSource.FullTextIndexesColumns;
                while (reader.Read())
                {
                    // Check for cancel requests.
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    int objId = (int)reader[0];

                    SqlObject obj = m_scripting.GetTopObjectById(objId);

                    // The owner must also be an ITabledObject, so column ids can be resolved, and
                    // must already hold a full-text index from the first pass.
                    if (obj != null && obj is IFulltextIndexedObject && obj is ITabledObject)
                    {
                        ITabledObject tbl = obj as ITabledObject;
                        IFulltextIndexedObject flt = obj as IFulltextIndexedObject;

                        if (flt.FulltextIndex != null)
                        {
                            Sql2005FulltextIndexColumn col = CreateFulltextIndexColumn200x();

                            col.ColumnId = (int)reader[1];
                            // KeyNo is set equal to ColumnId instead of being read from the row.
                            col.KeyNo = col.ColumnId;

                            // Columns whose id is not found on the owner are dropped. The type
                            // column in column 2 is resolved through the same owner, and
                            // TypeColumnName stays unset when it is missing. LanguageId is stored
                            // as read.
                            SqlColumn sqlcol = tbl.GetColumnById(col.ColumnId);
                            if (sqlcol != null)
                            {
                                col.Name = sqlcol.Name;

                                col.TypeColumnId = (int)reader[2];
                                sqlcol = tbl.GetColumnById(col.TypeColumnId);
                                if (sqlcol != null)
                                    col.TypeColumnName = sqlcol.Name;

                                col.LanguageId = (int)reader[3];

                                col.Formater = FormatProvider;

                                flt.FulltextIndex.AddColumn(col);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The trailing 2 in the trace label marks a failure in the column pass rather than
                // the header pass.
                Logger.Trace("ReloadFulltextIndexes2005 2");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }


        /// <summary>
        /// Rows are classified by flags. Column 13 true makes a primary key, for tables only.
        /// Otherwise column 15 true makes a unique key on tables or a unique Sql2005Index on views.
        /// Anything else becomes a normal index on a table or view. Ids not found among top-level
        /// objects are tried among system objects.
        /// </summary>
        internal void ReloadIndexes2005()
        {
            // Returns only when tables, views and data types (via the Load indexer) are all off.
            if ((!FormatProvider.Options.LoadTables && !FormatProvider.Options.LoadViews && !FormatProvider.Options.Load[SqlObjClass.DataType]))
                return;

            // Init the progress counter.
            InitProgress(Properties.Resources.RELOADINDEXES, 1, 50, true);
            DbDataReader reader = null;

            try
            {
                reader = m_metadataSource.Indexes;
                while (reader.Read())
                {
                    // Check for cancel requests.
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // Loaded with 2005.
                    int objId = (int)reader[0];
                    SqlObject obj = m_scripting.GetTopObjectById(objId);
                    // For a system object, the index is registered through AddIndexed without pad
                    // index, duplicate key or recompute flags, and whatever classification flags
                    // the row carries are ignored.
                    if (obj == null)
                    {
                        // this index may be on a system view.  Find it and ignore for now.
                        obj = m_scripting.GetSystemObjectById(objId);
                        if (obj != null)
                        {
                            Sql2005Index index = new Sql2005Index();
                            index.Id = (int)reader[1];
                            index.Name = reader[2] as string;
                            index.Formater = FormatProvider;
                            index.Parent = obj;
                            index.FileGroupId = (int)reader[11];
                            index.FileGroup = m_scripting.GetFileGroupById(index.FileGroupId);
                            index.FillFactor = (byte)reader[5];
                            // IsClustered is true only when column 14 equals 1; every other value
                            // gives false.
                            index.IsClustered = (int)reader[14] == 1;
                            index.IsUnique = (bool)reader[3];
                            index.AllowPageLocks = (bool)reader[10];
                            index.AllowRowLocks = (bool)reader[9];
                            index.IsDisabled = (bool)reader[12];
                            index.Rows = 0;

                            // When the filegroup id does not resolve to a loaded filegroup, the
                            // name from column 16 is kept instead. The same fallback is repeated
                            // in every branch below.
                            if (index.FileGroup == null)
                                index.FileGroupName = reader[16] as string;

                            AddIndexed(obj, index);
                        }
                    }
                    else
                    {
                        // Primary key rows are kept only for SqlTable owners; a primary key row on
                        // any other object is dropped. Assigning tbl.PrimaryKey stores the new key
                        // on the table.
                        if ((bool)reader[13])
                        {
                            // primary key
                            if (obj is SqlTable)
                            {
                                SqlTable tbl = obj as SqlTable;
                                if (tbl != null)
                                {
                                    Sql2005PrimaryKey pk = new Sql2005PrimaryKey();
                                    pk.Id = (int)reader[1];
                                    pk.Name = reader[2] as string;
                                    pk.Formater = FormatProvider;
                                    pk.Parent = obj;
                                    pk.FileGroupId = (int)reader[11];
                                    pk.FileGroup = m_scripting.GetFileGroupById(pk.FileGroupId);
                                    pk.FillFactor = (byte)reader[5];
                                    pk.IsClustered = (int)reader[14] == 1;
                                    pk.IsUnique = (bool)reader[3];
                                    pk.IsPadIndex = (bool)reader[6];
                                    pk.NoRecompute = (bool)reader[8];
                                    pk.AllowPageLocks = (bool)reader[10];
                                    pk.AllowRowLocks = (bool)reader[9];
                                    pk.IsDisabled = (bool)reader[12];
                                    pk.Rows = 0;
                                    pk.IgnoreDupKeys = (bool)reader[7];
                                    if (pk.FileGroup == null)
                                        pk.FileGroupName = reader[16] as string;

                                    tbl.PrimaryKey = pk;
                                }
                            }
                        }
                        else
                        {
                            if ((bool)reader[15])
                            {
                                // unique key or index
                                if (obj.ObjectClass == SqlObjClass.Table)
                                {
                                    SqlTable tbl = obj as SqlTable;
                                    if (tbl != null)
                                    {
                                        // Unlike the primary key and normal index branches, the
                                        // unique key takes no pad index or recompute flag from the
                                        // row.
                                        Sql2005Unique ux = new Sql2005Unique();
                                        ux.Id = (int)reader[1];
                                        ux.Name = reader[2] as string;
                                        ux.Formater = FormatProvider;
                                        ux.Parent = obj;
                                        ux.FileGroupId = (int)reader[11];
                                        ux.FileGroup = m_scripting.GetFileGroupById(ux.FileGroupId);
                                        ux.FillFactor = (byte)reader[5];
                                        ux.IsClustered = (int)reader[14] == 1;
                                        ux.IsUnique = (bool)reader[3];
                                        ux.AllowPageLocks = (bool)reader[10];
                                        ux.AllowRowLocks = (bool)reader[9];
                                        ux.IsDisabled = (bool)reader[12];
                                        ux.Rows = 0;
                                        ux.IgnoreDupKeys = (bool)reader[7];

                                        if (ux.FileGroup == null)
                                            ux.FileGroupName = reader[16] as string;

                                        tbl.AddUnique(ux);
                                    }
                                }
                                else
                                {
                                    SqlView vw = obj as SqlView;
                                    if (vw != null)
                                    {
                                        Sql2005Index index = new Sql2005Index();
                                        index.Id = (int)reader[1];
                                        index.Name = reader[2] as string;
                                        index.Formater = FormatProvider;
                                        index.Parent = obj;
                                        index.FileGroupId = (int)reader[11];
                                        index.FileGroup = m_scripting.GetFileGroupById(index.FileGroupId);
                                        index.FillFactor = (byte)reader[5];
                                        index.IsClustered = (int)reader[14] == 1;
                                        index.IsUnique = (bool)reader[3];
                                        index.AllowPageLocks = (bool)reader[10];
                                        index.AllowRowLocks = (bool)reader[9];
                                        index.IsDisabled = (bool)reader[12];
                                        index.Rows = 0;

                                        if (index.FileGroup == null)
                                            index.FileGroupName = reader[16] as string;

                                        vw.AddIndex(index);
                                    }
                                }
                            }
                            else
                            {
                                // normal index
                                Sql2005Index index = new Sql2005Index();
                                index.Id = (int)reader[1];
                                index.Name = reader[2] as string;
                                index.Formater = FormatProvider;
                                index.Parent = obj;
                                index.FileGroupId = (int)reader[11];
                                index.FileGroup = m_scripting.GetFileGroupById(index.FileGroupId);
                                index.FillFactor = (byte)reader[5];
                                index.IsClustered = (int)reader[14] == 1;
                                index.IsUnique = (bool)reader[3];
                                index.Rows = 0;
                                index.IsPadIndex = (bool)reader[6];
                                index.IgnoreDupKeys = (bool)reader[7];
                                index.NoRecompute = (bool)reader[8];
                                index.AllowPageLocks = (bool)reader[10];
                                index.AllowRowLocks = (bool)reader[9];
                                index.IsDisabled = (bool)reader[12];

                                if (index.FileGroup == null)
                                    index.FileGroupName = reader[16] as string;

                                // A normal index goes to a table or a view according to
                                // ObjectClass; indexes on any other kind of object are dropped.
                                if (obj.ObjectClass == SqlObjClass.Table)
                                {
                                    SqlTable tbl = obj as SqlTable;
                                    if (tbl != null)
                                        tbl.AddIndex(index);
                                }
                                else
                                {
                                    SqlView vw = obj as SqlView;
                                    if (vw != null)
                                        vw.AddIndex(index);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                Logger.Trace("ReloadIndexes2005");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Light variant of ReloadIndexes2005 with the same classification, but each object gets
        /// only id, name, formatter and parent. The primary key and unique flags come from columns
        /// 4 and 5 of this reader. No load options are checked. It needs m_metadataSource to be a
        /// SqlMetadataSource, because IndexesLight is read from that type.
        /// </summary>
        internal void ReloadIndexesLight2005()
        {
            // Init the progress counter.
            InitProgress(Properties.Resources.RELOADINDEXES, 1, 50, true);
            SqlMetadataSource src = m_metadataSource as SqlMetadataSource;

            // When the source is not a SqlMetadataSource, the method returns after the progress
            // counter has already been initialised, and no rows are read.
            if (src == null)
                return;

            DbDataReader reader = null;

            try
            {
                reader = src.IndexesLight;
                while (reader.Read())
                {
                    // Check for cancel requests.
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    int objId = (int)reader[0];
                    SqlObject obj = m_scripting.GetTopObjectById(objId);
                    if (obj == null)
                    {
                        // this index may be on a system view.  Find it and ignore for now.
                        obj = m_scripting.GetSystemObjectById(objId);
                        if (obj != null)
                        {
                            Sql2005Index index = new Sql2005Index();
                            index.Id = (int)reader[1];
                            index.Name = reader[2] as string;
                            index.Formater = FormatProvider;
                            index.Parent = obj;

                            AddIndexed(obj, index);
                        }
                    }
                    else
                    {
                        // it is possible that some loader system procedure create the foreign key as an index
                        int indexID = (int)reader[1];
                        // For owners found among top-level objects, any index id already present
                        // on the object is skipped. System-object indexes above are added without
                        // this check.
                        if (!IsIndexed(obj, indexID))
                        {
                            // Column 4 here plays the role that column 13 has in
                            // ReloadIndexes2005. The primary key is set only when the owner is a
                            // SqlTable.
                            if ((bool)reader[4])
                            {
                                // primary key
                                SqlTable tbl = obj as SqlTable;
                                if (tbl != null)
                                {
                                    Sql2005PrimaryKey pk = new Sql2005PrimaryKey();
                                    pk.Id = (int)reader[1];
                                    pk.Name = reader[2] as string;
                                    pk.Formater = FormatProvider;
                                    pk.Parent = obj;

                                    tbl.PrimaryKey = pk;
                                }
                            }
                            else
                            {
                                // Column 5 is the unique flag of this reader. A unique index on a
                                // non-table is kept only when the owner is a SqlView, added as a
                                // plain Sql2005Index.
                                if ((bool)reader[5])
                                {
                                    // unique key or index
                                    if (obj.ObjectClass == SqlObjClass.Table)
                                    {
                                        SqlTable tbl = obj as SqlTable;
                                        if (tbl != null)
                                        {
                                            Sql2005Unique ux = new Sql2005Unique();
                                            ux.Id = (int)reader[1];
                                            ux.Name = reader[2] as string;
                                            ux.Formater = FormatProvider;
                                            ux.Parent = obj;

                                            tbl.AddUnique(ux);
                                        }
                                    }
                                    else
                                    {
                                        SqlView vw = obj as SqlView;
                                        if (vw != null)
                                        {
                                            Sql2005Index index = new Sql2005Index();
                                            index.Id = (int)reader[1];
                                            index.Name = reader[2] as string;
                                            index.Formater = FormatProvider;
                                            index.Parent = obj;

                                            vw.AddIndex(index);
                                        }
                                    }
                                }
                                else
                                {
                                    // normal index
                                    Sql2005Index index = new Sql2005Index();
                                    index.Id = (int)reader[1];
                                    index.Name = reader[2] as string;
                                    index.Formater = FormatProvider;
                                    index.Parent = obj;

                                    // Normal indexes follow the same table-or-view routing as the
                                    // full loader; other object classes are dropped.
                                    if (obj.ObjectClass == SqlObjClass.Table)
                                    {
                                        SqlTable tbl = obj as SqlTable;
                                        if (tbl != null)
                                            tbl.AddIndex(index);
                                    }
                                    else
                                    {
                                        SqlView vw = obj as SqlView;
                                        if (vw != null)
                                            vw.AddIndex(index);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Traced under its own routine name and rethrown; the finally block closes the
                // IndexesLight reader.
                Logger.Trace("ReloadIndexesLight2005");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        #endregion
    }
}
