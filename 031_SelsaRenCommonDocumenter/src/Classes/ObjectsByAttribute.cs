/*
 * Builds the HTML index pages that group a documented database's objects by filegroup, by owner or
 * schema, by partition scheme and by object type, plus the list pages for filegroups, owners and
 * partition schemes. Each index page fills a shared template by string replacement. It counts the
 * children of matching table-of-contents nodes per object type and asks that type's collection to
 * write the detail page, then links it. It then shows or hides template blocks by analyzability,
 * compatibility level and the empty-node option, writes the file and returns its URL. The list
 * methods call the matching index method for every child node first, so each child's File is set
 * before its row is linked. All methods share only the file helper and options given to the
 * constructor, and they set File on nodes of the ChmTocNode tree they receive.
 */
using System.Text;
using System.Globalization;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

using SelsaRen.Common.Db;

using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.Helpers;

using Debug = SelsaRen.Common.Logging.Logger;
using SelsaRen.Common.Logging;
using System;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Holds no state beyond the two readonly references from the constructor, so one instance can
    /// build pages for several tree nodes in turn; every Make method writes one file and returns
    /// its URL.
    /// </summary>
    internal class ObjectsByAttribute
    {
        /// <summary>
        /// Both arguments are kept as given and used by every page method: files resolves relative
        /// names to output paths and URLs and writes the results, and options drives image
        /// directories, optional links and whether empty nodes are shown.
        /// </summary>
        public ObjectsByAttribute(DocFiles files, Classes.Options.DocOptions options) { m_files = files; m_options = options; }
        /// <summary>
        /// Builds the index page for one filegroup node: tree is the filegroup, and each of its
        /// children is expected to be named after an object type's plural and to hold that type's
        /// objects as its own children. Returns the URL of the written page, which MakePageEnumFgs
        /// stores as the node's File.
        /// </summary>
        public string MakePageByFg(ChmTocNode tree, BaseDocDatabase db)
        {
            // The filegroup, owner and partition scheme pages share this template; only the blocks
            // filled, the counts, the title and the file tag differ.
            StringBuilder sBulid = new StringBuilder(Templates.Instance["db_object_index_by.htm"]);

            sBulid.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sBulid.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));

            // Counts per object type; keys exist only for types whose collection is grouped by
            // filegroup, so a read for any other type would throw, which is why every later read
            // sits behind the same GroupedByFg test. Each collection is cast to IGroupedCollection
            // and used without a null check, so every collection has to implement it.
            SortedList<ObjectType, int> objStatistics = new SortedList<ObjectType, int>();

            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                if ((db.ObjectCollections[type] as IGroupedCollection).GroupedByFg)
                {
                    objStatistics.Add(type, 0);
                }
            }
            // Matches each child node against the type plurals with an exact, case-sensitive
            // comparison; the break stops at the first matching type, so one child feeds at most
            // one type. Types with no matching child keep a count of 0, and their link placeholder
            // stays in the page as an HTML comment.
            IDictionaryEnumerator child_pair = tree.Childs.GetEnumerator();
            while (child_pair.MoveNext())
            {
                ChmTocNode child = child_pair.Value as ChmTocNode;
                foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
                {
                    if (((db.ObjectCollections[type] as IGroupedCollection).GroupedByFg) && (child.Name == SqlObjectUtil.GetObjectTypeStringPlural(type)))
                    {
                        // The count is the number of the child's own children, one per object of
                        // that type.
                        objStatistics[type] = child.Childs.Count;
                        // The collection writes the type-specific listing for this filegroup and
                        // returns a relative file name; the child's File gets its URL so the table
                        // of contents links to it, and the template gets a link built from the
                        // same name.
                        string file = (db.ObjectCollections[type] as IGroupedCollection).PageByFileGroup(child, tree.Name, m_options, m_files);
                        child.File = m_files.GetDbUrl(file);
                        // Placeholder names are the plural in upper case with spaces removed, so a
                        // plural such as 'Foo Bars' gives '<!--FOOBARS-->'; the same rule produces
                        // the block names and the TOTAL_ tokens below, so the template must use
                        // that spelling.
                        string replace_name = @"<!--" + SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty) + @"-->";
                        sBulid.Replace(replace_name, HtmlHelper.MakeHref(file, child.Name));
                        break;
                    }

                }
            }
            // True when at least one filegroup-grouped type is analyzable and supported at the
            // documenting compatibility level; it decides whether the totals block is handled type
            // by type or as a whole.
            bool isAnalyzableTypeAny = false;
            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                if ((db.Objects.IsAnalyzableType[type])
                && (db.ObjectCollections[type].StartCompatibility <= db.DocumentingCompatibilityLevel)
                && ((db.ObjectCollections[type] as IGroupedCollection).GroupedByFg))
                {
                    isAnalyzableTypeAny = true;
                    break;
                }
            }
            // Three outcomes: with a qualifying type, the block is selected with false and each
            // type row is disabled or kept; without one and with empty nodes hidden, the whole
            // block is disabled; without one but with empty nodes shown, the block is selected
            // with true instead.
            if (isAnalyzableTypeAny)
            {
                HtmlHelper.SelectBlock(sBulid, "TOTAL_OBJECTS", false);
                foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
                {
                     IGroupedCollection p_trs_db_object = db.ObjectCollections[type] as IGroupedCollection;

                    // Types not grouped by filegroup stay disabled and never reach objStatistics.
                    // A grouped type is disabled when it is not analyzable, when its collection
                    // starts at a higher compatibility level than the one being documented, or
                    // when it has zero objects while ShowEmptyNodes is off; a count of 0 therefore
                    // hides the row only when that option is false.
                    bool isDisable = true;
                    if (p_trs_db_object.GroupedByFg)
                    {
                        isDisable = !db.Objects.IsAnalyzableType[type] || db.ObjectCollections[type].StartCompatibility > db.DocumentingCompatibilityLevel ||
                            (!m_options.ShowEmptyNodes && objStatistics[type] == 0);
                    }
                    HtmlHelper.DisableBlock(sBulid, SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty), isDisable);   
                }
            }
            else if (!m_options.ShowEmptyNodes)
            {
                HtmlHelper.DisableBlock(sBulid, "TOTAL_OBJECTS", true);
            }
            else
            {
                HtmlHelper.SelectBlock(sBulid, "TOTAL_OBJECTS", true);
            }

            // Totals are filled after the links; '<!--X-->' cannot occur inside '<!--TOTAL_X-->'
            // because there '<!--' is followed by 'TOTAL_', so the two kinds of replacement do not
            // interfere.
            string title = string.Format(CultureInfo.CurrentCulture, "Objects Stored by Filegroup '{0}'", tree.Name);
            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                if ((db.ObjectCollections[type] as IGroupedCollection).GroupedByFg)
                {
                    string replace_valField = "<!--TOTAL_" + SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty) + @"-->";
                    sBulid.Replace(replace_valField, objStatistics[type].ToString(CultureInfo.CurrentCulture));
                }
            }

            // Final substitutions: database name, title and the overview link, which goes through
            // MakeOptionalHref together with the options.
            sBulid.Replace("<!--DBNAME-->", db.DatabaseInfo.DatabaseName);
            sBulid.Replace("<!--TITLE-->", title);
            sBulid.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", m_options));

            // The page name comes from the template name, the filegroup name and the 'fg' tag; the
            // URL must be taken from the relative name before the variable is overwritten with the
            // output path.
            string file_path = Objects.Utilities.GetFileName("db_object_index.htm", tree.Name, @"fg");
            string file_url = m_files.GetDbUrl(file_path);
            file_path = m_files.GetDbPath(file_path);
            // The header and footer content carries the server and database names; the other three
            // parts are empty.
            m_files.WriteResultFile(file_path, sBulid.ToString(), new TopBottomContent(db.DatabaseInfo.ServerName,
                db.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty));

            return file_url;
        }

        /// <summary>
        /// Same flow as the filegroup page, but for an owner or schema node: types are filtered by
        /// IsSchemaBased, child names match the plurals ignoring case, and each collection writes
        /// its page through PageByOwner.
        /// </summary>
        public string MakePageByOwner(ChmTocNode tree, BaseDocDatabase db)
        {
            StringBuilder sBulid = new StringBuilder(Templates.Instance["db_object_index_by.htm"]);

            sBulid.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sBulid.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));

            // Keys exist only for schema-based types, so the reads below stay behind the
            // IsSchemaBased test.
            SortedList<ObjectType, int> objStatistics = new SortedList<ObjectType, int>();

            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                if ((db.ObjectCollections[type] as IGroupedCollection).IsSchemaBased)
                {
                    objStatistics.Add(type, 0);
                }
            }
            IDictionaryEnumerator child_pair = tree.Childs.GetEnumerator();
            while (child_pair.MoveNext())
            {
                ChmTocNode child = child_pair.Value as ChmTocNode;
                foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
                {
                    // Ordinal case-insensitive match here, unlike the exact match used for
                    // filegroups and partition schemes.
                    if (((db.ObjectCollections[type] as IGroupedCollection).IsSchemaBased) &&
                        string.Compare(child.Name, SqlObjectUtil.GetObjectTypeStringPlural(type), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        objStatistics[type] = child.Childs.Count;
                        string file = (db.ObjectCollections[type] as IGroupedCollection).PageByOwner(child, tree.Name, m_options, m_files);
                        child.File = m_files.GetDbUrl(file);
                        string replace_name = @"<!--" + SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty) + @"-->";
                        sBulid.Replace(replace_name, HtmlHelper.MakeHref(file, child.Name));
                        break;
                    }

                }
            }
            bool isAnalyzableTypeAny = false;
            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                if ((db.Objects.IsAnalyzableType[type])
                && (db.ObjectCollections[type].StartCompatibility <= db.DocumentingCompatibilityLevel)
                && ((db.ObjectCollections[type] as IGroupedCollection).IsSchemaBased))
                {
                    isAnalyzableTypeAny = true;
                    break;
                }
            }
            if (isAnalyzableTypeAny)
            {
                HtmlHelper.SelectBlock(sBulid, "TOTAL_OBJECTS", false);
                foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
                {
                    IGroupedCollection p_trs_db_object = db.ObjectCollections[type] as IGroupedCollection;

                    bool isDisable = true;
                    if (p_trs_db_object.IsSchemaBased)
                    {
                        // Same disable rule as the filegroup page, keyed on IsSchemaBased.
                        isDisable = !db.Objects.IsAnalyzableType[type] || db.ObjectCollections[type].StartCompatibility > db.DocumentingCompatibilityLevel ||
                            (!m_options.ShowEmptyNodes && objStatistics[type] == 0);
                    }

                    HtmlHelper.DisableBlock(sBulid, SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty), isDisable);
                }
            }
            else if (!m_options.ShowEmptyNodes)
            {
                HtmlHelper.DisableBlock(sBulid, "TOTAL_OBJECTS", true);
            }
            else
            {
                HtmlHelper.SelectBlock(sBulid, "TOTAL_OBJECTS", true);
            }

            // Levels above Sql80, and Azure, are titled as a schema; lower levels as an owner, the
            // same test the owner list page uses for its rows and heading.
            string title;
            if (db.DocumentingCompatibilityLevel > Controls.Classes.SqlVersion.Sql80 || 
                db.DocumentingCompatibilityLevel == Controls.Classes.SqlVersion.SqlAzure)
            {
                title = string.Format(CultureInfo.CurrentCulture, "Schema: '{0}'", tree.Name);
            }
            else
            {
                title = string.Format(CultureInfo.CurrentCulture, "Objects Owned by '{0}'", tree.Name);
            }
            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                if ((db.ObjectCollections[type] as IGroupedCollection).IsSchemaBased)
                {
                    string replace_valField = "<!--TOTAL_" + SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty) + @"-->";
                    sBulid.Replace(replace_valField, objStatistics[type].ToString(CultureInfo.CurrentCulture));
                }
            }

            sBulid.Replace("<!--DBNAME-->", db.DatabaseInfo.DatabaseName);
            sBulid.Replace("<!--TITLE-->", title);
            sBulid = sBulid.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", m_options));

            // Same URL-before-path order as the filegroup page, with the 'owner' tag.
            string fileName = Objects.Utilities.GetFileName("db_object_index.htm", tree.Name, @"owner");
            string file_url = m_files.GetDbUrl(fileName);
            fileName = m_files.GetDbPath(fileName);
            m_files.WriteResultFile(fileName, sBulid.ToString(), new TopBottomContent(db.DatabaseInfo.ServerName, 
                db.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty));

            return file_url;
        }

        /// <summary>
        /// Partition scheme version of the same flow: types are filtered by GroupedByPs, names are
        /// matched exactly, detail pages are written by PageByPartitionScheme, and the title names
        /// the scheme.
        /// </summary>
        public string MakePageByPs(ChmTocNode tree, BaseDocDatabase db)
        {
            StringBuilder sBulid = new StringBuilder(Templates.Instance["db_object_index_by.htm"]);

            sBulid.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sBulid.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));

            // Keys exist only for types grouped by partition scheme; later reads stay behind the
            // GroupedByPs test.
            SortedList<ObjectType, int> objStatistics = new SortedList<ObjectType, int>();

            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                if ((db.ObjectCollections[type] as IGroupedCollection).GroupedByPs)
                {
                    objStatistics.Add(type, 0);
                }
            }
            IDictionaryEnumerator child_pair = tree.Childs.GetEnumerator();
            while (child_pair.MoveNext())
            {
                ChmTocNode child = child_pair.Value as ChmTocNode;
                foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
                {
                    // Exact, case-sensitive name match, as for filegroups; the break keeps one
                    // child to one type.
                    if (((db.ObjectCollections[type] as IGroupedCollection).GroupedByPs) && (child.Name == SqlObjectUtil.GetObjectTypeStringPlural(type)))
                    {
                        objStatistics[type] = child.Childs.Count;
                        string file = (db.ObjectCollections[type] as IGroupedCollection).PageByPartitionScheme(child, tree.Name, m_options, m_files);
                        child.File = m_files.GetDbUrl(file);
                        string replace_name = @"<!--" + SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty) + @"-->";
                        sBulid.Replace(replace_name, HtmlHelper.MakeHref(file, child.Name));
                        break;
                    }

                }
            }
            bool isAnalyzableTypeAny = false;
            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                if ((db.Objects.IsAnalyzableType[type])
                && (db.ObjectCollections[type].StartCompatibility <= db.DocumentingCompatibilityLevel)
                && ((db.ObjectCollections[type] as IGroupedCollection).GroupedByPs))
                {
                    isAnalyzableTypeAny = true;
                    break;
                }
            }
            if (isAnalyzableTypeAny)
            {
                HtmlHelper.SelectBlock(sBulid, "TOTAL_OBJECTS", false);
                foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
                {
                    IGroupedCollection p_trs_db_object = db.ObjectCollections[type] as IGroupedCollection;

                    bool isDisable = true;
                    if (p_trs_db_object.GroupedByPs)
                    {
                        // Same disable rule as the other grouped pages, keyed on GroupedByPs.
                        isDisable = !db.Objects.IsAnalyzableType[type] || db.ObjectCollections[type].StartCompatibility > db.DocumentingCompatibilityLevel ||
                            (!m_options.ShowEmptyNodes && objStatistics[type] == 0);
                    }
                    HtmlHelper.DisableBlock(sBulid, SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty), isDisable);
                }
            }
            else if (!m_options.ShowEmptyNodes)
            {
                HtmlHelper.DisableBlock(sBulid, "TOTAL_OBJECTS", true);
            }
            else
            {
                HtmlHelper.SelectBlock(sBulid, "TOTAL_OBJECTS", true);
            }

            string title = string.Format(CultureInfo.CurrentCulture, "Partition Scheme '{0}'", tree.Name);
            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                if ((db.ObjectCollections[type] as IGroupedCollection).GroupedByPs)
                {
                    string replace_valField = "<!--TOTAL_" + SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty) + @"-->";
                    sBulid.Replace(replace_valField, objStatistics[type].ToString(CultureInfo.CurrentCulture));
                }
            }

            sBulid.Replace("<!--DBNAME-->", db.DatabaseInfo.DatabaseName);
            sBulid.Replace("<!--TITLE-->", title);
            sBulid.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", m_options));

            // The 'ps' tag; the URL is taken before the name is replaced by the output path.
            string file_path = Objects.Utilities.GetFileName("db_object_index.htm", tree.Name, @"ps");
            string file_url = m_files.GetDbUrl(file_path);
            file_path = m_files.GetDbPath(file_path);
            m_files.WriteResultFile(file_path, sBulid.ToString(), new TopBottomContent(db.DatabaseInfo.ServerName,
                db.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty));

            return file_url;
        }

        /// <summary>
        /// Builds the database-wide index by object type from a different template: every type gets
        /// a count, and the page has two blocks, TOTAL_OBJECTS1 for the Sql2000ObjectTypes list and
        /// TOTAL_OBJECTS2 for Sql2005ObjectTypes, each shown or hidden by the same rules as the
        /// grouped pages.
        /// </summary>
        public string MakePageByType(ChmTocNode tree, BaseDocDatabase db)
        {
            StringBuilder sBulid = new StringBuilder(Templates.Instance["db_object_index.htm"]);

            sBulid.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sBulid.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));

            // Unlike the grouped pages, every type has a key, so the reads below need no grouping
            // test.
            SortedList<ObjectType, int> objStatistics = new SortedList<ObjectType, int>();

            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                objStatistics.Add(type, 0);
            }
            IDictionaryEnumerator child_pair = tree.Childs.GetEnumerator();
            while (child_pair.MoveNext())
            {
                ChmTocNode child = child_pair.Value as ChmTocNode;
                foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
                {
                    // Names are compared in invariant upper case and there is no break, so a child
                    // whose name matched several type plurals would set each of them.
                    if (child.Name.ToUpperInvariant() == SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpperInvariant())
                    {
                        // The table node's first child may be a 'table statistics' entry rather
                        // than a table; when the first entry in the child collection's order has
                        // that name, ignoring case, it is left out, so 5 children with that first
                        // entry count as 4 tables.
                        if (type == ObjectType.Table)
                        {
                            if (child.Childs.Count > 0)
                            {
                                // Any exception while reading the first child, such as it not
                                // being a ChmTocNode or having a null name, falls back to counting
                                // all children.
                                try
                                {
                                    if (((ChmTocNode)child.Childs.GetByIndex(0)).Name.ToLower(CultureInfo.CurrentCulture) == "table statistics")
                                    {
                                        objStatistics[type] = child.Childs.Count - 1;
                                    }
                                    else
                                    {
                                        objStatistics[type] = child.Childs.Count;
                                    }
                                }
                                catch (Exception)
                                {
                                    objStatistics[type] = child.Childs.Count;
                                }
                            }
                            else
                            {
                                objStatistics[type] = child.Childs.Count;
                            }
                        }
                        else
                        {
                            objStatistics[type] = child.Childs.Count;
                        }
                    }
                }
            }
            // Any analyzable type from the first list that is supported at the documenting level
            // makes the first block show per-type rows; otherwise the block follows the
            // ShowEmptyNodes rule as in the grouped pages.
            bool isAnalizableTypeLow = false;
            foreach (ObjectType type in SqlObjectUtil.Sql2000ObjectTypes)
            {
                if ((db.Objects.IsAnalyzableType[type])
                && (db.ObjectCollections[type].StartCompatibility <= db.DocumentingCompatibilityLevel))
                {
                    isAnalizableTypeLow = true;
                    break;
                }
            }
            if (isAnalizableTypeLow)
            {
                HtmlHelper.SelectBlock(sBulid, "TOTAL_OBJECTS1", false);
                foreach (ObjectType type in SqlObjectUtil.Sql2000ObjectTypes)
                {
                    // Same disable rule as the grouped pages; every type has a key here, so
                    // objStatistics can be read directly.
                    bool isDisable = !db.Objects.IsAnalyzableType[type] || db.ObjectCollections[type].StartCompatibility > db.DocumentingCompatibilityLevel ||
                        (!m_options.ShowEmptyNodes && objStatistics[type] == 0);
                    HtmlHelper.DisableBlock(sBulid, SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty), isDisable);
                }
            }
            else if (!m_options.ShowEmptyNodes)
            {
                HtmlHelper.DisableBlock(sBulid, "TOTAL_OBJECTS1", true);
            }
            else
            {
                HtmlHelper.SelectBlock(sBulid, "TOTAL_OBJECTS1", true);
            }
            // The second block, for the other type list, is decided the same way.
            bool isAnalizableTypeHight = false;
            foreach (ObjectType type in SqlObjectUtil.Sql2005ObjectTypes)
            {
                if ((db.Objects.IsAnalyzableType[type])
                && (db.ObjectCollections[type].StartCompatibility <= db.DocumentingCompatibilityLevel))
                {
                    isAnalizableTypeHight = true;
                    break;
                }
            }
            if (isAnalizableTypeHight)
            {
                HtmlHelper.SelectBlock(sBulid, "TOTAL_OBJECTS2", false);
                foreach (ObjectType type in SqlObjectUtil.Sql2005ObjectTypes)
                {
                    bool isDisable = !db.Objects.IsAnalyzableType[type] || db.ObjectCollections[type].StartCompatibility > db.DocumentingCompatibilityLevel ||
                        (!m_options.ShowEmptyNodes && objStatistics[type] == 0);
                    HtmlHelper.DisableBlock(sBulid, SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty), isDisable);
                }
            }
            else if (!m_options.ShowEmptyNodes)
            {
                HtmlHelper.DisableBlock(sBulid, "TOTAL_OBJECTS2", true);
            }
            else
            {
                HtmlHelper.SelectBlock(sBulid, "TOTAL_OBJECTS2", true);
            }

            // Below Sql90 and not Azure, the second block is disabled regardless of the decision
            // above, and no connection is opened.
            if (db.DocumentingCompatibilityLevel < Controls.Classes.SqlVersion.Sql90 && 
                db.DocumentingCompatibilityLevel != Controls.Classes.SqlVersion.SqlAzure)
            {
                HtmlHelper.DisableBlock(sBulid, "TOTAL_OBJECTS2", true);
            }
            else
            {
                // A live database is connected under the shared DbMutex lock before IsSQLAzure is
                // read below; a failed connect is logged and swallowed, and the title choice still
                // runs.
                if (db is LiveDatabase)
                {
                    try
                    {
                        lock (DbMutex.Mutex)
                        {
                            db.DatabaseObject.Connect();
                        }
                    }
					catch (Exception exc)
					{
                        Debug.Exception(exc);
					}
                }
                // Azure replaces the whole 'SQL Server' phrase with the Azure label; other levels
                // put a year after 'SQL Server' by range. Levels from Sql140 up, and levels from
                // Sql120 to below Sql140 when IsSQLAzure is true, all reach the final '2017'
                // branch.
                if (db.DocumentingCompatibilityLevel == Controls.Classes.SqlVersion.SqlAzure)
                {
                    sBulid.Replace(@"SQL Server <!--SECONDARY_OBJECT_TITLE-->", GuiStrings.SQLAzure);
                }
                else if ((db.DocumentingCompatibilityLevel >= Controls.Classes.SqlVersion.Sql90) &&
                    (db.DocumentingCompatibilityLevel < Controls.Classes.SqlVersion.Sql100))
                {
                    sBulid.Replace(@"<!--SECONDARY_OBJECT_TITLE-->", @"2005");
                }
                else if ((db.DocumentingCompatibilityLevel >= Controls.Classes.SqlVersion.Sql100) &&
                    (db.DocumentingCompatibilityLevel < Controls.Classes.SqlVersion.Sql110))
                {
                    sBulid.Replace(@"<!--SECONDARY_OBJECT_TITLE-->", @"2008");
                }
                else if ((db.DocumentingCompatibilityLevel >= Controls.Classes.SqlVersion.Sql110) &&
                    (db.DocumentingCompatibilityLevel < Controls.Classes.SqlVersion.Sql120))
                {
                    sBulid.Replace(@"<!--SECONDARY_OBJECT_TITLE-->", @"2012");
                }
                else if (db.DocumentingCompatibilityLevel >= Controls.Classes.SqlVersion.Sql120 &&
                    db.DocumentingCompatibilityLevel < Controls.Classes.SqlVersion.Sql130 && 
                    !db.DatabaseObject.IsSQLAzure)
                {
                    sBulid.Replace(@"<!--SECONDARY_OBJECT_TITLE-->", @"2014");
                }
                else if (db.DocumentingCompatibilityLevel >= Controls.Classes.SqlVersion.Sql130 && 
                    db.DocumentingCompatibilityLevel < Controls.Classes.SqlVersion.Sql140 && 
                    !db.DatabaseObject.IsSQLAzure)
                {
                    sBulid.Replace(@"<!--SECONDARY_OBJECT_TITLE-->", @"2016");
                }
                else
                {
                    sBulid.Replace(@"<!--SECONDARY_OBJECT_TITLE-->", @"2017");
                }

                // Closes, under the same lock, the connection opened above for live databases.
                if (db is LiveDatabase)
                {
                    lock (DbMutex.Mutex)
                    {
                        db.DatabaseObject.CloseConnection();
                    }
                }
            }

            string title = @"Database Object Index";
            // Every type has a key, so every TOTAL_ token is filled, including 0 for types with no
            // node.
            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                string replace_valField = "<!--TOTAL_" + SqlObjectUtil.GetObjectTypeStringPlural(type).ToUpper(CultureInfo.CurrentCulture).Replace(" ", string.Empty) + @"-->";
                sBulid.Replace(replace_valField, objStatistics[type].ToString(CultureInfo.CurrentCulture));
            }

            sBulid.Replace("<!--DBNAME-->", db.DatabaseInfo.DatabaseName);
            sBulid.Replace("<!--TITLE-->", title);
            sBulid = sBulid.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", m_options));

            // The 'type' tag; as elsewhere, the URL comes from the relative name before it becomes
            // the output path.
            string file_path = Objects.Utilities.GetFileName("db_object_index.htm", tree.Name, @"type");
            string file_url = m_files.GetDbUrl(file_path);
            file_path = m_files.GetDbPath(file_path);
            m_files.WriteResultFile(file_path, sBulid.ToString(), new TopBottomContent(db.DatabaseInfo.ServerName, 
                db.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty));

            return file_url;
        }

        /// <summary>
        /// Lists every filegroup: for each child it first builds that filegroup's index page, which
        /// also sets File on the type nodes beneath it, stores the URL on the child, then adds a
        /// one-cell row linking to it. Rows follow the enumeration order of tree.Childs.
        /// </summary>
        public string MakePageEnumFgs(ChmTocNode tree, BaseDocDatabase db)
        {
            StringBuilder sBulid = new StringBuilder();
            IDictionaryEnumerator child_pair = tree.Childs.GetEnumerator();
            while (child_pair.MoveNext())
            {
                ChmTocNode child = child_pair.Value as ChmTocNode;
                child.File = this.MakePageByFg(child, db);
                // Enter and Leave bracket GetNestedPath, so the link path is resolved inside that
                // HtmlFilesRelations context; each Enter is paired with its Leave.
                HtmlFilesRelations.Instance.Enter();
                sBulid.Append(HtmlHelper.MakeRow(new string[] { HtmlHelper.MakeOptionalHref(HtmlFilesRelations.Instance.GetNestedPath(child.File), child.Name, m_options) }));
                HtmlFilesRelations.Instance.Leave();
            }

            // Rows are collected first and inserted at CONTENT last; the page always goes to the
            // fixed name db_enum_fg.htm, so a second call writes over it.
            StringBuilder html = new StringBuilder(Templates.Instance["db_enum_fg.htm"]);
            html.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            html.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            html.Replace("<!--FILEGROUP-->", "FileGroup");
            html.Replace("<!--DBNAME-->", db.DatabaseInfo.DatabaseName);
            html.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", m_options));
            html.Replace("<!--CONTENT-->", sBulid.ToString());

            string file_path = m_files.GetDbPath("db_enum_fg.htm");
            m_files.WriteResultFile(file_path, html.ToString(), new TopBottomContent(db.DatabaseInfo.ServerName, 
                db.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty));

            return m_files.GetDbUrl("db_enum_fg.htm");
        }

        /// <summary>
        /// Lists every owner or schema after building each one's index page through
        /// MakePageByOwner; each child yields one table row whose cells depend on the compatibility
        /// level.
        /// </summary>
        public string MakePageEnumOwners(ChmTocNode tree, BaseDocDatabase db)
        {
            StringBuilder sBulid = new StringBuilder();
            IDictionaryEnumerator child_pair = tree.Childs.GetEnumerator();
            while (child_pair.MoveNext())
            {
                ChmTocNode child = child_pair.Value as ChmTocNode;
                child.File = this.MakePageByOwner(child, db);
                HtmlFilesRelations.Instance.Enter();
                sBulid.Append(@"<tr>" + "\n");
                // Above Sql80, and on Azure, every child is a schema, giving a link cell and a
                // 'Schema' cell.
                if (db.DocumentingCompatibilityLevel > Controls.Classes.SqlVersion.Sql80 || 
                    db.DocumentingCompatibilityLevel == Controls.Classes.SqlVersion.SqlAzure)
                {
                    sBulid.Append(HtmlHelper.TableCell(
                        HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(child.File), child.Name)));
                    sBulid.Append(HtmlHelper.TableCell("Schema"));
                }
                else
                {
                    // At lower levels the role and user checks are independent: a name that is
                    // both yields four cells in one row, and a name that is neither yields an
                    // empty row.
                    if (db.IsRegularRole(child.Name))
                    {
                        sBulid.Append(HtmlHelper.TableCell(
                            HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(child.File), child.Name)));
                        sBulid.Append(HtmlHelper.TableCell("Role"));
                    }
                    if (db.IsRegularUser(child.Name))
                    {
                        sBulid.Append(HtmlHelper.TableCell(
                            HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(child.File), child.Name)));
                        sBulid.Append(HtmlHelper.TableCell("User"));
                    }
                }
                sBulid.Append(@"</tr>" + "\n");
                HtmlFilesRelations.Instance.Leave();
            }

            StringBuilder html = new StringBuilder(Templates.Instance["db_enum_owner.htm"]);
            html.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            html.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            // The heading follows the same level test as the rows: 'Schemas' or 'Owners'.
            html.Replace("<!--OWNERS-->", db.DocumentingCompatibilityLevel > Controls.Classes.SqlVersion.Sql80 || 
                db.DocumentingCompatibilityLevel == Controls.Classes.SqlVersion.SqlAzure ? "Schemas" : "Owners");
            html.Replace("<!--DBNAME-->", db.DatabaseInfo.DatabaseName);
            html.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", m_options));
            html.Replace("<!--CONTENT-->", sBulid.ToString());

            string file_path = m_files.GetDbPath("db_enum_owner.htm");
            m_files.WriteResultFile(file_path, html.ToString(), new TopBottomContent(db.DatabaseInfo.ServerName, 
                db.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty));

            return m_files.GetDbUrl("db_enum_owner.htm");
        }

        /// <summary>
        /// Lists every partition scheme after building each one's index page with MakePageByPs, in
        /// the same way as the filegroup list.
        /// </summary>
        public string MakePageEnumPss(ChmTocNode tree, BaseDocDatabase db)
        {
            StringBuilder sBulid = new StringBuilder();
            IDictionaryEnumerator child_pair = tree.Childs.GetEnumerator();
            while (child_pair.MoveNext())
            {
                ChmTocNode child = child_pair.Value as ChmTocNode;
                // The child's File is replaced with the URL returned by MakePageByPs before its
                // link is built from it.
                child.File = this.MakePageByPs(child, db);
                HtmlFilesRelations.Instance.Enter();
                sBulid.Append(HtmlHelper.MakeRow(new string[] { HtmlHelper.MakeOptionalHref(HtmlFilesRelations.Instance.GetNestedPath(child.File), child.Name, m_options) }));
                HtmlFilesRelations.Instance.Leave();
            }

            StringBuilder html = new StringBuilder(Templates.Instance["db_enum_ps.htm"]);
            html.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            html.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            // The partition scheme template reuses the FILEGROUP placeholder for its heading text.
            html.Replace("<!--FILEGROUP-->", "Partition Scheme");
            html.Replace("<!--DBNAME-->", db.DatabaseInfo.DatabaseName);
            html.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", 
                                                                "Database overview", m_options));
            html.Replace("<!--CONTENT-->", sBulid.ToString());

            string file_path = m_files.GetDbPath("db_enum_ps.htm");
            m_files.WriteResultFile(file_path, html.ToString(), new TopBottomContent(db.DatabaseInfo.ServerName,
                                                                                     db.DatabaseInfo.DatabaseName, 
                                                                                     string.Empty, string.Empty, string.Empty));

            return m_files.GetDbUrl("db_enum_ps.htm");
        }

        /// <summary>
        /// Output file helper: maps relative names to paths and URLs and writes the finished pages.
        /// </summary>
        private readonly DocFiles m_files;
        /// <summary>
        /// Documentation options read by every page method.
        /// </summary>
        private readonly Classes.Options.DocOptions m_options;
    }
}
