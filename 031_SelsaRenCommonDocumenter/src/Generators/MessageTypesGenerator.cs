/*
 * Writes the message types section of a database document: a bookmarked heading, a summary table
 * of names and descriptions, then one detail section per message type. The list is sorted by name
 * first, so the table and the detail sections come out in the same order. The list returned by the
 * table generator sets the progress range and drives a single reused MessageTypeGenerator, whose
 * MessageType property is set before each Generate call.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Generators
{
    class MessageTypesGenerator : ObjectsGenerator
    {
        #region Constructor
        public MessageTypesGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {

        }
        #endregion

        #region Methods

        internal override void Generate(DocumentGenerator generator)
        {
            if (ConsoleHelper.IsBatchMode)
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingMessageType, Database.Name));

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, "MessageTypes");
            generator.WriteLine("List of message Types");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>
            {
                Header = "Message types",
                OnEmptyList = "No message types exist",
                TableWidth = new WidthDescription(95, true),
                CheckObject = null,
                ObjectNameForCounter = "Message type(s)"
            };
            tableDescription.Columns.Add(new TableColumnObjectNameGenerator());
            tableDescription.Columns.Add(new TableColumnDescriptionGenerator());

            // Sorts Database.MessageTypes in place, so the shared collection stays reordered after
            // this call; a null Name would throw here.
            Database.MessageTypes.Sort((a, b) => a.Name.CompareTo(b.Name));
            List<SqlObject> messageTypes = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, Database.MessageTypes, tableDescription);
            // The progress maximum uses the count of the list returned by GenerateTable, not the
            // count of the original collection.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, messageTypes.Count, ObjectType.Assembly));

            MessageTypeGenerator messageTypeGenerator = new MessageTypeGenerator(Context);
            // The foreach casts each SqlObject to Sql2005MessageType, so any item of another type
            // throws InvalidCastException.
            foreach (Sql2005MessageType messageType in messageTypes)
            {
                if (ConsoleHelper.IsBatchMode)
                    ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, messageType.Owner, messageType.Name));
                messageTypeGenerator.MessageType = messageType;
                messageTypeGenerator.Generate(generator);
            }
        }
        #endregion
    }
}
