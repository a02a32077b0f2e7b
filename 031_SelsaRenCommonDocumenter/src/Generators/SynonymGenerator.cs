using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    #region SynonymGenerator

    /// <summary>
    /// Supplies methods for generation of given synonym description
    /// </summary>
    internal class SynonymGenerator : ObjectGenerator
    {
        /// <summary>
        /// Order here is the column order of the synonym permissions table. Captions with CR LF
        /// wrap onto two header lines, and REFERENCES is captioned "DRI".
        /// </summary>
        private static readonly PermissionDescription[] permissionDescriptions = 
        {   
            new PermissionDescription("ALTER", "Alter"),
            new PermissionDescription("CONTROL", "Control"), 
            new PermissionDescription("DELETE", "Delete"),
            new PermissionDescription("EXECUTE", "Execute"), 
            new PermissionDescription("INSERT", "Insert"), 
            new PermissionDescription("RECEIVE", "Receive"), 
            new PermissionDescription("REFERENCES", "DRI"), 
            new PermissionDescription("SELECT", "Select"), 
            new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
            new PermissionDescription("UPDATE", "Update"), 
            new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
        };

        /// <summary>
        /// Dictionary key used in database options.
        /// </summary>
        internal string DictKey
        {
            get
            {
                // Recomputed on every read from the current Synonym, so the reused generator picks
                // up option settings for whichever synonym is set.
                return DictKeyProvider.GetObjectKey(ObjectType.Synonym, Synonym, Context);
            }
        }

        /// <summary>
        /// Gets or sets object of type Synonym
        /// </summary>
        /// <value>Synonym</value>
        public Sql2005Synonym Synonym { get; set; }
        
        /// <summary>
        /// Initializes a new instance of the SynonymGenerator class 
        /// with the given context
        /// </summary>
        /// <param name="context">Context of the SynonymGenerator</param>
        public SynonymGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }

        #region Overriden methods

        /// <summary>
        /// Generates synonym description into the given generator's document
        /// </summary>
        /// <param name="generator">Document generator which generates the document</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Generate heading.
            generator.StartBookmark(Context, Synonym);
            // The bookmark spans only the title, which makes it the link target for this synonym's
            // row in the list.
            GenerateTitle(generator, Synonym, "Synonym", GeneralHelper.GetFullObjectName(Database, Synonym, generator.Options));
            generator.EndBookmark();

            // The description draws on extended properties only when that option is checked for
            // this synonym.
            GenerateDescription(generator, Synonym, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));
            GenerateProperties(generator);
            // Exactly one progress step per synonym; SynonymsGenerator sizes the maximum from the
            // listed count.
            generator.SetPartialProgressInc();
            GenerateDependencies(generator, Synonym);
            GenerateExtendedProperties(generator, Synonym);

            // Permissions are the only optional part besides the properties table.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
            {
                GenerateObjectPermissions(generator, Synonym, permissionDescriptions);
            }
            
            // The script is always written last, after the optional sections.
            GenerateSqlScript(generator, Synonym);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Generates table with synonym properties into the given generator's document
        /// </summary>
        /// <param name="generator">Document generator which generates the document</param>
        private void GenerateProperties(DocumentGenerator generator)
        {
            // If "Properties" table row that depends on server's synonym is checked 
            // in tables window, generate "Synonym properties" table for given synonym
            // into the given generator's document
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                // Nothing, not even the heading, is written unless the "Properties" option is
                // checked.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Synonym properties");

                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescriptionProperty =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                // For every column for synonym description create new column 
                // generator and add it to the "Synonym properties" table
                if (Context.Database.IsSql2005Compatible)
                    tableDescriptionProperty.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSchemaObject, "Schema"));
                // Without SQL 2005 compatibility the table has no Schema column and begins with
                // Owner.
                tableDescriptionProperty.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
                tableDescriptionProperty.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetCreationDate,Resources.COLUMN_CREATION_DATE));
                tableDescriptionProperty.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetBaseObjectName, "Base object"));
                // Uses COLUMN_ID, whereas the symmetric key table uses COLUMN_ID2.
                tableDescriptionProperty.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID));

                // Writes the single current Synonym using the columns assembled above.
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, Synonym, tableDescriptionProperty);
            }
        }
        #endregion
    }

    #endregion
}
