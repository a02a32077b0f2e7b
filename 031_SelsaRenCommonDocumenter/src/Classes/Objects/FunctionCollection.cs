/*
 * Builds the HTML documentation for a database's user-defined functions and reloads their metadata
 * from a live server. ReloadMetadata fills each function's type, determinism and schema-binding
 * flags, its input Parameters and its RecordSets, querying the older sysobjects catalog or the sys
 * views depending on server version. Documenting then reads those fields to build the
 * functions.htm list page, documents each function's own page and registers table-of-contents
 * entries. PageByOwner writes per-owner variants of the same template from a prepared tree.
 * Database queries run under the shared DbMutex.Mutex lock.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;
using SqlParameter = SelsaRen.Common.Scripting.SqlParameter;
using strings = SelsaRen.Common.Documenter.Properties.strings;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Function collection kept per schema rather than per file group or partition scheme, as the
    /// overridden flags below report.
    /// </summary>
    public class FunctionCollection : ScriptingBaseCollection<Function>
    {
        public FunctionCollection(BaseDocDatabase db)
            : base(db)
        {
        }

        public override string DocumentingString => DocCommon.UpdateStrings(strings.DocumentingFunctions);

        /// <summary>
        /// Both grouping flags are false, which matches the file-group and partition-scheme page
        /// builders returning an empty string.
        /// </summary>
        public override bool GroupedByFg => false;
        public override bool GroupedByPs => false;
        public override bool IsSchemaBased => true;

        public override string ReloadingString => DocCommon.UpdateStrings(strings.ReloadingFunctions);

        public override SqlVersion StartCompatibility => SqlVersion.SqlAzureV12;

        public override ObjectType Type => ObjectType.Function;

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting FunctionCollection started.");

            StringBuilder page;

            string rowData = string.Empty;
            string realRow;

            bool isEncrypted;

            // Only analyzable functions are counted, so the progress total matches the loop below,
            // which filters on the same flag.
            var analyzableCount = this.Cast<Function>().Count(objFunction => objFunction.Analyzable);

            status.InitPartial(analyzableCount);
            // The template is copied into a StringBuilder so placeholders can be replaced in place
            // without altering the cached template.
            page = new StringBuilder(Templates.Instance[@"functions.htm"]);

            page.Replace(@"<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            page.Replace(@"<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            page.Replace(@"<!--OWNERNAME-->", Database.UseSchema ? @"Schema" : @"Owner");

            int functionCount = 0;
            // Functions are written in name order, so the list page and TOC entries appear
            // alphabetically regardless of load order.
            foreach (Function functionObj in this.Cast<Function>().Where(functionLocal => functionLocal.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(functionObj.Owner, functionObj.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // Cancellation is checked once per function and surfaces as
                // UserBrokenProcessException, leaving the page unwritten.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                // One table row per function: name link, schema or owner link, extended property,
                // function type, three yes/no images and creation date, in that order to match the
                // template's columns.
                realRow = "<TR>\n";

                realRow += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(functionObj, options.DbOptions.OptionalItems.ShowDefaultOwner,
                    SqlDatabaseObject.ObjectName(functionObj.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));

                if (Database.UseSchema)
                {
                    var sql = functionObj.Obj as Sql2005Function;
                    page.Replace(@"<!--OWNERNAME-->", @"Schema");
                    // The schema cell is added only when the object casts to Sql2005Function; the
                    // schema name comes from that type rather than from Owner.
                    if (sql != null)
                    {
                        realRow += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(sql.SchemaName, ObjectType.Schema, Database.Objects, Database.ObjectCollections[ObjectType.Schema], string.Empty));
                    }
                }
                else
                {
                    page.Replace(@"<!--OWNERNAME-->", @"Owner");
                    realRow += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(functionObj.Obj.Owner, ObjectType.User, Database.Objects, Database.ObjectCollections[ObjectType.User], string.Empty));
                }

                var extPropSqlObject = functionObj.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                realRow += HtmlHelper.TableCell(extPropSqlObject);

                var dbFunc = functionObj.Obj as SqlFunction;
                // Reset per iteration so an unencrypted or body-less function never inherits the
                // previous function's flag.
                isEncrypted = false;
                // A function whose object is not a SqlFunction, or whose Body is null, is reported
                // as not encrypted.
                if (dbFunc?.Body != null)
                {
                    isEncrypted = dbFunc.Body.IsEncrypted;
                }

                realRow += HtmlHelper.TableCell(SqlObjectUtil.UdfTypeString(functionObj.FunctionType));

                // ReloadMetadata stores -1 when OBJECTPROPERTY yields NULL, so only an exact 1
                // renders as true; both 0 and -1 show as false.
                realRow += HtmlHelper.MakeBoolImageRow(functionObj.IsSchemaBound == 1);
                realRow += HtmlHelper.MakeBoolImageRow(functionObj.IsDeterministic == 1);
                realRow += HtmlHelper.MakeBoolImageRow(isEncrypted);
                realRow += @"        <TD CLASS=""centered"">" + DocAppOptions.Instance.FormatDate(functionObj.Obj.CreateDate) + @"&nbsp;</TD>";

                realRow += @"</TR>" + "\n";
                rowData += realRow;

                // Enter and Leave bracket the per-function page so HtmlFilesRelations records
                // links made while that page is written.
                HtmlFilesRelations.Instance.Enter();
                functionObj.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                // The finished row HTML is handed to the TOC as well as appended to the list page.
                toc.AddObject(functionObj.Name, functionObj.Url, string.Empty, string.Empty, functionObj.Owner, ObjectType.Function, realRow);
                functionCount++;
            }

            // adding result zone to html file
            HtmlHelper.SelectBlock(page, @"FUNCTIONS", functionCount == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(page, @"FUNCTIONS", functionCount == 0);
            }
            page.Replace(@"<!--ROW_LIST-->", rowData);
            // The total is the number of analyzable functions actually written, formatted with the
            // current culture.
            page.Replace(@"<!--TOTAL_ROWS-->", functionCount.ToString(CultureInfo.CurrentCulture));
            page.Replace(@"<!--HREF_PROCEDURES-->", HtmlHelper.MakeOptionalHref(@"procedures.htm", @"Procedures", options));
            page.Replace(@"<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref(@"dboverview.htm", @"Database overview", options));

            // The TOC root for functions points at the same functions.htm written just below.
            toc.MakeRoot(@"Functions", @"2000Functions", files.GetDbUrl(@"functions.htm"), ObjectType.Function);
            var topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Function), string.Empty, string.Empty);
            files.WriteResultFile(files.GetDbPath(@"functions.htm"), page.ToString(), topBottomContent);

            Logger.Info("Documenting FunctionCollection finished successfully.");
        }

        // partitioning documentation by FileGroup - not implemented
        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        // partitioning documentation by Owner
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            // Same template as Documenting, but the row list comes from the supplied tree via
            // MakeContentTable instead of iterating the collection.
            StringBuilder page = new StringBuilder(Templates.Instance[@"functions.htm"]);

            page.Replace(@"<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            page.Replace(@"<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            page.Replace(@"<!--OWNERNAME-->", Database.UseSchema ? @"Schema" : @"Owner");
            Utilities.MakeContentTable(page, tree, @"FUNCTIONS");

            page.Replace(@"<!--HREF_PROCEDURES-->", HtmlHelper.MakeOptionalHref(@"procedures.htm", @"Procedures", options));
            page.Replace(@"<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref(@"dboverview.htm", @"Database overview", options));

            // The file name is derived from functions.htm plus the owner, so each owner gets its
            // own page; the name is returned for the caller to link.
            string title = Utilities.GetFileName(@"functions.htm", owner, @"owner");

            var path = files.GetDbPath(title);
            // Unlike Documenting, the header passes an empty object type string.
            var topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(path, page.ToString(), topBottomContent);

            return title;
        }

        // partitioning documentation by PartitionScheme - not implemented
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        // reloading metadata
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading FunctionCollection Metadata started");
            // The base reload runs first; the loop below then fills function-specific fields on
            // the objects it left in the collection.
            base.ReloadMetadata(db, objects, status);
            // Progress is initialised with the full Count, not just analyzable functions, because
            // every function is reloaded.
            status.InitPartial(Count);
            // For anything other than a LiveDatabase only the base reload happens; the progress
            // counter is still initialised.
            if (!(Database is LiveDatabase database))
            {
                return;
            }
            foreach (Function functionObj in this)
            {
                // writing info about current item
                string info = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject,
                    SqlDatabaseObject.ObjectName(functionObj.Owner, functionObj.Name, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));

                status.NextPartial(true, info);
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                var dbFunc = functionObj.Obj as SqlFunction;
                // loading type

                string txt;
                // At or below version 80 the older sysobjects catalog is queried; above it,
                // sys.all_objects. ISNULL maps a NULL OBJECTPROPERTY result to -1.
                if (db.ServerVersion <= 80)
                {
                    const string sql = @"select o.id,o.xtype as type,ISNULL(OBJECTPROPERTY(o.id,'IsDeterministic'),-1) determ, ISNULL(OBJECTPROPERTY(o.id,'IsSchemaBound'),-1) schemabound  from sysobjects o  where o.id = {0}";
                    txt = string.Format(CultureInfo.InvariantCulture, sql, functionObj.Obj.Id);
                }
                else
                {
                    const string sql = @"select name, object_id, type,
						ISNULL(OBJECTPROPERTY(object_id,'IsDeterministic'),-1) determ,
						ISNULL(OBJECTPROPERTY(object_id,'IsSchemaBound'),-1) schemabound 
						from sys.all_objects where object_id='{0}'";
                    txt = string.Format(CultureInfo.InvariantCulture, sql, functionObj.Obj.Id);
                }

                string query;
                // The shared mutex serialises use of the connection with other loaders.
                lock (DbMutex.Mutex)
                {
                    using (var objectTable = db.ExecuteQuery(txt))
                    {
                        // With no matching row the previous type and flags are kept unchanged.
                        if (objectTable.Rows.Count != 0)
                        {
                            functionObj.FunctionType = objectTable.Rows[0]["type"].ToString();
                            functionObj.IsDeterministic = Convert.ToInt32(objectTable.Rows[0]["determ"], CultureInfo.InvariantCulture);
                            functionObj.IsSchemaBound = Convert.ToInt32(objectTable.Rows[0]["schemabound"], CultureInfo.InvariantCulture);
                        }
                    }
                }

                // loading parameters
                functionObj.Parameters.Clear();

                // Only non-output parameters become input Parameters; output rows are read later
                // as recordset columns for scalar functions.
                foreach (SqlParameter parParam in dbFunc.Parameters)
                {
                    var dbParam = parParam as Sql2008Parameter;
                    if (!parParam.IsOutput)
                    {
                        // A parameter with an empty name is listed as "@Return".
                        var param = new Param {Name = parParam.Name.Length == 0 ? @"@Return" : parParam.Name};

                        // The length comes from one lookup helper and, if that returns null or
                        // empty, from a sysparameters-based fallback.
                        string typeLength = Utilities.GetMaxLengthParameter(db, ((LiveDatabase) Database).Server.CompatibilityLevel, ((LiveDatabase) Database).Server.ServerCollation, functionObj.Name, functionObj.Owner, parParam.Name);

                        if (string.IsNullOrEmpty(typeLength))
                        {
                            // try to get sysparameters
                            typeLength = Utilities.GetMaxLengthSysParameter(db, functionObj.Obj.Id, functionObj.Owner, parParam.Name);
                        }
                        // An empty or non-numeric length makes int.Parse throw; the error is
                        // logged, Length stays unset, and the parameter is still added with its
                        // type.
                        try
                        {
                            var typeLengthInt = int.Parse(typeLength, CultureInfo.InvariantCulture);
                            param.Length = Utilities.GetMaxLength(parParam.NativeTypeName, typeLengthInt, (LiveDatabase) Database, true, false);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Loading FunctionCollection metadata failed:");
                            Logger.Exception(ex);
                        }
                        // When the user type id differs from the native one the user type name is
                        // shown, otherwise the native name; for example an alias type keeps its
                        // alias.
                        param.Type = ((LiveDatabase) Database).DataTypeString(parParam.UserTypeId, parParam.UserTypeId != parParam.NativeTypeId ? parParam.UserTypeName : parParam.NativeTypeName);
                        param.Id = parParam.UserTypeId;

                        if (dbParam != null)
                        {
                            param.IsReadOnly = dbParam.IsReadOnly;
                        }

                        functionObj.Parameters.Add(param);
                    }
                }

                // loading recordsets
                functionObj.RecordSets.Clear();

                // recordsets are loaded only when the performance intensive result set option and the function recordset option are both on
                if (Database.CommonOptions.DbOptions.PerformanceIntensive.ResultSet && Database.CommonOptions.DbOptions.FunctionOptions.Recordset)
                {
                    // The CREATE script is generated only to look for linked server names before
                    // any query is run against the function.
                    functionObj.Obj.ScriptCreate(out query);

                    // A function that mentions a linked server gets no recordset; its RecordSets
                    // stays empty because it was cleared above.
                    if (CheckForRemoteCalls(db, query))
                    {
                        continue;
                    }

                    // Any failure while reading recordsets is logged, and the loop moves on to the
                    // next function.
                    try
                    {
                        // TF and IF are table-valued function types; their result columns are
                        // discovered by running the function with SET FMTONLY ON, which returns
                        // metadata without rows.
                        if (functionObj.FunctionType == @"TF" || functionObj.FunctionType == @"IF")
                        {
                            var sb = new StringBuilder();
                            sb.AppendFormat(@"SET FMTONLY ON SELECT * FROM {0} (", functionObj.Obj.QualifiedName);
                            // One NULL per documented parameter, comma separated; for two
                            // parameters the text becomes "SET FMTONLY ON SELECT * FROM name
                            // (NULL, NULL) SET FMTONLY OFF".
                            for (int i = 0; i < functionObj.Parameters.Count; ++i)
                            {
                                sb.Append(@"NULL");
                                if (i != functionObj.Parameters.Count - 1)
                                {
                                    sb.Append(@", ");
                                }
                            }
                            sb.Append(@") SET FMTONLY OFF");
                            try
                            {
                                // The adapter opens its own connection from the connection string
                                // rather than using db; the finally block closes it even if
                                // reading fails.
                                var adapter = new SqlDataAdapter(sb.ToString(), Database.DatabaseInfo.ConnectionString);
                                try
                                {
                                    SqlDataReader dbComReader;
                                    // Only opening the connection and starting the reader run
                                    // under the lock; reading the schema tables happens outside
                                    // it.
                                    lock (DbMutex.Mutex)
                                    {
                                        adapter.SelectCommand.Connection.Open();
                                        dbComReader = adapter.SelectCommand.ExecuteReader();
                                    }

                                    // Every result set is read; a null schema table jumps via
                                    // continue to the NextResult check, so processing goes on with
                                    // the next set.
                                    do
                                    {
                                        using (var schemaTable = dbComReader.GetSchemaTable())
                                        {
                                            if (schemaTable == null)
                                            {
                                                continue;
                                            }

                                            foreach (DataRow objField in schemaTable.Rows)
                                            {
                                                var param = new Param {Name = objField[@"ColumnName"].ToString()};

                                                // Unnamed result columns, such as computed
                                                // expressions without an alias, are shown as "(No
                                                // column name)".
                                                if (string.IsNullOrEmpty(param.Name.Trim()))
                                                {
                                                    param.Name = @"(No column name)";
                                                }

                                                // The type string is built from the provider's
                                                // DataTypeName only, without a user type id.
                                                param.Type = ((LiveDatabase) Database).DataTypeString(objField["DataTypeName"].ToString());

                                                string dbType = objField["DataTypeName"].ToString();
                                                try
                                                {
                                                    // ColumnSize is unboxed to int; if the cast or
                                                    // length calculation throws, the error is logged and
                                                    // the column is added without a length.
                                                    param.Length = Utilities.GetMaxLength(dbType, (int)objField["ColumnSize"], (LiveDatabase) Database, false, false);
                                                }
                                                catch (Exception ex)
                                                {
                                                    Logger.Error("Loading FunctionCollection Metadata failed:");
                                                    Logger.Exception(ex);
                                                }
                                                functionObj.RecordSets.Add(param);
                                            }
                                        }
                                    } while (dbComReader.NextResult());

                                    dbComReader.Close();
                                }
                                finally
                                {
                                    adapter.SelectCommand.Connection.Close();
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("Loading FunctionCollection Metadata failed:");
                                Logger.Exception(ex);
                            }
                        }
                        else
                        {
                            // read recordset definition from database information schema
                            if (db.ServerVersion <= 80)
                            {
                                // The older query unions syscolumns rows of the object (div2 '1')
                                // with INFORMATION_SCHEMA.PARAMETERS output rows (div2 '0'); names
                                // are compared under the server collation.
                                const string sqlQuery = @"select c.name PARAMETER_NAME, t.name DATA_TYPE, c.length , div2 = '1' from dbo.syscolumns c left outer join dbo.systypes t on c.xusertype = t.xusertype where c.id = %C_ID% and c.number = 0 and c.id in (select id from sysobjects where id = %C_ID% and (xtype = N'TF' or xtype = N'IF'))union select 'PARAMETER_NAME' = (PARAMETER_NAME collate %C_NAME%), 'DATA_TYPE' = (DATA_TYPE collate %C_NAME%), 'length' = (case when CHARACTER_MAXIMUM_LENGTH is not null then CHARACTER_MAXIMUM_LENGTH else t.length end) , div2 = '0' from INFORMATION_SCHEMA.PARAMETERS, dbo.systypes t where SPECIFIC_NAME = N'%F_NAME%' and SPECIFIC_SCHEMA = N'%U_NAME%' and t.name = (DATA_TYPE collate %C_NAME%) and PARAMETER_MODE like N'OUT' ";
                                // Single quotes in the name and owner are doubled before
                                // substitution, and a null name or owner becomes an empty string.
                                txt = sqlQuery.Replace(@"%F_NAME%", (functionObj.Name ?? string.Empty).Replace("'", "''"))
                                    .Replace(@"%U_NAME%", (functionObj.Owner ?? string.Empty).Replace("'", "''"))
                                    .Replace(@"%C_NAME%", ((LiveDatabase) Database).Server.ServerCollation)
                                    .Replace(@"%C_ID%", functionObj.Obj.Id.ToString(CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                // The newer query selects only output parameters (is_output = 1)
                                // of the object, matched by both object id and name.
                                const string sqlQuery = @"select c.name PARAMETER_NAME, t.name DATA_TYPE, c.max_length length, div2='1'
								from sys.all_parameters as c
								inner join sys.all_objects as f
								on f.object_id = c.object_id
								inner join sys.types as t
								on c.user_type_id = t.user_type_id
								where f.object_id='{0}' and f.name='{1}' and c.is_output = '1'";
                                txt = string.Format(CultureInfo.InvariantCulture, sqlQuery, functionObj.Obj.Id, (functionObj.Name ?? string.Empty).Replace("'", "''"));
                            }


                            DataTable parameterTable;
                            lock (DbMutex.Mutex)
                            {
                                parameterTable = db.ExecuteQuery(txt);
                            }

                            foreach (DataRow dataRow in parameterTable.Rows)
                            {
                                var param = new Param {Name = dataRow[@"PARAMETER_NAME"].ToString()};

                                // A blank name, which is how the return value appears, is listed
                                // as "@Return", matching the input-parameter rule above.
                                param.Name = param.Name.Trim().Length == 0 ? @"@Return" : param.Name;
                                param.Type = dataRow[@"DATA_TYPE"].ToString();

                                // A null length yields an empty string, which int.Parse rejects;
                                // the catch then logs and leaves Length unset.
                                string typeLength = dataRow[@"length"].ToString();
                                try
                                {
                                    int typeLengthInt = int.Parse(typeLength, CultureInfo.InvariantCulture);
                                    param.Length = Utilities.GetMaxLength(param.Type, typeLengthInt, (LiveDatabase) Database, true, false);
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Loading FunctionCollection Metadata failed:");
                                    Logger.Exception(ex);
                                }
                                functionObj.RecordSets.Add(param);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Loading FunctionCollection Metadata failed:");
                        Logger.Exception(ex);
                    }
                }
            }

            Logger.Info("Loading FunctionCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Reports whether the script mentions any linked server name, comparing case-insensitively
        /// as plain substrings.
        /// </summary>
        private static bool CheckForRemoteCalls(MsSQLConnection db, string script)
        {
            // The linked server list is queried again for each function checked.
            var listOfLinkedServerNames = LinkedServerCollection.GetLinkedServerNames(db);

            script = script.ToLower(CultureInfo.CurrentCulture);
            // Substring matching means a server named "remote1" also matches "remote10" or a
            // mention inside a comment; with no linked servers the result is false.
            return listOfLinkedServerNames.Any(srv => script.Contains(srv.ToLower(CultureInfo.CurrentCulture)));
        }
    }
}
