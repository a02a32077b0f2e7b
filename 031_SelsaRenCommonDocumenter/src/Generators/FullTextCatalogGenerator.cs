/*
 * Writes the documentation section for one fulltext catalog into a DocumentGenerator: a bookmarked
 * title, a description, an optional property table, dependencies, optional permissions and the SQL
 * script, in that order. The catalog comes in through the write-only FullTextCatalog setter before
 * Generate is called, so one instance can be reused for many catalogs. Which optional parts appear
 * is looked up in the database object options under DictKey, which is built from the current
 * catalog and the context, so it changes whenever a new catalog is assigned.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Class for generating fulltext catalog documentation
    /// </summary>
    internal class FullTextCatalogGenerator : ObjectGenerator
    {
        /// <summary>
        /// Fulltext catalog
        /// </summary>
        private SqlFulltextCatalog m_fullTextCatalog;


        /// <summary>
        /// Key in database objects option dictionary
        /// </summary>
        internal string DictKey => DictKeyProvider.GetObjectKey(ObjectType.FullTextCatalog, m_fullTextCatalog, Context);

        /// <summary>
        /// Set fulltext catalog
        /// </summary>
        public SqlFulltextCatalog FullTextCatalog
        {
            // Generate and DictKey both read this field, so it must be assigned before each
            // Generate call; assigning another catalog redirects every later section and option
            // lookup to it.
            set { m_fullTextCatalog = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        public FullTextCatalogGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }


        /// <summary>
        /// Pairs each permission name with the caption shown for it in the permissions section; the
        /// two-word captions break onto two lines at \r\n. Being static readonly, one array is
        /// shared by all instances.
        /// </summary>
        readonly static PermissionDescription[] s_permissionDescriptions = new PermissionDescription[]
            {
                new PermissionDescription("ALTER", "Alter"),
                new PermissionDescription("CONTROL", "Control"),
                new PermissionDescription("REFERENCES", "DRI"),
                new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
                new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
            };

        /// <summary>
        /// Generate documentation for fulltext catalog
        /// </summary>
        /// <param name="generator">Document generator</param>
        internal override void Generate(DocumentGenerator generator)
        {
            #region Bookmark + title
            // The bookmark spans only the title, so StartBookmark and EndBookmark are paired
            // around that single call.
            generator.StartBookmark(Context, m_fullTextCatalog);
            GenerateTitle(generator, m_fullTextCatalog, "Fulltext catalog",
                          GeneralHelper.GetFullObjectName(Database, m_fullTextCatalog, generator.Options));
            generator.EndBookmark();
            #endregion

            #region Description
            // The description call itself is unconditional; the ExtendedProperties option is only
            // passed through as a flag rather than used to skip the section.
            GenerateDescription(generator, m_fullTextCatalog,
                                generator.Options.DbOptions.
                                    DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));
            #endregion

            #region Properties

            // The Properties option gates the whole table, including its secondary header line.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Fulltext catalog properties ");
                var tableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                string columnOwner = Resources.COLUMN_OWNER;
                
                // On SQL 2005 compatible databases the owner is a link and the two flags are
                // Yes/No columns; otherwise the same four captions are kept with a not-available
                // value. Either way the table has the same six columns in the same order, four
                // from this branch plus Path and ID.
                if (Context.Database.IsSql2005Compatible)
                {
                    tableDescription.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
                                                     DelegateHelper.GetOwnerObject,
                                                     columnOwner));

                    tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                                                     DelegateHelper.GetIsDefaultFullTextCatalog,
                                                     "Is default"));

                    tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                                                     DelegateHelper.GetIsSensitiveFullTextCatalog,
                                                     "Is accent sensitive"));

                    tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                                                     DelegateHelper.GetFilegroupNameFullTextCatalog,
                                                     "File group"));
                }
                else
                {
                    tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                                                     DelegateHelper.GetNotAvailable,
                                                     columnOwner));

                    tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                                                     DelegateHelper.GetNotAvailable,
                                                     "Is default"));

                    tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                                                     DelegateHelper.GetNotAvailable,
                                                     "Is accent sensitive"));

                    tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                                                     DelegateHelper.GetNotAvailable,
                                                     "File group"));
                }
                
                // Path and ID are added after the branch, so they appear whatever the
                // compatibility level.
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                                                 DelegateHelper.GetPathFullTextCatalog,
                                                 "Path"));
                
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                                                 DelegateHelper.GetId,
                                                 Resources.COLUMN_ID));

                // Renders the assembled columns as a property table for the single current
                // catalog.
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, m_fullTextCatalog, tableDescription);
            }

            // Sits outside the Properties check, so progress advances once for every catalog even
            // when the table is skipped.
            generator.SetPartialProgressInc();

            #endregion

            // Dependencies and, below, the SQL script are written unconditionally; among these
            // later sections only permissions depend on an option.
            GenerateDependencies(generator, m_fullTextCatalog);

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
            {
                GenerateObjectPermissions(generator, m_fullTextCatalog, s_permissionDescriptions);
            }

            #region Source code

            GenerateSqlScript(generator, m_fullTextCatalog);

            #endregion
        }

    }
}
