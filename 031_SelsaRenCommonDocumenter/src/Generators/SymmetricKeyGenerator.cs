using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    #region SymmetricKeyGenerator

    /// <summary>
    /// Supplies methods for generation of given symmetric key description
    /// </summary>
    internal class SymmetricKeyGenerator : ObjectGenerator
    {
        /// <summary>
        /// Each entry pairs a SQL permission name with its column caption; the order here is the
        /// column order of the permissions table. The caption breaks with CR LF so the header wraps
        /// onto two lines.
        /// </summary>
        private static readonly PermissionDescription[] permissionDescriptions = 
        {  
            new PermissionDescription("ALTER", "Alter"),
            new PermissionDescription("CONTROL", "Control"), 
            new PermissionDescription("REFERENCES", "DRI"), 
            new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
            new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
        };

        /// <summary>
        /// Dictionary key used in database options.
        /// </summary>
        internal string DictKey
        {
            get
            {
                // Recomputed on every read from the current SymmetricKey, so one generator
                // instance can be reused across keys as long as SymmetricKey is set before
                // Generate.
                return DictKeyProvider.GetObjectKey(ObjectType.SymmetricKey, SymmetricKey, Context);
            }
        }

        /// <summary>
        /// Gets or sets object of type SymmetricKey
        /// </summary>
        /// <value>Symmetric key</value>
        public Sql2005SymmetricKey SymmetricKey { get; set; }

        /// <summary>
        /// Initializes a new instance of the SymmetricKeyGenerator class 
        /// with the given context
        /// </summary>
        /// <param name="context">Context of the SymmetricKeyGenerator</param>
        public SymmetricKeyGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }

        #region Overriden methods

        /// <summary>
        /// Generates symmetric key description into the given generator's document
        /// </summary>
        /// <param name="generator">Document generator which generates the document</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Generate heading.
            generator.StartBookmark(Context, SymmetricKey);
            // The title sits inside the bookmark so links from the list table land on this
            // heading.
            GenerateTitle(generator, SymmetricKey, "Symmetric key", GeneralHelper.GetFullObjectName(Database, SymmetricKey, generator.Options));
            generator.EndBookmark();

            // Whether the description also draws on extended properties follows the same
            // per-object option that the option collection keeps under DictKey.
            GenerateDescription(generator, SymmetricKey, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));
            GenerateProperties(generator);
            // One progress step per key, placed after the properties table; the maximum comes from
            // the caller through SetPartialProgressMax.
            generator.SetPartialProgressInc();
            GenerateDependencies(generator, SymmetricKey);
            GenerateExtendedProperties(generator, SymmetricKey);

            // Permissions are opt-in per object, while dependencies, extended properties and the
            // script are always requested here.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
            {
                GenerateObjectPermissions(generator, SymmetricKey, permissionDescriptions);
            }

            GenerateSqlScript(generator, SymmetricKey);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Generates table with Symmetric Key properties into the given generator's document
        /// </summary>
        /// <param name="generator">Document generator which generates the document</param>
        private void GenerateProperties(DocumentGenerator generator)
        {
            // If "Properties" table row that depends on symmetric key is checked 
            // in tables window, generate "Symmetric key properties" table 
            // for given symmetric key into the given generator's document
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                // The header and table are written only when the "Properties" option is checked,
                // so an unchecked option leaves no empty heading behind.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Symmetric key properties");

                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescriptionProperty =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                // For every column for symmetric key description create new column 
                // generator and add it to the "Symmetric key properties" table
                tableDescriptionProperty.Columns.Add(new TableColumnObjectNameGenerator(Resources.NAME_COLUMN_CAPTION, false));
                // Owner is a link column, so it points at the owner's own section rather than
                // printing plain text.
                tableDescriptionProperty.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
                tableDescriptionProperty.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetSymmetricKeyAlgorithm, Resources.ALGORITHM_COLUMN_CAPTION));
                // Uses COLUMN_ID2, unlike the synonym properties table, which uses COLUMN_ID.
                tableDescriptionProperty.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID2));
                tableDescriptionProperty.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetSymmetricKeyGuid, "Key guid"));
                tableDescriptionProperty.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetSymmetricKeyLength, Resources.KEY_LENGTH_COLUMN_CAPTION));
                tableDescriptionProperty.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetSymmetricKeyModifyDate, "Modify date"));

                // Renders the single SymmetricKey as a property table using the columns in the
                // order added above.
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, SymmetricKey, tableDescriptionProperty);
            }
        }
        #endregion
    }

    #endregion
}
