/*
 * Produces the HTML list page of user-defined data types and each type's own page, and refreshes
 * per-type metadata from the server. Documenting walks the analyzable types in owner-then-name
 * order. For each one it appends a table row, adds that row to the CHM table of contents and calls
 * the type's own Documenting; afterwards it fills the list template and writes it. PageByOwner
 * writes a per-owner variant of the same template from a TOC subtree, while grouping by file group
 * or partition scheme yields no page. ReloadMetadata calls the base reload first, then fills
 * length, collation and bound columns on the DataType objects that call populated.
 */
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using static SelsaRen.Common.Documenter.Classes.DocCommon;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class DataTypeCollection : ScriptingBaseCollection<DataType>
    {
        #region Constructor

        public DataTypeCollection(BaseDocDatabase db)
            : base(db)
        {
        }

        #endregion

        #region Properties

        public override string DocumentingString { get { return UpdateStrings(Properties.strings.DocumentingDatatypes); } }
        /// <summary>
        /// Both grouping flags are false, which matches PageByFileGroup and PageByPartitionScheme
        /// returning an empty file name below.
        /// </summary>
        public override bool GroupedByFg { get { return false; } }
        public override bool GroupedByPs { get { return false; } }
        public override string ReloadingString { get { return UpdateStrings(Properties.strings.ReloadingDatatypes); } }
        public override SqlVersion StartCompatibility { get { return SqlVersion.SqlAzureV12; } }
        public override ObjectType Type { get { return ObjectType.Datatype; } }
        public override bool IsSchemaBased => true;

        #endregion

        #region Methods

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting DataTypeCollection started");

            string output = string.Empty;

            // Only analyzable types are counted, so the progress total equals the number of
            // NextPartial calls made in the loop, which also skips non-analyzable types.
            var nAnalyzableDataTypes = this.Cast<DataType>().Count(datatype => datatype.Analyzable);
            status.InitPartial(nAnalyzableDataTypes);

            string templateFile = "datatypes.htm";

            StringBuilder sDatatypesFile = new StringBuilder(Templates.Instance[templateFile]);
            sDatatypesFile.Replace(Constants.HTML_IMAGE_DIR32, HtmlHelper.GetImageDir32(options));
            sDatatypesFile.Replace(Constants.HTML_IMAGE_DIR, HtmlHelper.GetImageDir(options));
            // The Schema header cell is added only when the database uses schemas, while the owner
            // cell in each row is added under a different test, the compatibility level check
            // further down.
            sDatatypesFile.Replace(Constants.HTML_OWNERNAME, Database.UseSchema ? "<TD>Schema&nbsp;</TD>" : string.Empty);

            var nDataTypes = 0;

            //sorting by owner.name before documenting datatypes
            InnerList.Sort();
            // The OrderBy/ThenBy chain decides the output order: owner first, then name, so list
            // rows and TOC entries come out grouped by owner.
            foreach (DataType dt in this.Cast<DataType>().OrderBy(s1 => s1.Owner).ThenBy(s1 => s1.Name))
            {
                // dt.Obj is the scripting object; d is its SqlDataType view, used below for the
                // native type, nullability and the bound rule and default ids.
                object datatype = dt.Obj;
                SqlDataType d = datatype as SqlDataType;
                if (dt.Analyzable)
                {
                    // Progress is reported before the stop flag is checked, so a cancel request
                    // takes effect at the next analyzable type and aborts the whole run with
                    // UserBrokenProcessException.
                    status.NextPartial(false, SqlDatabaseObject.ObjectName(dt.Owner, dt.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                    if (status.StopProcess)
                    {
                        throw new UserBrokenProcessException();
                    }

                    string hrefrow = "<TR>\n";
                    hrefrow += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(dt, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(dt.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));

                    string assemblyClass = string.Empty;

                    // owner
                    if ((Database.DocumentingCompatibilityLevel > SqlVersion.Sql2000) ||
                         (Database.DocumentingCompatibilityLevel == SqlVersion.SqlAzure))
                    {
                        // The owner cell and assembly class are only filled for levels above
                        // Sql2000 or plain SqlAzure, where the object is read as a Sql2005Type.
                        // With a schema the owner becomes a link to the schema page, otherwise it
                        // is plain text.
                        var datatypeContainingSchema = datatype as Sql2005Type;
                        if (datatypeContainingSchema.Schema != null)
                        {
                            string ownerHref = HtmlHelper.MakeObjectHrefByName(datatypeContainingSchema.Owner,
                                ObjectType.Schema,
                                Database.Objects,
                                Database.ObjectCollections[ObjectType.Schema],
                                SqlDatabaseObject.ObjectName(datatypeContainingSchema.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));

                            hrefrow += HtmlHelper.TableCell(ownerHref);
                        }
                        else
                        {
                            hrefrow += HtmlHelper.TableCell(datatypeContainingSchema.Owner);
                        }
                        if (datatypeContainingSchema.IsAssemblyType)
                        {
                            assemblyClass = datatypeContainingSchema.AssemblyClass;
                        }
                    }

                    // The third data cell holds the extended property value selected by
                    // ExtPropName.
                    string dataTypeName = dt.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                    hrefrow += HtmlHelper.TableCell(dataTypeName);

                    // The type column shows the CLR class for an assembly type, otherwise the
                    // native base type; a non-assembly type leaves assemblyClass at length 0, so
                    // NativeType is used.
                    hrefrow += HtmlHelper.TableCell((assemblyClass.Length == 0) ? d.NativeType : assemblyClass);

                    string nullableRow = HtmlHelper.MakeBoolImageRow(d.AllowNulls);
                    hrefrow += nullableRow;

                    // More datatype options.

                    SqlObject sobjRule = Utilities.GetObject(d.BoundRuleId, ObjectType.Rule, Database);

                    // Bound rule and default are resolved by id through Utilities.GetObject; when
                    // either is not found its cell gets a non-breaking space, so every row keeps
                    // the same number of cells.
                    SqlObject sobjDefault = Utilities.GetObject(d.BoundDefaultId, ObjectType.Default, Database);

                    hrefrow += HtmlHelper.TableCell((sobjRule != null) ? HtmlHelper.MakeObjectHref(sobjRule, options.DbOptions.OptionalItems.ShowDefaultOwner) : "&nbsp;");

                    hrefrow += HtmlHelper.TableCell((sobjDefault != null) ? HtmlHelper.MakeObjectHref(sobjDefault, options.DbOptions.OptionalItems.ShowDefaultOwner) : "&nbsp;");

                    hrefrow += "</TR>\n";

                    output += hrefrow;

                    // The finished row HTML is also handed to the TOC entry, along with the owner.
                    toc.AddObject(dt.Name, dt.Url, string.Empty, string.Empty, dt.Owner, ObjectType.Datatype, hrefrow);

                    // The per-type page is written between Enter and Leave on the shared
                    // HtmlFilesRelations instance.
                    HtmlFilesRelations.Instance.Enter();
                    dt.Documenting(options, files, index, glossary);
                    HtmlFilesRelations.Instance.Leave();
                    // Counts written rows; this drives the total shown on the page and whether the
                    // DATATYPES block is treated as empty.
                    nDataTypes++;
                }
            }
            // SelectBlock always receives the empty flag; with ShowEmptySections off, an empty
            // list also disables the DATATYPES block.
            HtmlHelper.SelectBlock(sDatatypesFile, "DATATYPES", nDataTypes == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(sDatatypesFile, "DATATYPES", nDataTypes == 0);
            }

            // Placeholders are filled only after the loop, since the row list and total are known
            // only then.
            sDatatypesFile.Replace(Constants.HTML_ROW_LIST, output);
            sDatatypesFile.Replace(Constants.HTML_TOTAL_ROWS, nDataTypes.ToString(CultureInfo.CurrentCulture));
            sDatatypesFile.Replace(Constants.HTML_HREF_RULES, HtmlHelper.MakeOptionalHref("rules.htm", "Rules", options));
            sDatatypesFile.Replace(Constants.HTML_HREF_DEFAULTS, HtmlHelper.MakeOptionalHref("defaults.htm", "Defaults", options));
            sDatatypesFile.Replace(Constants.HTML_HREF_DBOVERVIEW, HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // The TOC root is created after all per-type entries have been added.
            toc.MakeRoot("Datatypes", "2000Datatypes", files.GetDbUrl("datatypes.htm"), ObjectType.Datatype);

            TopBottomContent top_bottom = new TopBottomContent(
                Database.DatabaseInfo.ServerName,
                Database.DatabaseInfo.DatabaseName,
                SqlObjectUtil.GetObjectTypeString(ObjectType.Datatype));

            files.WriteResultFile(files.GetDbPath("datatypes.htm"), sDatatypesFile.ToString(), top_bottom);

            Logger.Info("Documenting DataTypeCollection finished successfully.");
        }

        /// <summary>
        /// Data types are not grouped by file group, so no page is written and an empty file name
        /// is returned.
        /// </summary>
        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        /// <summary>
        /// Writes a per-owner data type page whose rows come from the TOC subtree via
        /// MakeContentTable instead of being rebuilt; the returned file name lets the caller link
        /// to it. Without schemas the header cell here is a non-breaking space, and the page header
        /// gets an empty object type string.
        /// </summary>
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            StringBuilder sDatatypeFile = new StringBuilder(Templates.Instance["datatypes.htm"]);
            sDatatypeFile.Replace(Constants.HTML_IMAGE_DIR32, HtmlHelper.GetImageDir32(options));
            sDatatypeFile.Replace(Constants.HTML_IMAGE_DIR, HtmlHelper.GetImageDir(options));
            sDatatypeFile.Replace(Constants.HTML_OWNERNAME, Database.UseSchema ? "<TD>Schema</TD>" : "&nbsp;");
            Utilities.MakeContentTable(sDatatypeFile, tree, "DATATYPES");

            sDatatypeFile.Replace(Constants.HTML_HREF_DEFAULTS, HtmlHelper.MakeOptionalHref("defaults.htm", "Defaults", options));
            sDatatypeFile.Replace(Constants.HTML_HREF_RULES, HtmlHelper.MakeOptionalHref("rules.htm", "Rules", options));
            sDatatypeFile.Replace(Constants.HTML_HREF_DBOVERVIEW, HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // The file name is derived from the base template name, the owner and the owner
            // grouping tag, so each owner gets its own file.
            string nodeFile = Utilities.GetFileName("datatypes.htm", owner, "owner");

            string nodePath = files.GetDbPath(nodeFile);

            TopBottomContent top_bottom = new TopBottomContent(
                Database.DatabaseInfo.ServerName,
                Database.DatabaseInfo.DatabaseName,
                string.Empty);

            files.WriteResultFile(nodePath, sDatatypeFile.ToString(), top_bottom);

            return nodeFile;
        }

        /// <summary>
        /// Partition scheme grouping is not used for data types either, so an empty file name is
        /// returned.
        /// </summary>
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        /// <summary>
        /// After the base reload, every type in the collection is refreshed: its bound columns are
        /// cleared, length and collation are read according to the server version, and bound
        /// columns are optionally queried again.
        /// </summary>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading DataTypeCollection Metadata started");

            base.ReloadMetadata(db, objects, status);

            // The progress total is the full count, not only analyzable types, because every type
            // is reloaded.
            status.InitPartial(Count);
            foreach (DataType dt in this)
            {
                string sMessage = string.Format(CultureInfo.CurrentCulture, Properties.strings.ReloadingObject, SqlDatabaseObject.ObjectName(dt.Owner, dt.Name, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, sMessage);
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                // Columns are cleared first, so a type skipped for a snapshot ends with no bound
                // columns rather than stale ones.
                dt.Columns.Clear();
                // For SQL 2005 and later, length and collation are taken straight from the loaded
                // Sql2005Type without a query.
                if (IsSQL2005(db))
                {
                    Sql2005Type sqldtype = dt.Obj as Sql2005Type;
                    dt.Length = sqldtype.MaxLength;

                    dt.Collation = sqldtype.CollationName;
                }
                else if (IsSQL2k(db))
                {
                    // In a snapshot no query is run; continue also skips the bound column step for
                    // this type.
                    if (Database.IsSnapshot())
                    {
                        continue;
                    }

                    // Query errors are logged and swallowed, so one failing type keeps its
                    // previous length and collation and the loop goes on.
                    try
                    {
                        // Each query in this method runs under DbMutex.Mutex, serialising it with
                        // any other code that takes the same lock.
                        lock (DbMutex.Mutex)
                        {
                            // The type is looked up by its object id; ISNULL turns a missing
                            // default or rule id into -1, but only Length and collation are read
                            // back from the first row. With no row the values stay unchanged.
                            string queryString = string.Format(CultureInfo.InvariantCulture, "SELECT ISNULL(tdef.id, -1) iddef, tdef.name ndef, ISNULL(trule.id,-1) idrule, trule.name nrule, tdefault def, domain rul, systypes.Length Length, systypes.collation collation FROM systypes LEFT JOIN sysobjects as tdef on tdef.id = systypes.tdefault LEFT JOIN sysobjects as trule on trule.id = systypes.domain WHERE systypes.xusertype = {0}", dt.Obj.Id);
                            using (DataTable dataTable = db.ExecuteQuery(queryString))
                            {
                                if (dataTable.Rows.Count != 0)
                                {
                                    dt.Length = Convert.ToInt32(dataTable.Rows[0]["Length"], CultureInfo.InvariantCulture);
                                    dt.Collation = dataTable.Rows[0]["collation"].ToString();
                                }
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error("Loading DataTypeCollection failed:");
                        Logger.Exception(ex);
                    }
                }
                else
                {
                    // The remaining, older branch has no collation, so it is set to empty even
                    // before the snapshot check.
                    dt.Collation = string.Empty;
                    if (Database.IsSnapshot())
                    {
                        continue;
                    }

                    lock (DbMutex.Mutex)
                    {
                        // Here the row is found by the SqlDataType XType rather than by the object
                        // id.
                        string queryString = string.Format(CultureInfo.InvariantCulture, "SELECT tdef.id iddef, tdef.name ndef, trule.id idrule, trule.name nrule, tdefault def, domain rul, systypes.Length Length FROM systypes LEFT JOIN sysobjects as tdef on tdef.id = systypes.tdefault LEFT JOIN sysobjects as trule on trule.id = systypes.domain WHERE systypes.xusertype = {0}", (dt.Obj as SqlDataType).XType);
                        using (DataTable dataTable = db.ExecuteQuery(queryString))
                        {
                            if (dataTable.Rows.Count != 0)
                            {
                                try
                                {
                                    // A NULL length becomes 0; a conversion failure is logged and
                                    // leaves Length unchanged.
                                    dt.Length = dataTable.Rows[0]["Length"]== DBNull.Value ? 0 : Convert.ToInt32(dataTable.Rows[0]["Length"], CultureInfo.InvariantCulture);
                                }
                                catch (System.Exception ex)
                                {
                                    Logger.Error("Loading DataTypeCollection failed:");
                                    Logger.Exception(ex);
                                }
                            }
                        }
                    }
                }

                // Bound columns are loaded only when the DataTypeOptions.Columns option is on and
                // the database is not a snapshot.
                if (Database.CommonOptions.DbOptions.DataTypeOptions.Columns && !Database.IsSnapshot())
                {
                    string queryString = string.Format(CultureInfo.InvariantCulture, "SELECT syscolumns.name cname, syscolumns.id id, syscolumns.length length FROM syscolumns INNER JOIN systypes on syscolumns.xusertype = systypes.xusertype WHERE systypes.xusertype = {0}", dt.Obj.Id);
                    lock (DbMutex.Mutex)
                    {
                        using (DataTable dataTable = db.ExecuteQuery(queryString))
                        {
                            foreach (DataRow dataRow in dataTable.Rows)
                            {
                                BoundColumn boundColumn = new BoundColumn();

                                // The id in each row is the owning object's id, which is first
                                // resolved through the scripting model.
                                int columnId = Convert.ToInt32(dataRow["id"], CultureInfo.InvariantCulture);
                                Scripting.SqlObject sqlObject = Database.DbScripting.GetTopObjectById(columnId);

                                // When the owner is not in the model, its name and owner are read
                                // from sysobjects joined to sysusers. If that fails, for example
                                // because no row comes back, the error is logged and the parent
                                // fields stay as constructed.
                                if (sqlObject == null)
                                {
                                    try
                                    {
                                        DataTable objectAttributes = db.ExecuteQuery(string.Format(CultureInfo.InvariantCulture, "select o.name, u.name from sysobjects o inner join sysusers u  on o.uid = u.uid where o.id = {0}", columnId));
                                        boundColumn.ParentName = objectAttributes.Rows[0][0].ToString();
                                        boundColumn.ParentOwner = objectAttributes.Rows[0][1].ToString();
                                    }
                                    catch (System.Exception ex)
                                    {
                                        Logger.Error("Loading DataTypeCollection failed:");
                                        Logger.Exception(ex);
                                    }
                                }
                                else if (sqlObject is Sql2008TableTypeObject)
                                {
                                    // For a table type whose name has more than two
                                    // underscore-separated parts, the parent is a data type whose
                                    // name occurs in the second part. For example, A_Cust_9 gives
                                    // parts[1] "Cust" and matches a type named Cust. If several
                                    // match, the last in collection order wins; if none match, the
                                    // parent stays unset.
                                    var parts = sqlObject.Name.Split('_');
                                    if (parts.Length > 2)
                                    {
                                        foreach (DataType dataType in this.Cast<DataType>().Where(dataType => parts[1].Contains(dataType.Name)))
                                        {
                                            boundColumn.ParentName = dataType.Name;
                                            boundColumn.ParentOwner = dataType.Owner;
                                        }
                                    }
                                    else
                                    {
                                        boundColumn.ParentName = sqlObject.Name;
                                        boundColumn.ParentOwner = sqlObject.Owner;
                                    }
                                }
                                else
                                {
                                    boundColumn.ParentName = sqlObject.Name;
                                    boundColumn.ParentOwner = sqlObject.Owner;
                                }

                                boundColumn.Name = dataRow["cname"].ToString();
                                // An empty column name is stored as @Return.
                                if (string.IsNullOrEmpty(boundColumn.Name))
                                {
                                    boundColumn.Name = "@Return";
                                }

                                dt.Columns.Add(boundColumn); 
                            }
                        }
                    }
                }
            }

            Logger.Info("Loading DataTypeCollection Metadata finished successfully.");
        }

        #endregion
    }
}
