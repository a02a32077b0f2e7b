/*
 * Generates the HTML documentation for SQL Server partition schemes: one detail page per scheme
 * and a list page that links to them. The collection's Documenting visits the analyzable schemes
 * in name order. For each it builds a list row, calls the scheme's own Documenting to fill
 * partitionscheme.htm and write its page, and adds a TOC entry. A scheme page links to its
 * partition function and lists its filegroups in order. Which sections appear depends on per-type
 * options stored once in DbObjectOptionCollection under DictKey and read back through IsChecked.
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
    /// Documenting one partition scheme object, which is represented as one database-level
    /// object and described in partitionscheme.htm
    /// </summary>
    public class PartitionScheme : SqlDatabaseObject
    {
        /// <summary>
        /// Partition schemes supply no permission object set, so this always yields null.
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            get {return null;}
        }
        
        public PartitionScheme(BaseDocDatabase database, Scripting.SqlObject obj) : base(database, obj)
        {
            // Only the first scheme built for a DictKey fills the shared option list. Later
            // instances reuse that entry unchanged.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> options = new List<DbObjectOption>();
                DumpPartitionSchemeOptions pso = m_database.CommonOptions.DbOptions.PartitionSchemeOptions;
                DbObjectOption option;
                // All PartitionSchemeOptionTypes values are enumerated, but only
                // ExtendedProperties and Properties survive the switch. Others are nulled and
                // never added.
                foreach (PartitionSchemeOptionTypes type in Enum.GetValues(typeof(PartitionSchemeOptionTypes)))
                {
                    // The initial Checked value of true is replaced in both kept cases by the
                    // PartitionSchemeOptions settings.
                    option = new DbObjectOption() { Name = type.ToString(), Checked = true };
                    switch (type)
                    {
                        case PartitionSchemeOptionTypes.ExtendedProperties:
                            option.Checked = pso.ExtendedProperties;
                            option.Display = DocResources.GuiStrings.ExtendedProperties;
                            break;
                        case PartitionSchemeOptionTypes.Properties:
                            option.Checked = pso.Properties;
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
            // Obj is read as the 2005-style partition scheme for its PartitionFunction, Id and
            // FileGroupsList.
            Sql2005PartitionScheme ps = Obj as Sql2005PartitionScheme;
            StringBuilder buffer = new StringBuilder(Templates.Instance["partitionscheme.htm"]);
            string sUrl = Url;
            string sPath = Path;
            string res = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(PartitionSchemeOptionTypes.ExtendedProperties));
            // The extended-property text is placed before other substitutions, and it honors the
            // ExtendedProperties option.
            HtmlHelper.PrepareMainExtPropertyString(buffer, res, files, true);

            // The index gets the scheme entry, then child links to this page's anchors between
            // AddStartChild and AddLastChild. Each child is added only when its section is
            // enabled.
            index.AddElement(Name + " partition scheme", sUrl);
            index.AddStartChild();
            if (IsChecked(PartitionSchemeOptionTypes.Properties))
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
            // The partition function cell is a hyperlink resolved from the scripting object
            // through this database, not plain text.
            buffer.Replace("<!--PARTITIONFUNCTION-->", HtmlHelper.MakeObjectHrefByScriptingObject(ps.PartitionFunction,
                m_database, options.DbOptions.OptionalItems.ShowDefaultOwner));
            buffer.Replace("<!--ID-->", ps.Id.ToString(System.Globalization.CultureInfo.CurrentCulture));

            var filegroups = string.Empty;
            // FileGroupsList is split on commas, and each piece becomes one row numbered from 1 in
            // list order. For example, "FG1,FG2,FG3" gives rows (1, FG1), (2, FG2) and (3, FG3).
            // Pieces are used as they are, without trimming.
            var values = ps.FileGroupsList.Split(',');
            for (var i = 0; i < values.Length; i++)
            {
                filegroups += HtmlHelper.MakeRow(new []
                {
                    (i + 1).ToString(System.Globalization.CultureInfo.CurrentCulture),
                    values[i]
                });
            }
            buffer.Replace("<!--FILEGROUPS-->", filegroups);

            string deps = GetDependencies(files);
            buffer.Replace("<!--DEPENDENCIES-->", deps);
            ReplaceExtTemplate(buffer, options, files);
            // Dependencies and DDL are always computed and substituted. The DDL is colored as
            // T-SQL and then wrapped in a DDL block.
            buffer.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

            HtmlHelper.ReplaceExtParametersTemplate(buffer);

            // Blocks are disabled only after all substitutions. The extended-properties block
            // needs both the global and per-type switches, and custom tags are always hidden.
            HtmlHelper.DisableBlock(buffer, "PROPERTIES", !IsChecked(PartitionSchemeOptionTypes.Properties));
            HtmlHelper.DisableBlock(buffer, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(buffer, "EXTENDED_PROPERTIES",
                !options.DbOptions.ExtProperties || !IsChecked(PartitionSchemeOptionTypes.ExtendedProperties));
            HtmlHelper.DisableBlock(buffer, "CUSTOM_TAGS", true);
            // The filegroups block is hidden only when empty sections are not shown and no row
            // text was produced.
            HtmlHelper.DisableBlock(buffer, "FILEGROUPS",
                !options.ShowEmptySections && (filegroups.Length == 0));
            
            // The page is written to Path with a header and footer from the server, database, type
            // label and scheme name.
            files.WriteResultFile(sPath, buffer.ToString(), new TopBottomContent(Server,
                Database, SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name));
        }

        /// <summary>
        /// Check if provided option is enabled
        /// </summary>
        /// <param name="option">Partition scheme option</param>
        /// <returns>True if enabled</returns>
        private bool IsChecked(PartitionSchemeOptionTypes option) =>
            DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
    }

    /// <summary>
    /// Class for operations on collection of partition schemes
    /// </summary>
    public class PartitionSchemeCollection : ScriptingBaseCollection<PartitionScheme>
    {
        /// <summary>
        /// Partition schemes are not grouped by owner, scheme or filegroup. For that reason this
        /// and both Grouped flags are false, and the PageBy overrides return empty strings.
        /// </summary>
        public override bool IsSchemaBased
        {
            get { return false; }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(DocResources.strings.ReloadingPartittionSchemes); }
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(DocResources.strings.DocumentingPartittionSchemes); }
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
            get { return ObjectType.PartitionScheme; }
        }

        public override bool GroupedByPs
        {
            get { return false; }
        }

        public override bool GroupedByFg
        {
            get { return false; }
        }

        public PartitionSchemeCollection(BaseDocDatabase db)
            : base(db)
        {
        }


        /// <summary>
        /// Writes each analyzable scheme's page and TOC entry, then the TOC root and
        /// partitionschemes.htm. A user stop throws UserBrokenProcessException before the list page
        /// is written.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting PartitionSchemeCollection started.");

            string htmlRes;
            string desc = string.Empty;
            int count = 0;
            StringBuilder partitionSchemeListRes = new StringBuilder(Templates.Instance["partitionschemes.htm"]);

            // Total partial
            var partitionSchemes = this.Cast<PartitionScheme>();
            // Only Analyzable schemes are counted, so the progress total matches the number of
            // NextPartial calls in the loop.
            var partial = partitionSchemes.Count(ignored => ignored.Analyzable);
            status.InitPartial(partial);

            // Go through all partition schemes
            foreach (PartitionScheme partitionScheme in this.Cast<PartitionScheme>()
                .Where(ps => ps.Analyzable)
                .OrderBy(s1 => s1.Name))
            {
                // Update status
                status.NextPartial(false, SqlDatabaseObject.ObjectName(partitionScheme.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // The stop request is checked after each progress step, before that scheme's row
                // or page is produced.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                
                // A list row has two cells, the linked name and the extended-property text. That
                // row HTML is also handed to toc.AddObject.
                htmlRes = "<TR>\n";

                htmlRes += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(partitionScheme, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(partitionScheme.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
                string res = partitionScheme.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                htmlRes += HtmlHelper.TableCell(res);

                htmlRes += "</TR>\n";

                desc += htmlRes;

                //Documenting Database objects
                HtmlFilesRelations.Instance.Enter();
                // The scheme page is generated between Enter and Leave on the shared
                // HtmlFilesRelations instance.
                partitionScheme.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                // Updating TOC common root
                toc.AddObject(partitionScheme.Name, partitionScheme.Url, string.Empty,
                    string.Empty, string.Empty, ObjectType.PartitionScheme, htmlRes);
                // count ends as the number of rows and drives TOTAL_ROWS and the empty-list
                // handling below.
                ++count;
            }

            partitionSchemeListRes.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            partitionSchemeListRes.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            partitionSchemeListRes.Replace("<!--HREF_TABLES-->", HtmlHelper.MakeOptionalHref("tables.htm",
                "Tables", options));
            partitionSchemeListRes.Replace("<!--HREF_PARTITIONFUNCTION-->", HtmlHelper.MakeOptionalHref(
                "partitionfunctions.htm", "Partition functions", options));
            partitionSchemeListRes.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref(
                "dboverview.htm", "Database overview", options));
            // The TOC root is made only after every scheme entry has been added.
            toc.MakeRoot("Partition schemes", "2005Partition Schemes",
                files.GetDbUrl("partitionschemes.htm"), ObjectType.PartitionScheme);

            partitionSchemeListRes.Replace("<!--ROW_LIST-->", desc);
            partitionSchemeListRes.Replace("<!--TOTAL_ROWS-->", count.ToString(System.Globalization.CultureInfo.CurrentCulture));
            // SelectBlock always gets the empty-list flag. When ShowEmptySections is off, zero
            // schemes also disable the block.
            HtmlHelper.SelectBlock(partitionSchemeListRes, "PARTITIONSCHEMES", count == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(partitionSchemeListRes, "PARTITIONSCHEMES", count == 0);
            }
            TopBottomContent topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName,
                Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.PartitionScheme),
                string.Empty, string.Empty);
            // The list page is written under the database path with a header that names no single
            // object.
            files.WriteResultFile(files.GetDbPath("partitionschemes.htm"), partitionSchemeListRes.ToString(), topBottomContent);

            Logger.Info("Documenting PartitionSchemeCollection finished successfully.");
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
