/*
 * Writes the backup devices chapter: a heading, a counted table of device names sorted by name,
 * the server overview, then a detailed section for each device. The list returned by
 * GenerateTable, not context.BackupDevices, drives both the progress maximum and the detail loop.
 * Objects the table generator does not return get no detail section. One BackupDeviceGenerator
 * instance is reused, with its ServerObject reset on each pass.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using SelsaRen.Common.ServerScripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    internal class BackupDevicesGenerator : BaseServerObjectsGenerator
    {
        public BackupDevicesGenerator(ServerContext context)
            : base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>Backup devices</h3>");
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(context, "Backup Devices");
            generator.WriteLine("List of Backup Devices");
            generator.EndBookmark();

            TableDescription<ServerContext, ServerObject> table = new TableDescription<ServerContext, ServerObject>();
            table.Header = "Backup devices";
            table.OnEmptyList = "No Backup Devices exist";
            table.TableWidth = new WidthDescription(95, true);
            table.CheckObject = null;
            table.ObjectNameForCounter = "backup device(s)";
            table.Columns.Add(new TableColumnServerObjectNameGenerator());

            // Sorting happens on a new list, so context.BackupDevices keeps its own order.
            List<ServerObject> devices = new List<ServerObject>(context.BackupDevices);
            devices.Sort(new ServerObjectComparerByName());
            List<ServerObject> validBackupDevices = TableGenerator<ServerContext, ServerObject>.GenerateTable(generator, context, devices, table);

            // The maximum is set before the loop, because each BackupDeviceGenerator.Generate call
            // advances progress once.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(
                generator.Options, validBackupDevices.Count, ObjectType.BackupDevice));

            Generator.InsertServerOverview(generator, context);

            BackupDeviceGenerator deviceGenerator = new BackupDeviceGenerator(context);
            foreach (ServerObject device in validBackupDevices)
            {
                // This must be assigned before Generate, which reads serverObject.BackupDevice.
                deviceGenerator.ServerObject = device;
                deviceGenerator.Generate(generator);
            }
        }
    }
}
