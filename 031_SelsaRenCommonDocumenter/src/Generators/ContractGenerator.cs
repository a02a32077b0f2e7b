/*
 * Writes the documentation section for one contract: a bookmarked title, a description, optional
 * property and message-type tables, dependencies, extended properties, optional permissions and
 * the SQL script. Contract must be assigned before Generate runs, because DictKey reads it to
 * select option flags. Both the property table and the message-type table depend on the single
 * Properties flag.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class ContractGenerator : ObjectGenerator
    {
        public ContractGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
        }

        /// <summary>
        /// The contract being documented. DictKey and every part of Generate read it, so set it
        /// before each Generate call.
        /// </summary>
        public Sql2005Contract Contract { get; set; }

        internal string DictKey
        {
            // Recomputed from the current Contract on each read, so a reused instance picks up the
            // flags for whichever contract is assigned.
            get { return DictKeyProvider.GetObjectKey(ObjectType.Contract, Contract, Context); }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.StartBookmark(Context, Contract);
            GenerateTitle(generator, Contract, "Contract",
                          GeneralHelper.GetFullObjectName(Database, Contract, generator.Options));
            generator.EndBookmark();

            // These three locals are declared here but assigned only inside the Properties branch.
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> propertyTable;
            List<Sql2005MessageTypeInContract> messageTypes;
            TableDescription<IDatabaseContext<IDatabaseDatasource>, Sql2005MessageTypeInContract> messageTypeTable;
            // The ExtendedProperties flag is passed into GenerateDescription instead of guarding
            // the call, so a description step runs for every contract.
            GenerateDescription(generator, Contract, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Contract properties");
                propertyTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                // Unlike the certificate section, the name here is a plain data column read
                // through DelegateHelper.GetName.
                propertyTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetName,
                                                                                  Resources.NAME_COLUMN_CAPTION));
                // The owner link is given a fixed width of 450 in this table.
                propertyTable.Columns.Add(
                    new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER,
                                                            new WidthDescription(450), false));
                propertyTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId,
                                                                                  Resources.COLUMN_ID));

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context,
                                                                                  Contract,
                                                                                  propertyTable);
                // The message-type table is built from this new list rather than from
                // Contract.MessageTypes directly. A contract with no message types yields an empty
                // list.
                messageTypes = new List<Sql2005MessageTypeInContract>();
                foreach (Sql2005MessageTypeInContract msgType in Contract.MessageTypes)
                {
                    messageTypes.Add(msgType);
                }

                // Two columns: a link to each message type, and which statement side sends it. No
                // OnEmptyList text is set for this table.
                messageTypeTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, Sql2005MessageTypeInContract>();
                messageTypeTable.Header = "Message types";
                messageTypeTable.Columns.Add(new TableColumnLinkGenerator<Sql2005MessageTypeInContract>(
                                                 DelegateHelper.GetMessageType, "Message type",
                                                 new WidthDescription(450)));
                messageTypeTable.Columns.Add(new TableColumnDataGenerator<Sql2005MessageTypeInContract>(
                                                 DelegateHelper.GetMessageTypeSentBy,
                                                 "Sent by statement"));
                // The list returned by GenerateTable is not used here.
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, Sql2005MessageTypeInContract>.GenerateTable(generator, Context, messageTypes,
                                                                                         messageTypeTable);
            }
            // Progress advances once per contract, whether or not the Properties branch ran.
            generator.SetPartialProgressInc();
            GenerateDependencies(generator, Contract);
            // Extended properties are written here without a flag check, separately from the flag
            // passed to GenerateDescription.
            GenerateExtendedProperties(generator, Contract);

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
                GenerateObjectPermissions(generator, Contract, permissionDescriptions);

            // The SQL script is always the last part of a contract's section.
            GenerateSqlScript(generator, Contract);
        }

        /// <summary>
        /// Shared by every instance. The second value is display text, in which \r\n splits
        /// two-word names over two lines.
        /// </summary>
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
