/*
 * Writes the documentation section for one schema: a bookmarked title and description, then
 * properties, contained objects, dependencies, extended properties and permissions. A progress
 * step and the script close the section. The properties, objects and permissions blocks are each
 * gated by an option check keyed on DictKey, and the description receives such a check as a flag.
 * Because DictKey is built from the current Schema, Schema must be set before Generate. Contained
 * objects are fetched from the database by schema id, and permission output uses a fixed static
 * table pairing permission names with display labels.
 */
namespace SelsaRen.Common.Documenter.Generators
{
using System;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;

internal class SchemaGenerator : ObjectGenerator
{
    /// <summary>
    /// Computed on each read from Schema, so it follows any reassignment; reading it while Schema
    /// is null passes null to the key provider.
    /// </summary>
    internal string DictKey
    {
        get { return DictKeyProvider.GetObjectKey(ObjectType.Schema, Schema, Context); }
    }

    public SchemaGenerator(IDatabaseContext<IDatabaseDatasource> context)
        : base(context)
    {
    }

    /// <summary>
    /// Must be assigned before Generate, since the title, option keys, object lookup and script all
    /// read it.
    /// </summary>
    public global::SelsaRen.Common.Scripting.Sql2005Schema Schema { get; set; }

    internal override void Generate(DocumentGenerator generator)
    {
        generator.StartBookmark(Context, Schema);

        GenerateTitle(generator, Schema, "Schema", GeneralHelper.GetFullObjectName(Database, Schema, generator.Options));

        generator.EndBookmark();

        GenerateDescription(generator, Schema, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

        GenerateProperties(generator);

        GenerateObjects(generator);

        GenerateDependencies(generator, Schema);

        GenerateExtendedProperties(generator, Schema);

        // Permissions are written only when that option is checked, using the shared
        // permissionDescriptions table.
        if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(this.DictKey, "Permissions") == true)
        {
            this.GenerateObjectPermissions(generator, this.Schema, permissionDescriptions);
        }
        // One progress step per schema, taken after permissions and before the script.
        generator.SetPartialProgressInc();

        this.GenerateSqlScript(generator, this.Schema);
    }
    
    /// <summary>
    /// Lists each object the database returns for this schema's Id as a link to the object itself,
    /// plus its type name. Unlike the other tables here, the name column has a fixed width of 450.
    /// </summary>
    private void GenerateObjects(DocumentGenerator generator)
    {
        if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Objects"))
        {
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

            tableDesc.Header = "Objects";
            tableDesc.OnEmptyList = "No objects defined";
            tableDesc.ObjectNameForCounter = "object(s)";

            tableDesc.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSelf, Resources.NAME_COLUMN_CAPTION, new WidthDescription(450), false));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetObjectTypeName), "Type"));

            // The object set is fetched anew on each call by Schema.Id; an empty result goes to
            // GenerateTable with the OnEmptyList message.
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, Database.GetObjectsBySchemaId(Schema.Id), tableDesc);
        }
    }

    /// <summary>
    /// The property table has three columns (name, owner link and Id); unlike RuleGenerator's, it
    /// has no schema, creation date or expression column.
    /// </summary>
    private void GenerateProperties(DocumentGenerator generator)
    {
        if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Schema properties");

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

           
            tableDesc.Columns.Add(new TableColumnObjectNameGenerator(false));
            tableDesc.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetId), Resources. COLUMN_ID));

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, Schema, tableDesc);

        }
    }

    /// <summary>
    /// Static and shared by every instance; each entry pairs a permission name with its label, and
    /// this order is the order handed to GenerateObjectPermissions. Two labels embed a CR LF pair,
    /// so they span two lines, and REFERENCES carries a label that differs from its name.
    /// </summary>
    private static readonly PermissionDescription[] permissionDescriptions = new PermissionDescription[]
                                                                                 {
                                                                                     new PermissionDescription("ALTER", "Alter"),
                                                                                     new PermissionDescription("CONTROL", "Control"),
                                                                                     new PermissionDescription("SELECT", "Select"),
                                                                                     new PermissionDescription("INSERT", "Insert"),
                                                                                     new PermissionDescription("UPDATE", "Update"),
                                                                                     new PermissionDescription("DELETE", "Delete"),
                                                                                     new PermissionDescription("EXECUTE", "Execute"),
                                                                                     new PermissionDescription("REFERENCES", "DRI"),
                                                                                     new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
                                                                                     new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
                                                                                 };
    }
}
