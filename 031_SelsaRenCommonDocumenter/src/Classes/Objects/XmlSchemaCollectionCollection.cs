/*
 * Documents the XML schema collections of one database. `Documenting` writes a list page with one
 * row per analyzable collection, documents each collection's own page, and registers it in the
 * table of contents. The list is ordered by owner, then by name. The class groups these objects by
 * schema, not by file group or partition scheme, so `PageByOwner` writes a per-owner page while
 * the other two grouping overrides return an empty string. Progress is reported per collection,
 * and a stop request aborts the run with an exception.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class XmlSchemaCollectionCollection : ScriptingBaseCollection<XmlSchemas>
    {
        public XmlSchemaCollectionCollection(BaseDocDatabase db)
            : base(db)
        {
        }

        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(strings.DocumentingXMLSchemaCollections);
            }
        }

        /// <summary>
        /// No file-group grouping; `PageByFileGroup` accordingly writes nothing.
        /// </summary>
        public override bool GroupedByFg
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// No partition-scheme grouping, matching the empty `PageByPartitionScheme`.
        /// </summary>
        public override bool GroupedByPs
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Schema-based, so the owner-grouped page from `PageByOwner` is the grouping that applies.
        /// </summary>
        public override bool IsSchemaBased
        {
            get
            {
                return true;
            }
        }

        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(strings.ReloadingXMLSchemaCollections);
            }
        }

        /// <summary>
        /// Returns `SqlAzureV12` as the starting compatibility level for this object type.
        /// </summary>
        public override Controls.Classes.SqlVersion StartCompatibility
        {
            get
            {
                return Controls.Classes.SqlVersion.SqlAzureV12;
            }
        }

        public override ObjectType Type
        {
            get
            {
                return ObjectType.XMLSchemaCollection;
            }
        }

        public override void Documenting(
            DocOptions options,
            DocFiles files,
            StatusReporting status,
            ChmToc toc,
            ChmIndex index,
            Glossary glossary)
        {
            Logger.Info("Documenting XmlSchemaCollectionCollection started.");
            const string uri = "XmlSchemaCollections.htm";

            var helper = new StringBuilder(Templates.Instance[uri]);

            // Only analyzable collections are counted and listed. The partial progress range
            // equals that count, and each loop pass advances it once.
            var schemaList = this.Cast<XmlSchemas>().Where(schema => schema.Analyzable).ToList();
            int partialCount = schemaList.Count();
            status.InitPartial(partialCount);

            var rowList = string.Empty;
            int i = 0;

            // Ordering by owner, then name, fixes the row order on the list page and the order of
            // the TOC entries.
            foreach (XmlSchemas schema in schemaList.Where(schema => schema.Analyzable).OrderBy(s1 => s1.Owner).ThenBy(s1 => s1.Name))
            {
                // Progress shows the object name, formatted by the show-default-owner option,
                // before the stop check, so a stop takes effect before this collection is
                // documented.
                status.NextPartial(false, SqlDatabaseObject.ObjectName(schema.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                string row = "<TR>\n";

                row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(schema, options.DbOptions.OptionalItems.ShowDefaultOwner,
                                                                      SqlDatabaseObject.ObjectName(
                                                                          schema.Name,
                                                                          options.DbOptions.OptionalItems.ShowDefaultOwner)));
                // The second cell links to the schema page found by name in the database's schema
                // collection. This relies on `Obj` being a `Sql2005XmlSchemaCollection`.
                row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(
                    (schema.Obj as Sql2005XmlSchemaCollection).SchemaName,
                    ObjectType.Schema, Database.Objects, Database.ObjectCollections[ObjectType.Schema]));
                string extPropSql = schema.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                row += HtmlHelper.TableCell(extPropSql);
                row += "</TR>\n";

                rowList += row;

                // `Enter` and `Leave` bracket the collection's own page being written.
                HtmlFilesRelations.Instance.Enter();
                schema.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();
                // The TOC entry receives the same row HTML that was built for the list page.
                toc.AddObject(schema.Name, schema.Url, string.Empty, string.Empty, schema.Owner, ObjectType.XMLSchemaCollection, row);
                i++;
            }

            helper.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            helper.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            helper.Replace("<!--HREF_DBOVERVIEW-->",
                           HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview",
                                                       options));
            // The root node points at the database-level list page that is written below.
            toc.MakeRoot("XML schema collections", "2005XML Schema Collections",
                         files.GetDbUrl("XmlSchemaCollections.htm"), ObjectType.XMLSchemaCollection);

            helper.Replace("<!--ROW_LIST-->", rowList);
            // `i` counts documented collections. The total is written using the current culture,
            // e.g. "0" when none are analyzable.
            helper.Replace("<!--TOTAL_ROWS-->", i.ToString(CultureInfo.CurrentCulture));
            // The empty variant is selected when nothing was listed. When empty sections are
            // hidden, the same block is also disabled.
            HtmlHelper.SelectBlock(helper, "XMLSCHEMACOLLECTIONS", i == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(helper, "XMLSCHEMACOLLECTIONS", (i == 0));
            }

            var topBottom = new TopBottomContent(
                Database.DatabaseInfo.ServerName,
                Database.DatabaseInfo.DatabaseName,
                SqlObjectUtil.GetObjectTypeString(ObjectType.XMLSchemaCollection),
                string.Empty,
                string.Empty);

            // The file is written to the database-relative path of "XmlSchemaCollections.htm", the
            // same page the TOC root links to.
            files.WriteResultFile(files.GetDbPath(uri), helper.ToString(), topBottom);
            
            Logger.Info("Documenting XmlSchemaCollectionCollection finished successfully.");
        }

        /// <summary>
        /// Returns an empty name, so no file-group page is produced.
        /// </summary>
        public override string PageByFileGroup(ChmTocNode tree, string owner,
                                               DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds a per-owner list page from the same template, filling its table from the given
        /// TOC subtree. Returns the relative file name so the caller can link to it.
        /// </summary>
        public override string PageByOwner(
            ChmTocNode tree,
            string owner,
            DocOptions options,
            DocFiles files
            )
        {
            var helper = new StringBuilder(Templates.Instance["XmlSchemaCollections.htm"]);
            // The column header reads "Schema" or "Owner", depending on how the database groups
            // objects.
            helper.Replace("<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner");
            helper.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            helper.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            Utilities.MakeContentTable(helper, tree, "XMLSCHEMACOLLECTIONS");
            helper.Replace("<!--HREF_DBOVERVIEW-->",
                           HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
            // The file name is derived from the base page name, the owner and the "owner"
            // grouping, so each owner gets a separate file.
            string relativeName = Utilities.GetFileName("XmlSchemaCollections.htm", owner, "owner");
            string path = files.GetDbPath(relativeName);

            var topBottom = new TopBottomContent(
                Database.DatabaseInfo.ServerName,
                Database.DatabaseInfo.DatabaseName,
                string.Empty, 
                string.Empty,
                string.Empty);

            files.WriteResultFile(path, helper.ToString(), topBottom);
            return relativeName;
        }
        
        /// <summary>
        /// Returns an empty name, so no partition-scheme page is produced.
        /// </summary>
        public override string PageByPartitionScheme(
            ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }
    }
}
