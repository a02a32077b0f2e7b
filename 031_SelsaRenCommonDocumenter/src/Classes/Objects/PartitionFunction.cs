/*
 * Generates the HTML documentation for SQL Server partition functions: one detail page per
 * function and a list page that links to them. The collection's Documenting walks the analyzable
 * functions in name order. For each it adds a list row, calls the function's own Documenting to
 * fill partitionfunction.htm and write its page, and registers the page in the CHM table of
 * contents. Each function also adds its own help-index entries. The sections shown on a page come
 * from per-type options stored once in the shared DbObjectOptionCollection under DictKey and read
 * back through IsChecked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;
using DocResources = SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Documenting one partition function object, which is represented as one database-level
    /// object and described in partitionfunction.htm
    /// </summary>
    public class PartitionFunction : SqlDatabaseObject
    {
        /// <summary>
        /// Partition functions supply no permission object set, so this always yields null.
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            get { return null; }
        }

        public PartitionFunction(BaseDocDatabase database, Scripting.SqlObject obj) : base(database, obj)
        {
            // The option list is built once per DictKey and reused by every later instance. If an
            // entry already exists, the current PartitionFunctionOptions settings are not read
            // again.
            if(!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> options = new List<DbObjectOption>();
                DumpPartitionFunctionOptions pfo = m_database.CommonOptions.DbOptions.PartitionFunctionOptions;
                DbObjectOption option;
                // Every value of PartitionFunctionOptionTypes is visited, but only
                // ExtendedProperties and Properties produce an option. Any other value goes to
                // default, becomes null and is skipped, so the stored list holds only these two
                // kinds.
                foreach (PartitionFunctionOptionTypes type in Enum.GetValues(typeof(PartitionFunctionOptionTypes)))
                {
                    // Checked starts as true, but both kept cases overwrite it from the dump
                    // options. Display gets the localized GUI label.
                    option = new DbObjectOption() { Name = type.ToString(), Checked = true};
                    switch (type)
                    {
                        case PartitionFunctionOptionTypes.ExtendedProperties:
                            option.Checked = pfo.ExtendedProperties;
                            option.Display = DocResources.GuiStrings.ExtendedProperties;
                            break;
                        case PartitionFunctionOptionTypes.Properties:
                            option.Checked = pfo.Properties;
                            option.Display = DocResources.GuiStrings.Properties;
                            break;
                        default:
                            option = null;
                            break;
                    }

                    if (option != null)
                    {
                        options.Add(option);
                    }
                }
                DbObjectOptionCollection.Add(DictKey, options);
            }
        }
        
        public override void Documenting(DocOptions options, DocFiles files, 
            ChmIndex index, Glossary glossary)
        {
            // Obj is read as the 2005-style partition function to reach CreateDate,
            // BoundaryValueOnRight, TypeStatement, CollationName and Id, which are used below.
            Sql2005PartitionFunction pf = Obj as Sql2005PartitionFunction;
            StringBuilder buffer = new StringBuilder(Templates.Instance["partitionfunction.htm"]);
            string sUrl = Url;
            string sPath = Path;
            // The extended-property text is fetched with the ExtendedProperties option flag and
            // placed into the template before the other substitutions.
            string res = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(PartitionFunctionOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(buffer, res, files, true);

            // The function's index entry is followed by child entries that point to anchors on
            // this page, bracketed by AddStartChild and AddLastChild. Each child is added only
            // when its section is enabled.
            index.AddElement(Name + " partition function", sUrl);
            index.AddStartChild();
            if (IsChecked(PartitionFunctionOptionTypes.Properties))
                index.AddElement("properties", sUrl + "#properties");
            if (options.DbOptions.PerformanceIntensive.Dependencies)
                index.AddElement("dependencies", sUrl + "#dependencies");
            if (options.DbOptions.PerformanceIntensive.Ddl)
                index.AddElement("ddl", sUrl + "#ddl");
            index.AddLastChild();

            buffer.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            buffer.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            buffer.Replace("<!--NAME-->", Name);
            buffer.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));
            buffer.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(pf.CreateDate));
            // True prints RIGHT and false prints LEFT, the side of the range that each boundary
            // value belongs to.
            buffer.Replace("<!--RANGE-->", pf.BoundaryValueOnRight ? "RIGHT" : "LEFT");

            // Type and Length
            var sType = string.Empty;
            // String.Replace throws ArgumentException for an empty search value, so the collation
            // name is stripped only when there is one. For example, "nvarchar(50) COLLATE
            // Latin1_General_CI_AS" becomes "nvarchar(50)Latin1_General_CI_AS" after " COLLATE "
            // is removed, then "nvarchar(50)" after the name is removed, and is then trimmed.
            if (pf.CollationName.Length > 0)
            {
                // removed Collation name before bind name and removed Collation name
                sType = pf.TypeStatement.Replace(Environment.NewLine, " ")
                    .Replace(" COLLATE ", string.Empty).Replace(pf.CollationName, string.Empty)
                    .Trim();
            }
            else
            {
                // Without a collation, line breaks become spaces and any " COLLATE " text is
                // dropped. A plain statement such as "int" comes out unchanged apart from
                // trimming.
                sType = pf.TypeStatement
                    .Replace(Environment.NewLine, " ")
                    .Replace(" COLLATE ", string.Empty)
                    .Trim();
            }
            buffer.Replace("<!--TYPE-->", sType);
            buffer.Replace("<!--COLLATION-->", pf.CollationName);
            buffer.Replace("<!--ID-->", pf.Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            string deps = GetDependencies(files);
            buffer.Replace("<!--DEPENDENCIES-->", deps);
            ReplaceExtTemplate(buffer, options, files);
            // Dependencies and DDL are computed and substituted whatever the options say. The DDL
            // text is colored as T-SQL before it is wrapped in a DDL block.
            buffer.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

            HtmlHelper.ReplaceExtParametersTemplate(buffer);
            
            // Blocks are disabled only after every placeholder is filled. The extended-properties
            // block needs both the global ExtProperties switch and the per-type option, and the
            // custom-tags block is always turned off.
            HtmlHelper.DisableBlock(buffer, "PROPERTIES", !IsChecked(PartitionFunctionOptionTypes.Properties));
            HtmlHelper.DisableBlock(buffer, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(buffer, "EXTENDED_PROPERTIES",
                !options.DbOptions.ExtProperties || !IsChecked(PartitionFunctionOptionTypes.ExtendedProperties));
            HtmlHelper.DisableBlock(buffer, "CUSTOM_TAGS", true);

            // The page is written to Path with a header and footer built from the server,
            // database, type label and object name.
            files.WriteResultFile(sPath, buffer.ToString(), new TopBottomContent(Server,
                Database, SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name));
        }

        /// <summary>
        /// Check if provided option is enabled
        /// </summary>
        /// <param name="option">Partition function option</param>
        /// <returns>True if enabled</returns>
        private bool IsChecked(PartitionFunctionOptionTypes option) =>
            DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
    }

    /// <summary>
    /// Class for operations on collection of partition functions
    /// </summary>
    public class PartitionFunctionCollection : ScriptingBaseCollection<PartitionFunction>
    {
        /// <summary>
        /// Partition functions are not grouped by owner, partition scheme or filegroup.
        /// Accordingly, this and the two Grouped flags are false, and the PageBy overrides at the
        /// end return empty strings.
        /// </summary>
        public override bool IsSchemaBased
        {
            get { return false; }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(DocResources.strings.ReloadingPartitionFunctions); }
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(DocResources.strings.DocumentingPartitionFunctions); }
        }

        /// <summary>
        /// Reports SqlAzureV12 as the starting compatibility version for this collection.
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.PartitionFunction; }
        }

        public override bool GroupedByPs
        {
            get { return false; }
        }

        public override bool GroupedByFg
        {
            get { return false; }
        }

        public PartitionFunctionCollection(BaseDocDatabase db)
            : base(db)
        {
        }

        /// <summary>
        /// Writes each analyzable function's page and TOC entry, then the TOC root, then
        /// partitionfunctions.htm listing them all. If the user stops the run,
        /// UserBrokenProcessException leaves the loop before the list page is written.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status,
            ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting PartitionFunctionCollection started.");

            string htmlRes;
            string desc = string.Empty;
            int count = 0;
            StringBuilder partitionFunctionListRes = new StringBuilder(Templates.Instance["partitionfunctions.htm"]);

            // Total partial
            var partitionFunctions = this.Cast<PartitionFunction>();
            // The progress total counts only Analyzable items, matching the filtered loop, so each
            // NextPartial call advances one step of this total.
            var partial = partitionFunctions.Count(ignored => ignored.Analyzable);
            status.InitPartial(partial);

            // Go through all partition functions
            foreach (PartitionFunction partitionFunction in this.Cast<PartitionFunction>()
                .Where(pf => pf.Analyzable)
                .OrderBy(s1 => s1.Name))
            {   
                // Update status
                status.NextPartial(false, SqlDatabaseObject.ObjectName(partitionFunction.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // The stop request is checked after the progress update and before any work on the
                // current function.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                // Each row has three cells: the linked name, the extended-property text, and the
                // creation date followed by &nbsp;, so that cell is never empty. The same row HTML
                // is appended to the list and passed to toc.AddObject.
                htmlRes = "<TR>\n";

                htmlRes += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(partitionFunction, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(partitionFunction.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
                string res = partitionFunction.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                htmlRes += HtmlHelper.TableCell(res);
                
                htmlRes += HtmlHelper.TableCell(DocAppOptions.Instance.FormatDate(partitionFunction.Obj.CreateDate) + "&nbsp;");

                htmlRes += "</TR>\n";

                desc += htmlRes;

                //Documenting Database objects
                HtmlFilesRelations.Instance.Enter();
                // The detail page is generated between Enter and Leave on the shared
                // HtmlFilesRelations instance.
                partitionFunction.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                // Updating TOC common root
                toc.AddObject(partitionFunction.Name, partitionFunction.Url, string.Empty, 
                    string.Empty, string.Empty, ObjectType.PartitionFunction, htmlRes);
                // Once the loop ends, count equals the number of rows written. It feeds TOTAL_ROWS
                // and both empty-list checks below.
                ++count;
            }

            partitionFunctionListRes.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            partitionFunctionListRes.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            partitionFunctionListRes.Replace("<!--HREF_TABLES-->", HtmlHelper.MakeOptionalHref("tables.htm",
                "Tables", options));
            partitionFunctionListRes.Replace("<!--HREF_PARTITIONSCHEMES-->", HtmlHelper.MakeOptionalHref(
                "partitionschemes.htm", "Partition schemes", options));
            partitionFunctionListRes.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref(
                "dboverview.htm", "Database overview", options));
            // The TOC root is created after all function entries have been added in the loop.
            toc.MakeRoot("Partition functions", "2005Partition Functions",
                files.GetDbUrl("partitionfunctions.htm"), ObjectType.PartitionFunction);

            partitionFunctionListRes.Replace("<!--ROW_LIST-->", desc);
            partitionFunctionListRes.Replace("<!--TOTAL_ROWS-->", count.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // SelectBlock gets the empty-list flag in every case. When ShowEmptySections is off,
            // an empty list also disables the block, so zero functions produce a page without that
            // section.
            HtmlHelper.SelectBlock(partitionFunctionListRes, "PARTITIONFUNCTIONS", count == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(partitionFunctionListRes, "PARTITIONFUNCTIONS", count == 0);
            }
            TopBottomContent topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName, 
                Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.PartitionFunction),
                string.Empty, string.Empty);
            // The list page goes to the database-level path, with no object name in its header.
            files.WriteResultFile(files.GetDbPath("partitionfunctions.htm"), partitionFunctionListRes.ToString(), topBottomContent);

            Logger.Info("Documenting PartitionFunctionCollection finished successfully.");
        }
        
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }
    }
}
