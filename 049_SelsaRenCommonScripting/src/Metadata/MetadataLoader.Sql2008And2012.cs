/*
 * Loads SQL Server 2008 and 2012 metadata into the scripting model. Each Reload method opens one
 * reader from m_metadataSource, walks its rows and builds index, parameter, credential, full-text,
 * stop list, sequence, search property list or queue objects, which it either attaches to a parent
 * found through m_scripting or registers there. Options decide whether a loader runs at all, and
 * every row calls CheckCancel and IncrementProgress before any column is read. Parents are looked
 * up by id, so loaders depend on earlier loading: stop words need their stop lists, search
 * properties need their lists, sequences need existing sequence objects, and the second full-text
 * pass needs the indexes set by the first. Failures are traced with the method name, message and
 * stack, then rethrown after the using block has disposed the reader, and GetInt and GetDateTime
 * sit beside the loaders as standalone converters.
 */
using System;
using System.Data;
using System.Data.Common;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Scripting.Metadata
{
    public partial class MetadataLoader
    {
        /// <summary>
        /// Reloads server indexes
        /// </summary>
        internal void ReloadIndexesLight2008()
        {
            // Progress is initialized before the source type check, so the progress display is set
            // up even when the method returns without reading anything.
            InitProgress(Properties.Resources.RELOADINDEXES, 1, 50, true);
            // IndexesLight exists only on SqlMetadataSource, so any other metadata source leaves
            // indexes unloaded and the method returns quietly.
            if (!(m_metadataSource is SqlMetadataSource src))
                return;
            try
            {
                // The using block disposes the reader even when a row throws, and it does so
                // before the catch below traces and rethrows the exception.
                using (DbDataReader dr = src.IndexesLight)
                {
                    while (dr.Read())
                    {
                        // Cancellation is checked once per row, so a cancel request takes effect
                        // between rows; whatever CheckCancel raises passes through the catch below
                        // like any other exception.
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        // Row layout as read below: 0 parent object id, 1 index id, 2 index name,
                        // 4 primary key flag, 5 unique flag, 6 spatial flag. The unboxing casts
                        // throw InvalidCastException on DBNull or any other boxed type, which ends
                        // the whole load.
                        int parentId = (int)dr[0];
                        // User objects are looked up first; a null here means the parent id is not
                        // a top-level object, which sends the row to the system object branch.
                        SqlObject parent = m_scripting.GetTopObjectById(parentId);

                        // Check for systems objects:
                        if (null == parent)
                        {
                            // When the id is neither a top object nor a system object, the row is
                            // skipped by the continue below without creating anything.
                            parent = m_scripting.GetSystemObjectById(parentId);
                            if (null != parent)
                            {
                                // The factory result is cast twice with as: si2012 is non-null
                                // only when the factory produced a Sql2012Index, and only then is
                                // the columnstore flag read from the row.
                                Sql2008Index si = CreateIndex200x() as Sql2008Index;
                                Sql2012Index si2012 = si as Sql2012Index;

                                si.Id = (int)dr[1];
                                si.Name = dr[2] as string;
                                si.Formater = FormatProvider;
                                si.Parent = parent;
                                // Column 6 is unboxed as bool, so the reader must return a bit
                                // value here for every row, including rows of primary keys and
                                // unique keys that never use it.
                                si.IsSpatialIndex = (bool)dr[6];

                                if (si2012 != null)
                                {
                                    // The columnstore flag is read from the current row by
                                    // LightIndexes2012, not by a fixed column number in this
                                    // method.
                                    si2012.IsColumnstoreIndex = LightIndexes2012.IsColumnstoreIndex(dr);
                                }

                                // For system objects, use added indexed member
                                AddIndexed(parent, si);
                            }
                            // System-object rows never reach the primary key, unique or plain
                            // index branches below; they are only registered through AddIndexed.
                            continue;
                        }

                        int indexId = (int)dr[1];
                        // The duplicate check runs before any object is created, so a row whose id
                        // IsIndexed reports for this parent is skipped without building a primary
                        // key, unique or index.
                        if (IsIndexed(parent, indexId))
                            continue;

                        // Flags are tested in order: the primary key flag (column 4) wins over the
                        // unique flag (column 5), so a row with both set becomes a primary key; a
                        // row with neither becomes a plain index.
                        if ((bool)dr[4])
                        {
                            // Primary key
                            SqlTable table = parent as SqlTable;
                            // A primary key row whose parent is not a SqlTable, such as a view, is
                            // dropped without being recorded anywhere.
                            if (null != table)
                            {
                                // Primary keys get no spatial or columnstore flag; assigning
                                // table.PrimaryKey below replaces whatever key the table already
                                // held.
                                Sql2008PrimaryKey pk = CreatePrimaryKey200x() as Sql2008PrimaryKey;
                                pk.Id = (int)dr[1];
                                pk.Name = dr[2] as string;
                                pk.Formater = FormatProvider;
                                pk.Parent = parent;
                                
                                // Bind to table primary key
                                table.PrimaryKey = pk;
                            }
                        }
                        else if ((bool)dr[5])
                        {
                            // Unique key
                            if (parent.ObjectClass == SqlObjClass.Table)
                            {
                                // The ObjectClass test and the SqlTable pattern must both pass; a
                                // table-class object of another type drops the unique constraint.
                                if (parent is SqlTable table)
                                {
                                    Sql2008Unique unique = CreateUnique200x();
                                    unique.Id = (int)dr[1];
                                    unique.Name = dr[2] as string;
                                    unique.Formater = FormatProvider;
                                    unique.Parent = parent;
                                    table.AddUnique(unique);
                                }
                            }
                            else
                            {
                                // View
                                if (parent is SqlView view)
                                {
                                    // On a non-table parent a unique row becomes an index on the
                                    // view; unlike the plain index branch, it gets no spatial or
                                    // columnstore flag.
                                    Sql2008Index ind = CreateIndex200x() as Sql2008Index;
                                    ind.Id = (int)dr[1];
                                    ind.Name = dr[2] as string;
                                    ind.Formater = FormatProvider;
                                    ind.Parent = parent;
                                    view.AddIndex(ind);
                                }
                            }
                        }
                        else
                        {
                            // Index
                            Sql2008Index si = CreateIndex200x() as Sql2008Index;
                            // Plain indexes on user objects are built the same way as the
                            // system-object index above, including the 2012-only columnstore flag.
                            Sql2012Index si2012 = si as Sql2012Index;

                            si.Id = (int)dr[1];
                            si.Name = dr[2] as string;
                            si.Formater = FormatProvider;
                            si.Parent = parent;
                            si.IsSpatialIndex = (bool)dr[6];

                            if (si2012 != null)
                            {
                                si2012.IsColumnstoreIndex = LightIndexes2012.IsColumnstoreIndex(dr);
                            }

                            // Only SqlTable and SqlView parents receive the index; a parent of any
                            // other class, or a table-class object that is not a SqlTable,
                            // silently drops it.
                            if (parent.ObjectClass == SqlObjClass.Table)
                            {
                                if (parent is SqlTable table)
                                {
                                    table.AddIndex(si);
                                }
                            }
                            else
                            {
                                // View
                                if (parent is SqlView view)
                                {
                                    view.AddIndex(si);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The trace label names the method so the log shows which loader failed; the bare
                // throw below keeps the original stack trace for the caller.
                Logger.Trace("ReloadIndexesLight2008");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Reloads XML indexes on SQL Server 2005+.
        /// </summary>
        internal void ReloadXmlIndexesLight200x()
        {
            // The version check comes before InitProgress, so on SQL Server 7.0 or 2000 no XML
            // index progress step is shown at all.
            if (IsSql70 || IsSql2K)
                return;

            InitProgress(Properties.Resources.RELOADXMLINDEXES, 1, 20, true);
            // As with the other light index loader, only a SqlMetadataSource provides
            // LightXmlIndexes; other sources return after progress has been initialized.
            if (!(m_metadataSource is SqlMetadataSource src))
                return;
            try
            {
                using (IDataReader dr = src.LightXmlIndexes)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        // Row layout: 0 parent object id, 1 XML index id, 2 name, 3 indexed column
                        // id, 4 indexed column name.
                        int parentId = (int)dr[0];
                        // Only Sql2005Table parents are accepted; a top object of another type
                        // yields null here and falls through to the system object lookup with the
                        // same id.
                        Sql2005Table parent = m_scripting.GetTopObjectById(parentId) as Sql2005Table;
                        if (null == parent)
                        {
                            SqlObject systemParent = m_scripting.GetSystemObjectById(parentId);
                            if (null != systemParent)
                            {
                                // Add to definition as detected XML index
                                Sql2005XmlIndex xi = CreateXmlIndex200x();
                                // System-object XML indexes carry no column id or name, unlike
                                // those on user tables, and are registered without an IsIndexed
                                // check.
                                xi.Id = (int)dr[1];
                                xi.Name = dr[2] as string;
                                xi.Formater = FormatProvider;
                                xi.Parent = systemParent;

                                // For system objects, use added indexed member
                                AddIndexed(systemParent, xi);
                            }
                            continue;
                        }

                        // The index is fully built before the duplicate check, so an already
                        // indexed id costs one discarded object rather than a skipped row.
                        Sql2005XmlIndex xmlIdx = CreateXmlIndex200x();
                        xmlIdx.Id = (int)dr[1];
                        xmlIdx.Name = dr[2] as string;
                        xmlIdx.Formater = FormatProvider;
                        xmlIdx.Parent = parent;
                        xmlIdx.ColumnId = (int)dr[3];
                        xmlIdx.ColumnName = dr[4] as string;

                        // Only an id that IsIndexed does not report for the table is added, so
                        // repeated rows for the same XML index are added to the table at most
                        // once.
                        if (!IsIndexed(parent, xmlIdx.Id))
                        {
                            parent.AddXmlIndex(xmlIdx);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadXmlIndexesLight200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Reloads parameters on SQL Server 2008.
        /// </summary>
        internal void ReloadParameters2008()
        {
            // Parameters are loaded only when at least one of defaults, rules, functions,
            // procedures, triggers or views is enabled; table loading alone does not trigger this
            // loader.
            if (!FormatProvider.Options.LoadDefaults && !FormatProvider.Options.LoadRules &&
                                !FormatProvider.Options.LoadFunctions && !FormatProvider.Options.LoadProcedures &&
                    !FormatProvider.Options.LoadTriggers && !FormatProvider.Options.LoadViews)
                return;

            // Unlike the light index loaders, no SqlMetadataSource check is made: Parameters is
            // read from whatever m_metadataSource is.
            InitProgress(Properties.Resources.RELOADFUNCTIONPARAMETERS, 1, 20, true);

            try
            {
                using (IDataReader dr = m_metadataSource.Parameters)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        // Row layout: 0 owner id, 1 column id, 2 name, 3 native type id, 4
                        // precision, 5 scale, 6 user type id, 7 max length, 8 XML document flag, 9
                        // XML collection id, 10 output flag, 11 read-only flag, 12 native type
                        // name, 13 user type schema, 14 user type name.
                        string name = dr[2] as string;
                        int parentId = (int)dr[0];

                        // Owners that are missing or do not implement ISql2005ModuleObject cause
                        // the row to be skipped; the name read above is then unused.
                        ISql2005ModuleObject owner = m_scripting.GetTopObjectById(parentId) as ISql2005ModuleObject;
                        if (null != owner)
                        {

                            Sql2008Parameter p = CreateParameter200x() as Sql2008Parameter;
                            p.Parent = owner;
                            p.Formater = FormatProvider;
                            p.ColumnId = (int)dr[1];
                            p.Name = name;
                            // Precision, scale and native type id are unboxed as byte, so these
                            // columns must arrive as tinyint values; a wider integer type throws
                            // InvalidCastException.
                            p.NativeTypeId = (byte)dr[3];
                            p.Precision = (byte)dr[4];
                            p.Scale = (byte)dr[5];

                            // Native type should be defined
                            SqlDataType native = m_scripting.types[p.NativeTypeId] as SqlDataType;
                            if (null != native)
                                p.NativeTypeName = native.NativeType;
                            else
                                p.NativeTypeName = dr[12] as string;

                            p.UserTypeId = (int)dr[6];

                            // The same types table is indexed by the user type id; a hit stores
                            // the object and its qualified name, a miss falls back to the names
                            // carried in the row.
                            SqlDataType userType = m_scripting.types[p.UserTypeId] as SqlDataType;
                            if (null != userType)
                            {
                                // If defined, use that reference
                                p.UserType = userType;
                                p.UserTypeName = userType.QualifiedName;
                            }
                            else
                            {
                                string schema = dr[13] as string, type = dr[14] as string;
                                // Fallback name depends on compatibility: at MSSQL2005 or above,
                                // or SqlAzure, schema and type go through BuildQualifiedName;
                                // below that only SquareQuoted(type) is used and the schema is
                                // dropped. For schema dbo and type MyType, the first gives
                                // BuildQualifiedName("dbo", "MyType"), the second
                                // SquareQuoted("MyType").
                                p.UserTypeName = ((int)FormatProvider.Options.ScriptCompatibility >= MSSQL2005 || 
                                    FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlAzure) ?
                                    FormatProvider.BuildQualifiedName(schema, type) : 
                                    FormatProvider.SquareQuoted(type);
                            }
                            p.IsOutput = (bool)dr[10];
                            p.IsXmlDocument = (bool)dr[8];
                            // MaxLength is unboxed as short, so column 7 must be a smallint; the
                            // XML collection id in column 9 must be an int.
                            p.MaxLength = (short)dr[7];
                            p.XmlCollectionId = (int)dr[9];
                            
                            p.IsReadOnly = (bool)dr[11];
                            // Column id 0 marks the return value row: scalar functions bind it as
                            // ReturnParameter, replacing any earlier one, while other owners, such
                            // as CLR aggregates, add it as an ordinary parameter.
                            if (0 == p.ColumnId)
                            {
                                if (owner is IScalarFunction function)
                                {
                                    // Assume return type, so bind it
                                    function.ReturnParameter = p;
                                }
                                else
                                {
                                    // Clr Aggregate
                                    ((SqlCommentedObject)owner).AddParameter(p);
                                }
                            }
                            else
                            {
                                ((SqlCommentedObject)owner).AddParameter(p);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadParameters2008");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Reloads order columns (function only), SQL Server 2008.
        /// </summary>
        internal void ReloadFunctionOrderColumns2008()
        {
            // Order columns need function loading enabled both by LoadFunctions and by the
            // Function entry of Load, and are skipped entirely in light loading without script.
            if (!FormatProvider.Options.LoadFunctions || !FormatProvider.Options.Load[SqlObjClass.Function] || FormatProvider.Options.LightLoadingWithoutScript)
                return;

            InitProgress(Properties.Resources.RELOADORDERCOLUMNS, 1, 20, true);

            try
            {
                using (IDataReader dr = m_metadataSource.FunctionOrderColumns)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        // Here the parent id is in column 3; columns 0, 1 and 2 hold the order
                        // column id, name and descending flag.
                        int parentId = (int)dr[3];
                        // Only CLR table-valued functions take order columns; rows for any other
                        // parent type, or for unknown ids, are ignored.
                        Sql2008CLRTableValuedFunction parent = m_scripting.GetTopObjectById(parentId) as Sql2008CLRTableValuedFunction;
                        if (null != parent)
                        {
                            Sql2008OrderColumn oc = CreateOrderColumn200x();
                            oc.ID = (int)dr[0];
                            oc.Name = dr[1] as string;
                            oc.Descending = (bool)dr[2];
                            parent.AddOrderColumn(oc);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadFunctionOrderColumns2008");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Reloads credentials on SQL Server 2008/2012
        /// </summary>
        internal bool ReloadCredentials2008_2012()
        {
            // Returns true both when credential loading is disabled and after a successful load;
            // failure is reported only by the rethrown exception.
            if (!FormatProvider.Options.Load[SqlObjClass.Credential])
                return true;

            InitProgress(Properties.Resources.RELOADCREDENTIALS, 1, 20, true);

            try
            {
                using (IDataReader dr = m_metadataSource.Credentials)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        Sql2008Credential c = CreateCredential200x();
                        // Columns are addressed through the Credentials2008 constants, so the
                        // reader's column order must match them.
                        c.Id = (int)dr[Credentials2008.CREDENTIAL_ID];
                        c.Name = dr[Credentials2008.CREDENTIAL_NAME] as string;
                        c.Identity = dr[Credentials2008.CREDENTIAL_IDENTITY] as string;
                        // The DateTime unboxing requires both dates to be non-null; a DBNull value
                        // throws InvalidCastException and aborts the load.
                        c.CreateDate = (DateTime)dr[Credentials2008.CREATE_DATE];
                        c.DateLastModified = (DateTime)dr[Credentials2008.MODIFY_DATE];
                        c.ProviderName = dr[Credentials2008.PROVIDER_NAME] as string;
                        c.Formater = FormatProvider;

                        // With m_addObjects false, rows are still read and credentials built and
                        // progress advances, but nothing is registered with m_scripting.
                        if (m_addObjects)
                        {
                            // System credentials are always recorded as system objects, and are
                            // added to the credential list as well only when LoadSystemObjects is
                            // set; user credentials are always added to it.
                            if (c.IsSystemObject)
                            {
                                m_scripting.AddSystemObjects(c);
                                if (FormatProvider.Options.LoadSystemObjects)
                                    m_scripting.AddCredential(c);
                            }
                            else
                            {
                                m_scripting.AddCredential(c);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadCredentials2008_2012");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            return true;
        }

        /// <summary>
        /// Reload fulltext indexes on SQL Server 2008/2012
        /// </summary>
        internal void ReloadFulltextIndexes2008()
        {
            // && binds tighter than ||: the loader returns when neither tables nor views are
            // loaded, or whenever LightLoadingWithoutScript is set, whatever the other two options
            // are.
            if (!FormatProvider.Options.LoadTables && !FormatProvider.Options.LoadViews || FormatProvider.Options.LightLoadingWithoutScript)
                return;

            // One progress step covers both passes below, index rows and then column rows.
            InitProgress(Properties.Resources.RELOADFULLTEXTINDEXES, 1, 20, true);

            // Load main fulltext indexes first
            try
            {
                using (IDataReader dr = m_metadataSource.FullTextIndexes)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        // Row layout: 0 parent id, 1 unique key index id, 2 catalog id, 3 enabled
                        // flag, 4 change tracking state, 5 crawl type, 6 filegroup id, 7 stop list
                        // id, 8 catalog name, 9 filegroup name, 10 stop list name.
                        int parentId = (int)dr[0];
                        SqlObject parent = m_scripting.GetTopObjectById(parentId);
                        IIndexedObject indexedParent = parent as IIndexedObject;
                        IFulltextIndexedObject fulltextIndexedParent = parent as IFulltextIndexedObject;
                        // The parent must implement both IIndexedObject, to resolve the unique
                        // key, and IFulltextIndexedObject, to hold the result; other parents skip
                        // the row.
                        if (null != parent && null != indexedParent && null != fulltextIndexedParent)
                        {
                            Sql2008FulltextIndex fulltext = new Sql2008FulltextIndex();
                            // The full-text index gets id 0 and an empty name; it is identified
                            // through its parent rather than by its own id.
                            fulltext.Id = 0;
                            fulltext.Name = string.Empty;
                            fulltext.Formater = FormatProvider;
                            fulltext.Parent = parent;

                            int fulltextCatalogId = (int)dr[2];
                            // The catalog id is kept in every case, and the name from column 8 is
                            // stored only when the catalog object is not found, so scripting can
                            // still name it.
                            fulltext.FulltextCatalog = m_scripting.GetObject(SqlObjClass.FulltextCatalog, fulltextCatalogId) as Sql2008FulltextCatalog;
                            fulltext.FulltextCatalogId = fulltextCatalogId;
                            if (null == fulltext.FulltextCatalog)
                                fulltext.FulltextCatalogName = dr[8] as string;

                            fulltext.IsEnabled = (bool)dr[3];
                            fulltext.ChangeTrackingState = dr[4] as string;
                            fulltext.CrawlType = dr[5] as string;
                            // The unique key is resolved among members already attached to the
                            // parent, so it relies on indexes having been loaded earlier; a
                            // missing id or a member that is not an ISql2008IndexedConstraint
                            // leaves it null.
                            fulltext.UniqueIndex = indexedParent.GetIndexedMemberById((int)dr[1]) as ISql2008IndexedConstraint;

                            fulltext.FileGroupId = (int)dr[6];
                            // Filegroup and stop list follow the catalog's pattern: the id is
                            // kept, the object is looked up, and the name column is used only when
                            // the lookup fails.
                            fulltext.FileGroup = m_scripting.GetFileGroupById(fulltext.FileGroupId);
                            if (null == fulltext.FileGroup)
                                fulltext.FileGroupName = dr[9] as string;

                            fulltext.StopListId = (int)dr[7];
                            fulltext.StopList = m_scripting.GetObject(SqlObjClass.FulltextStopList, fulltext.StopListId) as Sql2008FullTextStopList;
                            if (null == fulltext.StopList)
                                fulltext.StopListName = dr[10] as string;

                            // Assigning replaces any full-text index the parent already had, so a
                            // parent ends up with the last row read for it.
                            fulltextIndexedParent.FulltextIndex = fulltext;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadFulltextIndexes2008");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }

            // Afterwards to columns
            try
            {
                // The column pass runs after the index pass because each column is added to the
                // FulltextIndex set above; parents without one skip their column rows.
                using (IDataReader dr = m_metadataSource.FullTextIndexesColumns)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        // Row layout: 0 parent id, 1 indexed column id, 2 type column id, 3
                        // language id.
                        int parentId = (int)dr[0];
                        SqlObject parent = m_scripting.GetTopObjectById(parentId);
                        if (null != parent && parent is IFulltextIndexedObject && parent is ITabledObject)
                        {
                            // Index fulltext columns
                            ITabledObject tabledObject = parent as ITabledObject;
                            IFulltextIndexedObject fulltextParent = parent as IFulltextIndexedObject;
                            if (null != fulltextParent.FulltextIndex)
                            {
                                Sql2008FulltextIndexColumn col = new Sql2008FulltextIndexColumn();
                                col.ColumnId = (int)dr[1];
                                // KeyNo is simply set equal to the column id; no separate key
                                // order is read from the row.
                                col.KeyNo = col.ColumnId;
                                SqlColumn column = tabledObject.GetColumnById(col.ColumnId);
                                // A column id the parent does not know drops the row, so the
                                // full-text index only lists columns that resolve to a SqlColumn.
                                if (null != column)
                                {
                                    col.Name = column.Name;
                                    col.TypeColumnId = (int)dr[2];
                                    // The column variable is reused for the type column; when that
                                    // id does not resolve, TypeColumnName stays unset while
                                    // TypeColumnId is still stored.
                                    column = tabledObject.GetColumnById(col.TypeColumnId);
                                    if (null != column)
                                        col.TypeColumnName = column.Name;

                                    col.LanguageId = (int)dr[3];
                                    col.Formater = FormatProvider;
                                    fulltextParent.FulltextIndex.AddColumn(col);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                // The trailing 2 in the label separates failures in the column pass from those in
                // the index pass above.
                Logger.Trace("ReloadFulltextIndexes2008 2");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Reloads fulltext stop list on SQL Server 2008/2012
        /// </summary>
        internal bool ReloadFulltextStopList2008()
        {
            // Returns false when stop list loading is disabled and true after loading, unlike the
            // credential and queue loaders, which return true in both cases.
            if (!FormatProvider.Options.Load[SqlObjClass.FulltextStopList])
                return false;

            // No InitProgress call is made here, so IncrementProgress below advances whatever
            // progress was last initialized.
            try
            {
                using (IDataReader dr = m_metadataSource.FulltextStopList)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        Sql2008FullTextStopList l = CreateFullTextStopList200x();
                        l.Id = (int)dr[FulltextStopLists2008.ID];
                        l.Name = dr[FulltextStopLists2008.NAME] as string;
                        l.CreateDate = (DateTime)dr[FulltextStopLists2008.CREATE_DATE];
                        l.PrincipalId = (int)dr[FulltextStopLists2008.PRINCIPAL_ID];
                        // The owning principal is resolved among loaded members; when it is not
                        // found, the owner name from the row is kept instead.
                        l.OwningPrincipal = m_scripting.GetMemberById(l.PrincipalId) as ISql2008DatabasePrincipal;
                        if (null == l.OwningPrincipal)
                        {
                            string owner = dr[FulltextStopLists2008.PRINCIPAL_NAME] as string;
                            l.Owner = owner;
                            l.OwningPrincipalName = owner;
                            l.Owner = dr[FulltextStopLists2008.PRINCIPAL_NAME] as string;
                        }
                        // With m_addObjects false, stop lists are built but not registered, so
                        // ReloadFulltextStopWords2008 cannot find them by id afterwards.
                        if (m_addObjects)
                            m_scripting.AddFulltextStopList(l);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadFulltextStopList2008 2");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            return true;
        }

        /// <summary>
        /// Reloads fulltext stop words on SQL Server 2008/2012
        /// </summary>
        internal void ReloadFulltextStopWords2008()
        {
            // Stop words share the stop list option and are skipped in light loading without
            // script.
            if (!FormatProvider.Options.Load[SqlObjClass.FulltextStopList] || FormatProvider.Options.LightLoadingWithoutScript)
                return;

            try
            {
                using (IDataReader dr = m_metadataSource.FulltextStopWords)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        // Row layout: 0 stop list id, 1 word, 2 language id; words for lists not
                        // registered in m_scripting are dropped.
                        Sql2008FullTextStopList l = m_scripting.GetObject(SqlObjClass.FulltextStopList, (int)dr[0]) as Sql2008FullTextStopList;
                        if (null != l)
                        {
                            Sql2008StopWord w = CreateStopWord200x();
                            w.LanguageId = (int)dr[2];
                            w.StopWord = dr[1] as string;
                            l.AddStopWord(w);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadFulltextStopWords2008 2");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Converts object to integer
        /// </summary>
        internal static int GetInt(object obj, int defaultValue)
        {
            // Unboxing succeeds only when obj is a boxed int; a boxed short, long or DBNull throws
            // InvalidCastException and null throws NullReferenceException, and both return
            // defaultValue. For example GetInt((short)5, -1) returns -1, not 5.
            try
            {
                return (int)obj;
            }
            catch (InvalidCastException)
            {
            }
            catch (NullReferenceException)
            {
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns date time object from date, which is of datetime type and time,
        /// which is of integer type.
        /// </summary>
        /// <param name="date">Date</param>
        /// <param name="time">Time</param>
        /// <returns>Date time object</returns>
        internal static DateTime GetDateTime(string date, string time)
        {
            // A date of any length other than 8 is replaced by a fixed fallback string; a null
            // date throws NullReferenceException here.
            if (date.Length != 8)
            {
                date = "19000101";
            }
            // A short time is left-padded with zeros to HHmmss: "93015" becomes "093015", giving
            // 9:30:15, and "5" becomes "000005".
            while (time.Length < 6)
            {
                time = "0" + time;
            }
            // A longer time is discarded whole; the loop body runs once, because the assigned
            // value has length 6, and yields midnight.
            while (time.Length > 6)
            {
                // Removes the missing zero issue:
                time = "000000";
            }
            // The date is read as yyyyMMdd and the time as HHmmss; non-digit text throws
            // FormatException and out-of-range parts throw ArgumentOutOfRangeException from the
            // DateTime constructor.
            int y = Int32.Parse(date.Substring(0, 4));
            int m = Int32.Parse(date.Substring(4, 2));
            int d = Int32.Parse(date.Substring(6, 2));
            int h = Int32.Parse(time.Substring(0, 2));
            int i = Int32.Parse(time.Substring(2, 2));
            int s = Int32.Parse(time.Substring(4, 2));
            return new DateTime(y, m, d, h, i, s);
        }

        /// <summary>
        /// Reloads sequences on SQL Server 2012+
        /// </summary>
        internal void ReloadSequences2012()
        {
            // Sequences are not created here: rows only fill in sequence objects that already
            // exist under their object id, and rows for unknown ids are ignored.
            if (!FormatProvider.Options.LoadSequences)
                return;

            InitProgress(Properties.Resources.RELOADSEQUENCESMETADATA, 1, 20, true);

            try
            {
                using (IDataReader dr = m_metadataSource.Sequences)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        int sid = (int)dr[Sequences2012.OBJECT_ID];

                        Sql2012Sequence seq = m_scripting.GetTopObjectById(sid) as Sql2012Sequence;
                        if (null != seq)
                        {
                            // Start, increment, bounds and current value are kept as strings; as
                            // string leaves a property null when the column holds DBNull or any
                            // non-string value.
                            seq.StartValue = dr[Sequences2012.START_VALUE] as string;
                            seq.Increment = dr[Sequences2012.INCREMENT] as string;
                            seq.MinimumValue = dr[Sequences2012.MINIMUM_VALUE] as string;
                            seq.MaximumValue = dr[Sequences2012.MAXIMUM_VALUE] as string;
                            seq.IsCycling = (bool)dr[Sequences2012.IS_CYCLING];
                            seq.IsCached = (bool)dr[Sequences2012.IS_CACHED];
                            seq.CacheSize = (int)dr[Sequences2012.CACHE_SIZE];
                            // The native type id, precision and scale are unboxed as byte and the
                            // cache size as int, so these columns must arrive with exactly those
                            // types.
                            seq.NativeTypeId = (byte)dr[Sequences2012.SYSTEM_TYPE_ID];
                            seq.UserTypeId = (int)dr[Sequences2012.USER_TYPE_ID];
                            seq.Precision = (byte)dr[Sequences2012.PRECISION];
                            seq.Scale = (byte)dr[Sequences2012.SCALE];
                            seq.CurrentValue = dr[Sequences2012.CURRENT_VALUE] as string;
                            seq.IsExhausted = (bool)dr[Sequences2012.IS_EXHAUSTED];
                            seq.NativeTypeName = dr[Sequences2012.NATIVE_TYPE_NAME] as string;
                            seq.UserTypeName = dr[Sequences2012.USER_TYPE_NAME] as string;
                            seq.UserTypeSchemaName = dr[Sequences2012.USER_TYPE_SCHEMA_NAME] as string;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadSequences2012");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Reloads search property lists on SQL Server 2012+
        /// </summary>
        internal bool ReloadSearchPropertyList2012()
        {
            // Like the stop list loader, returns false when disabled and true after loading, and
            // initializes no progress of its own.
            if (!FormatProvider.Options.Load[SqlObjClass.SearchPropertyList])
                return false;

            try
            {
                using (IDataReader dr = m_metadataSource.SearchPropertyLists)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        // The list comes from the generic CreateObject factory rather than a typed
                        // create method.
                        Sql2012SearchPropertyList l = CreateObject(SqlObjClass.SearchPropertyList) as Sql2012SearchPropertyList;
                        l.Id = (int)dr[SearchPropertyList2012.ID];
                        l.Name = dr[SearchPropertyList2012.NAME] as string;
                        l.CreateDate = (DateTime)dr[SearchPropertyList2012.CREATE_DATE];
                        l.PrincipalId = (int)dr[SearchPropertyList2012.PRINCIPAL_ID];
                        l.OwningPrincipal = m_scripting.GetMemberById(l.PrincipalId) as ISql2008DatabasePrincipal;
                        // When the owning principal is not among loaded members, the owner name
                        // from the row is stored on both Owner and OwningPrincipalName.
                        if (null == l.OwningPrincipal)
                        {
                            string own = dr[SearchPropertyList2012.PRINCIPAL_NAME] as string;
                            l.Owner = own;
                            l.OwningPrincipalName = own;
                        }
                        if (m_addObjects)
                            m_scripting.AddSearchPropertyList(l);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadSearchPropertyList2012");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            return true;
        }

        /// <summary>
        /// Reloads search properties list on SQL Server 2012+
        /// </summary>
        /// <param name="parent">Parent list</param>
        internal void ReloadSearchProperties2012(Sql2012SearchPropertyList parent)
        {
            // With parent null every row is applied; otherwise only rows whose list is parent are.
            // The reader still returns all rows either way, and the filtering happens here.
            if (!FormatProvider.Options.Load[SqlObjClass.SearchPropertyList] || FormatProvider.Options.LightLoadingWithoutScript)
                return;

            try
            {
                using (IDataReader dr = m_metadataSource.SearchProperties)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        // Rows are matched to lists registered in m_scripting by the parent id
                        // column; properties of unregistered lists are dropped even when parent is
                        // null.
                        Sql2012SearchPropertyList l = m_scripting.GetObject(SqlObjClass.SearchPropertyList, (int)dr[SearchProperties2012.PARENT_ID]) as Sql2012SearchPropertyList;
                        if (null != l)
                        {
                            // The given parent is matched against the looked-up list with ==, so
                            // it must be the registered list itself for its properties to be
                            // added.
                            if (null == parent || parent == l)
                            {
                                Sql2012SearchProperty sp = new Sql2012SearchProperty();
                                sp.Id = (int)dr[SearchProperties2012.ID];
                                sp.Name = dr[SearchProperties2012.NAME] as string;
                                sp.PropertyGuid = (Guid)dr[SearchProperties2012.GUID];
                                sp.IntId = (int)dr[SearchProperties2012.INT_ID];
                                sp.Description = dr[SearchProperties2012.DESCRIPTION] as string;
                                l.AddSearchProperty(sp);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadSearchProperties2012");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Reloads queues on SQL Server 2012+
        /// </summary>
        internal bool ReloadQueues2012()
        {
            // Queues are loaded when any of queue, service or event notification loading is
            // enabled; the method returns true whether it loads or not.
            if (!FormatProvider.Options.Load[SqlObjClass.Queue] && !FormatProvider.Options.Load[SqlObjClass.Service] &&
                !FormatProvider.Options.Load[SqlObjClass.EventNotification])
                return true;

            InitProgress(Properties.Resources.RELOADQUEES, 1, 20, true);

            try
            {
                using (IDataReader dr = m_metadataSource.Queues)
                {
                    while (dr.Read())
                    {
                        CheckCancel();
                        IncrementProgress(string.Empty);
                        Sql2012Queue q = CreateQueue200x() as Sql2012Queue;
                        q.Id = (int)dr[Queues2012.OBJECT_ID];
                        q.Name = dr[Queues2012.NAME] as string;
                        // Owning principal, schema and execute-as principal are resolved by id
                        // among loaded objects; the name columns are used further below only for
                        // those lookups that fail.
                        q.OwningPrincipal = m_scripting.GetMemberById((int)dr[Queues2012.PRINCIPAL_ID]) as ISql2005DatabasePrincipal;
                        q.Schema = m_scripting.GetObject(SqlObjClass.Schema, (int)dr[Queues2012.SCHEMA_ID]) as Sql2005Schema;
                        q.Formater = FormatProvider;
                        // MaxReaders is unboxed as short, so that column must be a smallint.
                        q.MaxReaders = (short)dr[Queues2012.MAX_READERS];
                        q.ActivationProcedure = dr[Queues2012.ACTIVATION_PROCEDURE] as string;
                        q.ExecuteAsPrincipalId = (int)dr[Queues2012.EXECUTE_AS_PRINCIPAL_ID];
                        q.ExecuteAsPrincipal = m_scripting.GetMemberById(q.ExecuteAsPrincipalId) as ISql2005DatabasePrincipal;
                        q.IsActivationEnabled = (bool)dr[Queues2012.IS_ACTIVATION_ENABLED];
                        q.IsReceiveEnabled = (bool)dr[Queues2012.IS_RECEIVE_ENABLED];
                        q.IsEnqueueEnabled = (bool)dr[Queues2012.IS_ENQUEUE_ENABLED];
                        q.IsRetentionEnabled = (bool)dr[Queues2012.IS_RETENTION_ENABLED];

                        int dataSpaceId = (int)dr[Queues2012.DATA_SPACE_ID];
                        // DataSpaceName is first taken from the filegroup lookup and is
                        // overwritten from the row below only when the filegroup object itself is
                        // not found.
                        q.DataSpaceName = m_scripting.GetFileGroupNameById(dataSpaceId);
                        q.FileGroup = m_scripting.GetFileGroupById(dataSpaceId);
                        q.CreateDate = (DateTime)dr[Queues2012.CREATE_DATE];
                        q.IsSystemObject = (bool)dr[Queues2012.IS_SYSTEM_OBJECT];
                        q.IsPoisonMessageHandlingEnabled = (bool)dr[Queues2012.IS_POISON_MESSAGE_HANDLING_ENABLED];

                        if (null == q.Schema)
                            q.SchemaName = dr[Queues2012.SCHEMA_NAME] as string;

                        if (null == q.ExecuteAsPrincipal)
                            q.ExecuteAsPrincipalName = dr[Queues2012.EXECUTE_AS_PRINCIPAL_NAME] as string;

                        if (null == q.OwningPrincipal)
                        {
                            string owner = dr[Queues2012.PRINCIPAL_NAME] as string;
                            q.Owner = owner;
                            q.OwningPrincipalName = owner;
                        }

                        if (null == q.FileGroup)
                            q.DataSpaceName = dr[Queues2012.DATA_SPACE_NAME] as string;

                        // Registration follows the credential rule: system queues always go to the
                        // system object list and join the queue list only when LoadSystemObjects
                        // is set, while user queues always join it.
                        if (m_addObjects)
                        {
                            if (q.IsSystemObject)
                            {
                                m_scripting.AddSystemObjects(q);
                                if (FormatProvider.Options.LoadSystemObjects)
                                    m_scripting.AddQueue(q);
                            }
                            else
                            {
                                m_scripting.AddQueue(q);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadQueues2012");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            return true;
        }
    }
}
