/*
 * Documents one search property list. It writes a bookmarked title, then the description and, when
 * enabled, a property table with owner and creation date. Next comes a table of the list's search
 * properties with name, integer ID, GUID and description. The section ends with dependencies,
 * permissions when enabled, and the SQL script. The target list is held in a field that
 * SearchPropertyList sets, and Generate reads that field throughout. The per-object option checks
 * are keyed by DictKey, which is derived from that same field.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System;
using System.Globalization;
using SelsaRen.Common.Documenter.Internal.FormatItems;


namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Generator of search property list
    /// </summary>
    class SearchPropertyListGenerator : ObjectGenerator
    {
        #region Fields

        /// <summary>
        /// Permissions shown in the permissions table. Each entry pairs a permission name with a
        /// column label. The embedded "\r\n" in two of the labels splits those labels over two
        /// lines.
        /// </summary>
        private static readonly PermissionDescription[] permissionDescriptions = new []
        {
            new PermissionDescription("ALTER", "Alter"),
            new PermissionDescription("CONTROL", "Control"),
            new PermissionDescription("REFERENCES", "DRI"),
            new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
            new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
        };
        Sql2012SearchPropertyList searchPropertyList;
        #endregion

        #region Constructors

        internal SearchPropertyListGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        { }
        #endregion

        #region Properties

        /// <summary>
        /// This key is recomputed from the current list on every read, so it follows each
        /// reassignment of SearchPropertyList. It selects which optional parts are enabled for this
        /// object.
        /// </summary>
        internal string DictKey
        {
            get { return DictKeyProvider.GetObjectKey(ObjectType.SearchPropertyList, searchPropertyList, Context); }
        }

        /// <summary>
        /// A write-only property that is the only way to set the target list. It must be set before
        /// Generate, which dereferences the list without a null check.
        /// </summary>
        internal Sql2012SearchPropertyList SearchPropertyList
        {
            set
            {
                searchPropertyList = value;
            }
        }
        #endregion

        #region Methods

        internal override void Generate(DocumentGenerator generator)
        {
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(string.Format(CultureInfo.CurrentCulture, Resources.DocumentingSearchPropList, Database.Name));
            }

            // The bookmark covers only the title, so links to this list land on its heading.
            generator.StartBookmark(Context, searchPropertyList);

            GenerateTitle(generator, searchPropertyList, "Search property list",
                GeneralHelper.GetFullObjectName(Database, searchPropertyList, generator.Options));

            generator.EndBookmark();

            // The last argument controls whether extended properties are included, based on the
            // "ExtendedProperties" option for this object's key.
            GenerateDescription(generator, searchPropertyList,
                generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Search property list properties");
                var table = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                table.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
                table.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetCreationDate),
                    Resources.COLUMN_CREATION_DATE));


                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, searchPropertyList, table);
            }

            // The search properties table is written whatever the options say. When the list has
            // no properties, OnEmptyList supplies the text shown instead. No count line is shown
            // for this table.
            var tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>
            {
                Header = "Search properties",
                OnEmptyList = "No search properties exist",
                TableWidth = new WidthDescription(95, true),
                CheckObject = null,
                ShowCount = false,
            };
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetSearchPropertyName),
                "Name"));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetSearchPropertyId),
                "Int ID"));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetSearchPropertyGuid),
                "Guid"));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetSearchPropertyDescription),
                "Description"));


            // Copies the search properties into a typed list for the table generator. In batch
            // mode, one verbose line naming the list's owner and name is written for each property
            // copied.
            var objectsToDocument = new System.Collections.Generic.List<SqlSubObject>();
            foreach (SqlSubObject searchProperty in searchPropertyList.SearchProperties)
            {
                if (ConsoleHelper.IsBatchMode)
                {
                    ConsoleHelper.WriteVerboseLn(string.Format(CultureInfo.CurrentCulture, Resources.Documenting, searchPropertyList.Owner, searchPropertyList.Name));
                }

                objectsToDocument.Add(searchProperty);
            }

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, objectsToDocument, tableDesc);

            // Advances progress once per list, against the maximum that SearchListsGenerator set
            // before its loop.
            generator.SetPartialProgressInc();

            GenerateDependencies(generator, searchPropertyList);
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
            {
                GenerateObjectPermissions(generator, searchPropertyList, permissionDescriptions);
            }

            // The SQL script is written last and is not gated by any option check in this method.
            GenerateSqlScript(generator, searchPropertyList);
        }
        #endregion

    }
}
