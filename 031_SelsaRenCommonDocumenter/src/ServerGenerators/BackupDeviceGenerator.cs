/*
 * Writes one backup device's section of the server document. It starts with a bookmarked header
 * carrying the device name, then builds three tables from column descriptions: device properties,
 * media details and backup sets. The device is read from the inherited serverObject, so the caller
 * must assign ServerObject before each Generate call. Progress text is set when the section
 * starts, and the progress counter is advanced by exactly one at the end. BackupDevicesGenerator
 * sizes the progress for that with SetPartialProgressMax before it loops over the devices.
 */
using SelsaRen.Common.Documenter;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Shared.Helpers;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    /// <summary>
    /// Inherits the settable ServerObject from BaseServerObjectGenerator, so one instance can
    /// document many devices in turn by having its ServerObject reassigned between calls.
    /// </summary>
    internal class BackupDeviceGenerator : BaseServerObjectGenerator
    {
        internal BackupDeviceGenerator(ServerContext context)
            : base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // The device is read once. Its Name feeds both the header and the progress text, and
            // its BackupSets collection supplies the rows of the last table.
            BackupDevice device = serverObject.BackupDevice;
            generator.SetStyle(StyleTypes.Header);
            // Only the text written between StartBookmark and EndBookmark (the label and the
            // formatted name) falls inside the bookmark, so the two calls must stay paired around
            // the header.
            generator.StartBookmark(context, serverObject);
            generator.Write("Backup Device: ");
            // The name goes through GeneralHelper.GetSquaredName with the document options rather
            // than being written raw, the same way the credential header is written.
            generator.WriteLine(
                GeneralHelper.GetSquaredName(device.Name, generator.Options));
            generator.EndBookmark();

            // The arguments fill the resource format in this order: object kind label, device
            // name, server name.
            generator.SetPartialProgressText(
                Resources.PROGRESS_DOCUMENTING_SERVER_OBJECT,
                new object[] {"backup device", device.Name, context.Server.Server});

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Backup Device Properties");
            // A property table describes the single current serverObject rather than a list.
            // ShowCount is off and OnEmptyList is empty, so neither a counter line nor placeholder
            // text is written.
            TableDescription<ServerContext, ServerObject> propertyTable =
                new TableDescription<ServerContext, ServerObject>();
            propertyTable.ShowCount = false;
            propertyTable.OnEmptyList = string.Empty;
            // The name column is built with false here, while the device list table uses the
            // parameterless constructor.
            propertyTable.Columns.Add(new TableColumnServerObjectNameGenerator(false));
            // Each data column pairs a DelegateHelper accessor, wrapped as a GetStringDataSimple
            // delegate, with its caption; the table generator gets the cell text through that
            // delegate.
            propertyTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, ServerObject>(
                    new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(
                        DelegateHelper.GetBackupType), "Type"));
            
            propertyTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, ServerObject>(
                    new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(
                        DelegateHelper.GetBackupFile), Resources.FILE_COLUMN_CAPTION));

            // GeneratePropertyTable receives the one serverObject, not a collection, so this table
            // describes just the current device.
            TableGenerator<ServerContext, ServerObject>.GeneratePropertyTable(generator, context, serverObject, propertyTable);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Media");
            // The media table also describes the same serverObject through GeneratePropertyTable,
            // with no counter and no empty-list text.
            TableDescription<ServerContext, ServerObject> mediaTable =
                new TableDescription<ServerContext, ServerObject>();
            mediaTable.ShowCount = false;
            mediaTable.OnEmptyList = string.Empty;
            // The caption is read once and reused for the Name column of both the media table and
            // the backup set table.
            string NAME_COLUMN_CAPTION = Resources.NAME_COLUMN_CAPTION;
            mediaTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, ServerObject>(
                    new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(
                        DelegateHelper.GetBackupMediaName), NAME_COLUMN_CAPTION));
            
            mediaTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, ServerObject>(
                    new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(
                        DelegateHelper.GetBackupMediaDescription), "Description"));
            
            mediaTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, ServerObject>(
                    new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(
                        DelegateHelper.GetBackupMediaCreationDate), Resources.COLUMN_CREATION_DATE));
           
            mediaTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, ServerObject>(
                    new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(
                        DelegateHelper.GetBackupMediaSequence), "Media sequence number"));
            
            mediaTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, ServerObject>(
                    new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(
                        DelegateHelper.GetBackupMediaFamilySequence), "Family sequence number"));
            
            mediaTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, ServerObject>(
                    new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(
                        DelegateHelper.GetBackupMediaFamilyCount), "Media family count"));
            
            // Written after the "Media" heading, so the media table sits under that heading, after
            // the property table.
            TableGenerator<ServerContext, ServerObject>.GeneratePropertyTable(generator, context, serverObject, mediaTable);

            // The rows of this table are BackupDevice.BackupSet items rather than server objects.
            // It has its own Header, and its OnEmptyList text is shown when a device has no backup
            // sets instead of the table being left blank.
            TableDescription<ServerContext, BackupDevice.BackupSet> backupSetTable =
                new TableDescription<ServerContext, BackupDevice.BackupSet>();
            backupSetTable.Header = "Backup Sets";
            backupSetTable.ShowCount = false;
            backupSetTable.OnEmptyList = "No backup sets exist";
            // Uses the same width description as the list tables in BackupDevicesGenerator and
            // CredentialsGenerator.
            backupSetTable.TableWidth = new WidthDescription(95, true);
            // Explicitly null, as in the list tables, so no check delegate is set for these rows.
            backupSetTable.CheckObject = null;
            backupSetTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>(
                    new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>.GetStringDataSimple(
                        DelegateHelper.GetBackupSetName), NAME_COLUMN_CAPTION));
            backupSetTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>(
                    new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>.GetStringDataSimple(
                        DelegateHelper.GetBackupSetType), "Type"));
            backupSetTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>(
                    new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>.GetStringDataSimple(
                        DelegateHelper.GetBackupSetRecoverModel), "Recovery model"));
            backupSetTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>(
                    new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>.GetStringDataSimple(
                        DelegateHelper.GetBackupSetServer), "Server"));
            backupSetTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>(
                    new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>.GetStringDataSimple(
                        DelegateHelper.GetBackupSetDatabase), "Database"));
            backupSetTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>(
                    new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>.GetStringDataSimple(
                        DelegateHelper.GetBackupSetPosition), "Position"));
            backupSetTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>(
                    new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>.GetStringDataSimple(
                        DelegateHelper.GetBackupSetDate), "Date"));
            backupSetTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>(
                    new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>.GetStringDataSimple(
                        DelegateHelper.GetBackupSetSize), "Size"));
            backupSetTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>(
                    new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>.GetStringDataSimple(
                        DelegateHelper.GetBackupSetUserName), "User name"));
            backupSetTable.Columns.Add(
                new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>(
                    new TableColumnDataGenerator<ServerContext, BackupDevice.BackupSet>.GetStringDataSimple(
                        DelegateHelper.GetBackupSetExpiration), "Expiration"));

            // Unlike the two property tables, GenerateTable gets the whole BackupSets collection,
            // passed in the order the device supplies it without the name sort applied to the
            // device list.
            TableGenerator<ServerContext, BackupDevice.BackupSet>.GenerateTable(
                generator, context, device.BackupSets , backupSetTable);

            // One increment per device section, which matches the per-device step budgeted before
            // the loop in BackupDevicesGenerator.
            generator.SetPartialProgressInc();
        }
    }
}
