/*
 * Holds the defaults of a database snapshot and drives their documentation. ReloadMetadata runs
 * the base loading, then clears each default's bound-column list and, when the Columns option is
 * on, rebuilds it from syscolumns and systypes. Documenting builds the "defaults.htm" summary with
 * one row per analyzable default, adds each row to the table of contents and calls
 * Default.Documenting for that default's own page. PageByOwner renders an owner-filtered page from
 * a supplied tree. Both loops report progress through StatusReporting and throw
 * UserBrokenProcessException when a stop is requested.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class DefaultCollection : ScriptingBaseCollection<Default>
    {

        public DefaultCollection(DbSnapshots.BaseDocDatabase db)
            : base(db)
        {
        }

        /// <summary>
        /// Resource strings pass through DocCommon.UpdateStrings before being shown as progress
        /// text.
        /// </summary>
        public override string DocumentingString => DocCommon.UpdateStrings(strings.DocumentingDefaults);

        public override bool GroupedByFg => false;

        public override bool GroupedByPs => false;

        public override bool IsSchemaBased => true;

        public override string ReloadingString => DocCommon.UpdateStrings(strings.ReloadingDefaults);

        public override Controls.Classes.SqlVersion StartCompatibility => Controls.Classes.SqlVersion.SqlAzureV12;

        public override ObjectType Type => ObjectType.Default;

        /// <summary>
        /// Writes the summary page and, inside the same loop, every analyzable default's own page.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting DefaultCollection started.");

            String list = String.Empty;
            String rows;

            StringBuilder sbTmpl = new StringBuilder(Templates.Instance["defaults.htm"]);

            sbTmpl.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sbTmpl.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            // The owner column header reads "Schema" or "Owner" depending on whether the database
            // uses schemas.
            sbTmpl.Replace("<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner");

            // total first counts analyzable defaults to size the progress bar, then is reset and
            // reused as the count of rows written; for example, 5 defaults of which 3 are
            // analyzable give InitPartial(3) and TOTAL_ROWS 3.
            int total = this.Cast<Default>().Count(def => def.Analyzable);
            status.InitPartial(total);
            total = 0;

            foreach (Default obj in this.Cast<Default>().Where(def => def.Analyzable))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(obj.Owner, obj.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // Checked before each default; throwing here abandons the run before defaults.htm
                // is written.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                // Extended-property text for the row's description cell.
                String extProp = obj.GetExtPropSqlObject(options.DbOptions.ExtPropName);

                rows = "<TR>\n";

                // First cell links to the default's own page, with the name shown according to
                // ShowDefaultOwner.
                rows += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(obj, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(obj.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
                if (Database.UseSchema)
                {

                    Sql2005Default sqlObj = obj.Obj as Sql2005Default;
                    sbTmpl.Replace("<!--OWNERNAME-->", "Schema");
                    // If the object is not a Sql2005Default, no schema cell is added and the row
                    // has one cell fewer.
                    if (sqlObj != null)
                        rows += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(sqlObj.SchemaName, ObjectType.Schema, Database.Objects, Database.ObjectCollections[ObjectType.Schema], string.Empty));
                }
                else
                {
                    sbTmpl.Replace("<!--OWNERNAME-->", "Owner");
                    rows += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(obj.Owner, ObjectType.User, Database.Objects, Database.ObjectCollections[ObjectType.User], string.Empty));
                }
                rows += HtmlHelper.TableCell(extProp);

                // db.GetDefinition for rule returns SQL with GO RAISERROR inside. 
                // Azure DB throws "RAISERROR is not supported in SQL Azure"
                Database.DbScripting.FormatProvider.Options.IgnoreBoundDefaults = true;
                Database.DbScripting.FormatProvider.Options.IgnoreComments = true;
                Database.DbScripting.FormatProvider.Options.IgnoreExtendedProperties = true;
                // The cast uses 'as', so an object that is not a SqlDefault leaves rule empty and
                // yields an empty value cell.
                SqlDefault dflt = obj.Obj as SqlDefault;
                string rule = string.Empty;
                if (dflt != null)
                {
                    rule = Utilities.GetBodyAsScript(dflt.Body.Body, false);
                }

                // Restore SQL Parser settings
                Database.DbScripting.FormatProvider.Options.IgnoreBoundDefaults = false;
                Database.DbScripting.FormatProvider.Options.IgnoreComments = false;
                Database.DbScripting.FormatProvider.Options.IgnoreExtendedProperties = false;
                rows += HtmlHelper.TableCell(ColorSql.Instance.ColorCodeTsqlWithoutNewLines(rule.Trim()));

                rows += "</TR>\n";

                // The same row HTML goes both into the page list and into the table-of-contents
                // entry for the default.
                list += rows;
                toc.AddObject(obj.Name, obj.Url, String.Empty, String.Empty, obj.Owner, ObjectType.Default, rows);

                // Each default's page is generated between Enter and Leave on HtmlFilesRelations.
                HtmlFilesRelations.Instance.Enter();
                obj.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();
                total++;
            }

            // With ShowEmptySections off and no rows, the DEFAULTS block is disabled; SelectBlock
            // still runs afterwards either way.
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(sbTmpl, "DEFAULTS", total == 0);
            }

            HtmlHelper.SelectBlock(sbTmpl, "DEFAULTS", total == 0);
            sbTmpl.Replace("<!--ROW_LIST-->", list);
            sbTmpl.Replace("<!--TOTAL_ROWS-->", total.ToString());
            sbTmpl.Replace("<!--HREF_DATATYPES-->", HtmlHelper.MakeOptionalHref("datatypes.htm", "Datatypes", options));
            sbTmpl.Replace("<!--HREF_RULES-->", HtmlHelper.MakeOptionalHref("rules.htm", "Rules", options));
            sbTmpl.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // Adds the Defaults root node to the table of contents, pointing at defaults.htm.
            toc.MakeRoot("Defaults", "2000Defaults", files.GetDbUrl("defaults.htm"), ObjectType.Default);

            TopBottomContent topBottom = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Default), string.Empty, string.Empty);
            files.WriteResultFile(files.GetDbPath("defaults.htm"), sbTmpl.ToString(), topBottom);

            Logger.Info("Documenting DefaultCollection finished");
        }

        /// <summary>
        /// Defaults are not grouped by filegroup, so no page is produced and an empty name is
        /// returned.
        /// </summary>
        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return String.Empty;
        }

        /// <summary>
        /// Builds an owner-specific copy of the defaults page from the given tree, writes it under
        /// a file name derived from the owner and returns that name so the caller can link to it.
        /// </summary>
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            StringBuilder sbTmpl = new StringBuilder(Templates.Instance["defaults.htm"]);
            sbTmpl.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sbTmpl.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sbTmpl.Replace("<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner");
            Utilities.MakeContentTable(sbTmpl, tree, "DEFAULTS");

            sbTmpl.Replace("<!--HREF_DATATYPES-->", HtmlHelper.MakeOptionalHref("datatypes.htm", "Datatypes", options));
            sbTmpl.Replace("<!--HREF_RULES-->", HtmlHelper.MakeOptionalHref("rules.htm", "Rules", options));
            sbTmpl.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            string fileName = Utilities.GetFileName("defaults.htm", owner, "owner");
            string path = files.GetDbPath(fileName);
            TopBottomContent topBottom = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(path, sbTmpl.ToString(), topBottom);

            return fileName;
        }

        /// <summary>
        /// Defaults are not grouped by partition scheme, so no page is produced.
        /// </summary>
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return String.Empty;
        }

        /// <summary>
        /// Runs the base loading first, then fills each default's bound columns.
        /// </summary>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading DefaultCollection Metadata started.");

            base.ReloadMetadata(db, objects, status);

            status.InitPartial(Count);
            foreach (Default obj in this)
            {
                String s = String.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, SqlDatabaseObject.ObjectName(obj.Owner, obj.Name, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, s);
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                // Cleared for every default even when the Columns option is off, so a reload with
                // the option off leaves every list empty.
                obj.Columns.Clear();

                if (Database.CommonOptions.DbOptions.DefaultOptions.Columns)
                {
                    // Queries run under the shared DbMutex lock; the nested lock on the same
                    // object below does not block, because C# lock is re-entrant for the same
                    // thread.
                    lock (DbMutex.Mutex)
                    {
                        // Selects the columns whose cdefault equals this default's id, joined to
                        // systypes for the type name; the id is formatted with the invariant
                        // culture.
                        using (DataTable dt = db.ExecuteQuery(String.Format(CultureInfo.InvariantCulture, "SELECT syscolumns.name cname, syscolumns.id id, syscolumns.length length, systypes.name tname FROM syscolumns INNER JOIN systypes on syscolumns.xusertype = systypes.xusertype where cdefault = {0}", obj.Obj.Id)))
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                BoundColumn bc = new BoundColumn();
                                Int32 colId = Convert.ToInt32(row["id"], CultureInfo.InvariantCulture);
                                // The owning object is resolved first from the scripting model by
                                // id, falling back to a direct sysobjects and sysusers query when
                                // it is not found there.
                                Scripting.SqlObject tmpOwner = Database.DbScripting.GetTopObjectById(colId);
                                if (tmpOwner == null)
                                {
                                    try
                                    {
                                        DataTable dtId;
                                        lock (DbMutex.Mutex)
                                        {
                                            dtId = db.ExecuteQuery(String.Format(CultureInfo.InvariantCulture, "select o.name, u.name from sysobjects o inner join sysusers u  on o.uid = u.uid where o.id = {0}", colId));
                                        }
                                        // If that query returns no row, Rows[0] throws; the catch
                                        // logs it and ParentName and ParentOwner are left unset.
                                        bc.ParentName = dtId.Rows[0][0].ToString();
                                        bc.ParentOwner = dtId.Rows[0][1].ToString();
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Error("Loading DefaultCollection failed:");
                                        Logger.Exception(ex);
                                    }
                                }
                                else
                                {
                                    bc.ParentName = tmpOwner.Name;
                                    bc.ParentOwner = tmpOwner.Owner;
                                }
                                // A failure while converting the row is logged and the column is
                                // still added with whatever fields were already set.
                                try
                                {
                                    bc.Name = row["cname"].ToString();
                                    // An empty column name is shown as "@Return".
                                    if (string.IsNullOrEmpty(bc.Name))
                                        bc.Name = "@Return";

                                    // A negative stored length makes Convert.ToUInt32 throw; the
                                    // catch logs it and Type is never assigned, because it is set
                                    // after Length.
                                    bc.Length = Convert.ToUInt32(row["length"], CultureInfo.InvariantCulture);
                                    bc.Type = row["tname"].ToString();
                                    // Only the exact names nchar and nvarchar, compared
                                    // case-insensitively, are matched; every other type name keeps
                                    // its stored length.
                                    if (!string.IsNullOrEmpty(bc.Type) && (string.Compare(bc.Type, "nchar", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(bc.Type, "nvarchar", StringComparison.OrdinalIgnoreCase) == 0))
                                    {
                                        // nchar and nvarchar lengths are stored in bytes, two per character, so
                                        // a stored length of 20 is shown as 10.
                                        bc.Length /= 2;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Loading DefaultCollection failed:");
                                    Logger.Exception(ex);
                                }
                                // Added after both try blocks, so every row returned by the query
                                // produces exactly one column entry.
                                obj.Columns.Add(bc);
                            }
                        }
                    }
                }
            }

            Logger.Info("Loading DefaultCollection Metadata finished successfully.");

        }
    }
}
