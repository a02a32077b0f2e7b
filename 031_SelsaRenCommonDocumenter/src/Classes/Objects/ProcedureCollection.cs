/*
 * Builds the stored-procedure summary page and loads the metadata each Procedure needs before that
 * page is written. ReloadMetadata runs against a live database. It sets each procedure's
 * ProcedureType and, if the Parameters option is on, fills its Parameters list. If result-set
 * probing is on, it fills RecordSets by running the procedure under SET FMTONLY ON with all-NULL
 * arguments. Procedures whose script mentions a linked server, or has an exec or sp_executesql
 * call inside its begin block, are not probed. Documenting then walks the analyzable procedures
 * sorted by owner and name, adds one table row each, has each Procedure write its own page,
 * registers it in the table of contents, and finally writes procedures.htm. PageByOwner writes the
 * same template filled from a table-of-contents subtree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;
using SqlParameter = SelsaRen.Common.Scripting.SqlParameter;
namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class ProcedureCollection : ScriptingBaseCollection<Procedure>
    {
        /// <summary>
        /// Keywords that CheckForSpCalls searches for. Each is lower-cased before the search, so
        /// the entries must stay plain text.
        /// </summary>
        private readonly string[] m_spCalls = new string[2] { "exec", "sp_executesql" };

        public ProcedureCollection(BaseDocDatabase db)
            : base(db)
        {
        }

        public override string DocumentingString => DocCommon.UpdateStrings(strings.DocumentingStoredProcedures);

        /// <summary>
        /// Procedures are grouped neither by file group nor by partition scheme, which is why
        /// PageByFileGroup and PageByPartitionScheme return an empty file name.
        /// </summary>
        public override bool GroupedByFg => false;

        public override bool GroupedByPs => false;

        public override bool IsSchemaBased => true;

        public override string ReloadingString => DocCommon.UpdateStrings(strings.ReloadingStoredProcedures);

        public override Controls.Classes.SqlVersion StartCompatibility => Controls.Classes.SqlVersion.SqlAzureV12;

        public override ObjectType Type => ObjectType.Procedure;

        /// <summary>
        /// Produces one summary row per analyzable procedure and writes each procedure's own page
        /// through item.Documenting. After the loop it fills the template placeholders and writes
        /// procedures.htm. Progress is reported per procedure, and a user stop throws
        /// UserBrokenProcessException before anything is written.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting ProcedureCollection started.");
            int outputCount;
            int inputCount;
            string innerHtml = string.Empty;
            string description;
            string imageBool;
            StringBuilder stringBuilder = new StringBuilder(Templates.Instance["procedures.htm"]);
            stringBuilder.Replace("<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner");
            // This count sizes the progress bar only. The variable is then reset and reused as the
            // number of rows written, which ends equal to this count because a stop throws instead
            // of leaving the loop early.
            int rowCount = this.Cast<Procedure>().Count(objProcedure => objProcedure.Analyzable);
            status.InitPartial(rowCount);
            rowCount = 0;
            // Sorting by owner and then name fixes the order of both the table rows and the
            // table-of-contents entries added below.
            foreach (var item in this.Cast<Procedure>().OrderBy(s1 => s1.Owner).ThenBy(s1 => s1.Name))
            {
                SqlProcedure sqlProcedure = item.Obj as SqlProcedure;
                if (!item.Analyzable)
                {
                    continue;
                }

                status.NextPartial(false, SqlDatabaseObject.ObjectName(item.Owner, item.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // The stop flag is checked after every progress step. Throwing here aborts the
                // whole page, so no partial procedures.htm is written.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                // Both the output count and the input count come from the scripting object's
                // parameters, so they do not depend on the Parameters option that fills
                // item.Parameters.
                outputCount = sqlProcedure.Parameters.Cast<SqlParameter>().Count(param => param.IsOutput);
                // Counts come from the scripting object, not from item.Parameters. For example,
                // three parameters with one marked output give an input count of 2 and an output
                // count of 1.
                inputCount = sqlProcedure.Parameters.Count - outputCount;
                bool isEncrypted = false;
                if (sqlProcedure.Body != null)
                {
                    isEncrypted = sqlProcedure.Body.IsEncrypted;
                }

                StringBuilder rowHtml = new StringBuilder();
                rowHtml.Append("<TR>\n");
                rowHtml.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(item, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(item.Name, options.DbOptions.OptionalItems.ShowDefaultOwner))));
                // The column header was set to Schema or Owner from the same UseSchema flag, so
                // this cell must follow the same choice. It links to the schema object or to the
                // user object.
                if (Database.UseSchema)
                {
                    Sql2005Procedure sql2005Procedure = sqlProcedure as Sql2005Procedure;
                    rowHtml.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(sql2005Procedure.SchemaName, ObjectType.Schema, Database.Objects, Database.ObjectCollections[ObjectType.Schema], string.Empty)));
                }
                else
                {
                    rowHtml.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(sqlProcedure.Owner, ObjectType.User, Database.Objects, Database.ObjectCollections[ObjectType.User], string.Empty)));
                }

                description = item.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                rowHtml.Append(HtmlHelper.TableCell(description));
                rowHtml.Append(HtmlHelper.TableCell(inputCount.ToString(CultureInfo.CurrentCulture)));
                rowHtml.Append(HtmlHelper.TableCell(outputCount.ToString(CultureInfo.CurrentCulture)));
                imageBool = HtmlHelper.MakeBoolImageRow(isEncrypted);
                rowHtml.Append(imageBool);
                rowHtml.Append("        <TD CLASS=\"centered\">" + DocAppOptions.Instance.FormatDate(sqlProcedure.CreateDate) + "&nbsp;</TD>\n");
                rowHtml.Append("</TR>\n");
                // Rows are collected here and inserted at ROW_LIST only after the loop.
                innerHtml += rowHtml.ToString();
                // HtmlFilesRelations.Instance.Enter and Leave bracket the procedure's own page
                // generation. Keep them as a pair around item.Documenting.
                HtmlFilesRelations.Instance.Enter();
                item.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();
                // The finished row HTML is stored with the table-of-contents entry, alongside the
                // procedure's name, URL and owner.
                toc.AddObject(item.Name, item.Url, string.Empty, string.Empty, item.Owner, ObjectType.Procedure, rowHtml.ToString());
                rowCount++;
            }

            // SelectBlock picks the PROCEDURES variant for an empty or non-empty list. When empty
            // sections are not shown, DisableBlock also removes the block if no row was written.
            HtmlHelper.SelectBlock(stringBuilder, "PROCEDURES", rowCount == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(stringBuilder, "PROCEDURES", rowCount == 0);
            }

            stringBuilder.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            stringBuilder.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            stringBuilder.Replace("<!--ROW_LIST-->", innerHtml);
            stringBuilder.Replace("<!--TOTAL_ROWS-->", rowCount.ToString(CultureInfo.CurrentCulture));
            // The Functions link is filled in only above the Sql80 compatibility level. Otherwise
            // the placeholder is left as an HTML comment and no link shows.
            if (Database.DocumentingCompatibilityLevel > Controls.Classes.SqlVersion.Sql80)
            {
                stringBuilder.Replace("<!--HREF_FUNCTIONS-->", HtmlHelper.MakeOptionalHref("functions.htm", "Functions", options));
            }

            stringBuilder.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
            // Makes the Procedures root of the table of contents point at the page written just
            // below.
            toc.MakeRoot("Procedures", "2000Procedures", files.GetDbUrl("procedures.htm"), ObjectType.Procedure);
            files.WriteResultFile(files.GetDbPath("procedures.htm"), stringBuilder.ToString(), new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Procedure), string.Empty, string.Empty));
            Logger.Info("Documenting ProcedureCollection finished successfully.");
        }

        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds a per-owner variant of procedures.htm. Rows come from the given table-of-contents
        /// subtree through Utilities.MakeContentTable rather than from this collection. The method
        /// returns the owner-specific file name it wrote so the caller can link to it.
        /// </summary>
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            StringBuilder stringBuilder = new StringBuilder(Templates.Instance["procedures.htm"]);
            stringBuilder.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            stringBuilder.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            stringBuilder.Replace("<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner");
            Utilities.MakeContentTable(stringBuilder, tree, "PROCEDURES");
            stringBuilder.Replace("<!--HREF_FUNCTIONS-->", HtmlHelper.MakeOptionalHref("functions.htm", "Functions", options));
            stringBuilder.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
            string fileName = Utilities.GetFileName("procedures.htm", owner, "owner");
            string dbPath = files.GetDbPath(fileName);
            TopBottomContent content = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(dbPath, stringBuilder.ToString(), content);
            return fileName;
        }

        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        /// <summary>
        /// The base reload runs first. Progress is sized by Count, which includes procedures that
        /// Documenting later skips as not analyzable.
        /// </summary>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading ProcedureCollection Metadata started.");
            base.ReloadMetadata(db, objects, status);
            status.InitPartial(Count);
            LiveDatabase liveDatabase = Database as LiveDatabase;
            // All per-procedure work below needs a live server connection, so a non-live database
            // stops after the base reload.
            if (liveDatabase == null)
            {
                return;
            }

            foreach (Procedure item in this)
            {
                string text = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, SqlDatabaseObject.ObjectName(item.Owner, item.Name, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, text);
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                SqlProcedure sqlProcedure = item.Obj as SqlProcedure;
                try
                {
                    // Reduces the type filter to its bare code. If the statement is " AND
                    // [type]='P'", the Replace leaves "P'" and the Remove drops the last
                    // character, giving "P". A statement shorter than expected makes Remove throw,
                    // and the catch then sets an empty type.
                    string typeStatement = item.Obj.ObjectTypeStatement.Replace(" AND [type]='", string.Empty);
                    item.ProcedureType = typeStatement.Remove(typeStatement.Length - 1);
                }
                catch (Exception ex)
                {
                    Logger.Error("Loading ProcedureCollection Metadata failed:");
                    Logger.Exception(ex);
                    item.ProcedureType = string.Empty;
                }
                if (Database.CommonOptions.DbOptions.ProcedureOptions.Parameters)
                {
                    foreach (SqlParameter parameter in sqlProcedure.Parameters)
                    {
                        Sql2008Parameter sql2008Parameter = parameter as Sql2008Parameter;
                        Param param = new Param();
                        param.Name = parameter.Name;
                        // The maximum length is read first by procedure and parameter name. If
                        // that returns nothing, it is read by the object's Id.
                        string maxLengthText = Utilities.GetMaxLengthParameter(db, liveDatabase.Server.CompatibilityLevel, liveDatabase.Server.ServerCollation, item.Name, item.Owner, parameter.Name);
                        if (string.IsNullOrEmpty(maxLengthText))
                        {
                            maxLengthText = Utilities.GetMaxLengthSysParameter(db, item.Obj.Id, item.Owner, parameter.Name);
                        }

                        try
                        {
                            // A value that does not parse is logged and param.Length keeps its
                            // default. The remaining fields are still set and the parameter is
                            // still added.
                            int length = int.Parse(maxLengthText, CultureInfo.InvariantCulture);
                            param.Length = Utilities.GetMaxLength(parameter.NativeTypeName, length, liveDatabase, !DocCommon.IsSQL2k(db), false);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Loading ProcedureCollection Metadata failed for setting docParam.Length:");
                            Logger.Exception(ex);
                        }
                        param.IsOutput = parameter.IsOutput;
                        // The user type name is used only when the user type id differs from the
                        // native one; otherwise the native type name is shown.
                        param.Type = liveDatabase.DataTypeString(parameter.UserTypeId, (parameter.UserTypeId == parameter.NativeTypeId) ? parameter.NativeTypeName : parameter.UserTypeName);
                        param.Id = parameter.UserTypeId;
                        // Read-only is known only for Sql2008Parameter instances; for other
                        // parameters IsReadOnly stays at its default.
                        if (sql2008Parameter != null)
                        {
                            param.IsReadOnly = sql2008Parameter.IsReadOnly;
                        }

                        item.Parameters.Add(param);
                    }
                }

                // Result-set probing actually calls the procedure, so it runs only when the
                // performance-intensive ResultSet option is on.
                if (!Database.CommonOptions.DbOptions.PerformanceIntensive.ResultSet)
                {
                    continue;
                }

                item.Obj.ScriptCreate(out string script);
                // Procedures that reach a linked server, or run exec or sp_executesql inside their
                // body, are skipped without probing.
                if (CheckForRemoteCalls(db, script) || CheckForSpCalls(script))
                {
                    continue;
                }

                try
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    // With two parameters this builds "SET FMTONLY ON EXEC <name> NULL, NULL SET
                    // FMTONLY OFF". With none, nothing follows the name. Under FMTONLY, SQL Server
                    // returns result-set metadata without data rows.
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "SET FMTONLY ON EXEC {0} ", sqlProcedure.QualifiedName);
                    for (int i = 0; i < sqlProcedure.Parameters.Count; i++)
                    {
                        stringBuilder.Append("NULL");
                        if (i != sqlProcedure.Parameters.Count - 1)
                        {
                            stringBuilder.Append(", ");
                        }
                    }

                    stringBuilder.Append(" SET FMTONLY OFF");
                    try
                    {
                        // The probe uses its own connection opened from the database's connection
                        // string, not the MsSQLConnection passed in.
                        SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(stringBuilder.ToString(), Database.DatabaseInfo.ConnectionString);
                        try
                        {
                            sqlDataAdapter.SelectCommand.Connection.Open();
                            SqlDataReader sqlDataReader;
                            try
                            {
                                // ExecuteReader runs under the shared DbMutex lock, so it never
                                // overlaps other code holding that lock.
                                lock (SelsaRen.Common.Documenter.Helpers.DbMutex.Mutex)
                                {
                                    sqlDataReader = sqlDataAdapter.SelectCommand.ExecuteReader();
                                }
                            }
                            catch (SqlException)
                            {
                                // A procedure that fails under FMTONLY gets no record sets. The
                                // continue moves to the next procedure, and the finally below
                                // still closes the connection.
                                continue;
                            }

                            // Walks every result set the probe returns. Inside this do-while,
                            // continue goes straight to NextResult, so a result with no schema
                            // table is skipped.
                            do
                            {
                                using (DataTable dataTable = sqlDataReader.GetSchemaTable())
                                {
                                    if (dataTable == null)
                                    {
                                        continue;
                                    }

                                    List<Param> resultSet = new List<Param>();
                                    foreach (DataRow row in dataTable.Rows)
                                    {
                                        Param resultColumn = new Param();
                                        resultColumn.Name = row["ColumnName"].ToString();
                                        // Unnamed or blank columns, such as computed expressions,
                                        // get a placeholder name.
                                        if (string.IsNullOrEmpty(resultColumn.Name.Trim()))
                                        {
                                            resultColumn.Name = "(No column name)";
                                        }

                                        resultColumn.Type = liveDatabase.DataTypeString(row["DataTypeName"].ToString());
                                        try
                                        {
                                            // A ColumnSize that fails the int cast or the length
                                            // lookup is logged, and the column is kept with its
                                            // default length.
                                            resultColumn.Length = Utilities.GetMaxLength(resultColumn.Type, (int)row["ColumnSize"], liveDatabase, false, false);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Error("Loading ProcedureCollection Metadata failed for setting param.Length:");
                                            Logger.Exception(ex);
                                        }
                                        resultSet.Add(resultColumn);
                                    }
                                    // Result sets with no columns are not recorded, so RecordSets
                                    // holds only non-empty lists.
                                    if (resultSet.Count > 0)
                                    {
                                        item.RecordSets.Add(resultSet);
                                    }
                                }
                            }
                            while (sqlDataReader.NextResult());
                            // The reader is closed only on the normal path. The connection is
                            // closed in the finally in every case.
                            sqlDataReader.Close();
                        }
                        finally
                        {
                            sqlDataAdapter.SelectCommand.Connection.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Loading ProcedureCollection Metadata failed for setting objDataAdapter:");
                        Logger.Exception(ex);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Loading ProcedureCollection Metadata failed for setting sbCommand:");
                    Logger.Exception(ex);
                }
            }

            Logger.Info("Loading ProcedureCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Loads the linked-server names on every call and compares case-insensitively by
        /// substring. Any match anywhere in the script counts, including comments or longer
        /// identifiers. With no linked servers the result is false.
        /// </summary>
        private static bool CheckForRemoteCalls(MsSQLConnection db, string script)
        {
            List<string> linkedServerNames = LinkedServerCollection.GetLinkedServerNames(db);
            script = script.ToLower(CultureInfo.CurrentCulture);
            return linkedServerNames.Any(srv => script.Contains(srv.ToLower(CultureInfo.CurrentCulture)));
        }

        /// <summary>
        /// Finds the first occurrence of each keyword in the lower-cased script. Returns true if
        /// one lies after the first "begin" and before the last "end;". The begin and end positions
        /// are looked up once, when the first keyword is found. For "create proc p as begin exec q
        /// end;" the exec lies between them, giving true. A script without "begin" gives false
        /// because both bounds stay -1.
        /// </summary>
        private bool CheckForSpCalls(string script)
        {
            script = script.ToLower(CultureInfo.CurrentCulture);
            int beginIndex = -1;
            string beginKeyword = "begin";
            int endIndex = -1;
            string endKeyword = "end;";
            foreach (int callIndex in m_spCalls.Select(srv => script.IndexOf(srv.ToLower(CultureInfo.CurrentCulture), StringComparison.OrdinalIgnoreCase)).Where(foundIndex => foundIndex > -1))
            {
                if (beginIndex == -1)
                {
                    beginIndex = script.IndexOf(beginKeyword, StringComparison.OrdinalIgnoreCase);
                    endIndex = script.LastIndexOf(endKeyword, StringComparison.OrdinalIgnoreCase);
                }

                if (callIndex > beginIndex && callIndex < endIndex)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
