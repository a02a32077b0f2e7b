using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// One message type's section (on the pattern of ContractGenerator): title,
    /// description, properties (name, owner, id, validation, XML schema collection), dependencies, extended
    /// properties, permissions and script. MessageType is set before each Generate call.
    /// </summary>
    internal class MessageTypeGenerator : ObjectGenerator
    {
        public MessageTypeGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
        }

        public Sql2005MessageType MessageType { get; set; }

        internal string DictKey
        {
            get { return DictKeyProvider.GetObjectKey(ObjectType.MessageType, MessageType, Context); }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.StartBookmark(Context, MessageType);
            GenerateTitle(generator, MessageType, "Message type",
                          GeneralHelper.GetFullObjectName(Database, MessageType, generator.Options));
            generator.EndBookmark();

            GenerateDescription(generator, MessageType, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Message type properties");
                var propertyTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                propertyTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetName, Resources.NAME_COLUMN_CAPTION));
                propertyTable.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
                propertyTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID));
                propertyTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetValidation, "Validation"));
                propertyTable.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetXmlSchemaCollectionForMesageType, "XML schema collection"));
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, MessageType, propertyTable);
            }
            generator.SetPartialProgressInc();
            GenerateDependencies(generator, MessageType);
            GenerateExtendedProperties(generator, MessageType);

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
                GenerateObjectPermissions(generator, MessageType, permissionDescriptions);

            GenerateSqlScript(generator, MessageType);
        }

        private static readonly PermissionDescription[] permissionDescriptions =
        {
            new PermissionDescription("ALTER", "Alter"),
            new PermissionDescription("CONTROL", "Control"),
            new PermissionDescription("REFERENCES", "DRI"),
            new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
            new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
        };
    }
}
