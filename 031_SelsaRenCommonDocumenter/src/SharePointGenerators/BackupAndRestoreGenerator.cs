/*
 * Writes the backup and restore section of a SharePoint farm document, reading everything from
 * FarmHelper.FarmMetadata. Generate checks two SharePointOptions flags and writes an h2 heading if
 * either is set. It then writes a settings table and a history table, in that order, each only
 * when its own flag is on. The settings part is a fixed property/value table. The history part
 * starts its table on the first history entry and closes it only if it was opened.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using System.Globalization;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
    /// <summary>
    /// Generates document text related to SharePoint backup and restore
    /// </summary>
    class BackupAndRestoreGenerator : Generators.Generator
    {
        /// <summary>
        /// Generates SharePoint backup and restore documentation
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // With both flags off, the method returns before logging or writing the heading.
            if (!generator.Options.SharePointOptions.BackupSettings &&
                !generator.Options.SharePointOptions.BackupHistory) return;

            Logger.Info("SharePoint backup and restore generation started");
            generator.InsertHtml($"<h2>{SharePointStrings.BACKUP_AND_RESTORE}</h2>");
            if (generator.Options.SharePointOptions.BackupSettings)
                GenerateBackupSettings(generator);
            if (generator.Options.SharePointOptions.BackupHistory)
                GenerateBackupHistory(generator);
            Logger.Info("SharePoint backup and restore generation finished");
        }

        /// <summary>
        /// Adds a property row to the current table in the generator
        /// </summary>
        /// <param name="generator">The generator to add the property row to</param>
        /// <param name="property">The property title</param>
        /// <param name="value">The property value</param>
        private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }

        /// <summary>
        /// Generates the backup history
        /// </summary>
        /// <param name="generator">The document generator instance.</param>
        private void GenerateBackupHistory(DocumentGenerator generator)
        {
            bool tableExist = false;
            // A null FarmMetadata short-circuits before BackupRestoreHistory is read. An empty
            // history writes nothing, not even the h3 heading.
            if (FarmHelper.FarmMetadata != null &&
                FarmHelper.FarmMetadata.BackupRestoreHistory.Count > 0)
            {
                foreach (var backupHistory in FarmHelper.FarmMetadata.BackupRestoreHistory)
                {
                    // The heading and the nine caption cells are written for the first entry only;
                    // tableExist then stays true for the loop and for the EndTable check.
                    if (!tableExist)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml($"<h3>{SharePointStrings.BACKUP_HISTORY}</h3>");

                        generator.SetStyle(StyleTypes.SecondaryHeader);

                        //create header for overview table
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Nine columns of 11.11 sum to 99.99 within a table width of 95, one
                        // column for each value written per row below.
                        generator.StartTable(new[]
                            {
                                new WidthDescription(11.11),
                                new WidthDescription(11.11),
                                new WidthDescription(11.11),
                                new WidthDescription(11.11),
                                new WidthDescription(11.11),
                                new WidthDescription(11.11),
                                new WidthDescription(11.11),
                                new WidthDescription(11.11),
                                new WidthDescription(11.11)
                            }, new WidthDescription(95));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();

                        generator.Write(SharePointStrings.REQUESTED_BY);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.START_TIME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.FINISH_TIME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.WARNINGS);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.ERRORS);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.TOP_COMPONENT);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.BACKUP_TYPE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.RESTORE_TYPE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.FAILURE_MESSAGE);
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);
                        tableExist = true;
                    }

                    //table entries for overview
                    generator.SaveStyle();
                    // The first cell of each row is inserted under the Table style, and then the
                    // style saved just before is restored.
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(backupHistory.RequestedBy);
                    generator.InsertCell();
                    // Start and end times are formatted with the current culture, so their text
                    // depends on the machine's locale.
                    generator.InsertHyperlink(backupHistory.StartTime.ToString(CultureInfo.CurrentCulture));
                    generator.InsertCell();
                    generator.InsertHyperlink(backupHistory.EndTime.ToString(CultureInfo.CurrentCulture));
                    generator.InsertCell();
                    // Counts and the two method values are converted with ToString; RequestedBy,
                    // TopComponent and FailureMessage are inserted as stored.
                    generator.InsertHyperlink(backupHistory.WarningCount.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(backupHistory.ErrorCount.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(backupHistory.TopComponent);
                    generator.InsertCell();
                    generator.InsertHyperlink(backupHistory.BackupMethod.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(backupHistory.RestoreMethod.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(backupHistory.FailureMessage);
                    generator.EndRow();
                }
            }

            // EndTable runs only if the loop opened a table, so StartTable and EndTable stay
            // paired.
            if (tableExist) generator.EndTable();
        }

        /// <summary>
        /// Generates the backup settings information
        /// </summary>
        /// <param name="generator">The document generator instance.</param>
        private void GenerateBackupSettings(DocumentGenerator generator)
        {
            // Only FarmMetadata is checked; when it is null, both the settings table and its
            // heading are skipped.
            if (FarmHelper.FarmMetadata != null)
            {
                generator.SetStyle(StyleTypes.Header);

                //create header for overview table
                generator.SetStyle(StyleTypes.TableCaption);
                // A 70/30 split gives the property captions the wider column.
                generator.StartTable(new[]
                    {
                        new WidthDescription(70),
                        new WidthDescription(30)
                    }, new WidthDescription(95));

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);

                generator.InsertHtml($"<h3>{SharePointStrings.BACKUP_SETTINGS}</h3>");

                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();

                generator.SaveStyle();
                // The property rows below are written under the Table style, since AddPropertyRow
                // sets no style itself.
                generator.SetStyle(StyleTypes.Table);

                // Three rows are written in this order: backup threads, restore threads, then the
                // previous backup path as stored.
                AddPropertyRow(generator, SharePointStrings.BACKUP_THREADS, FarmHelper.FarmMetadata.BackupRestoreConfigurationSettings.BackupThreads.ToString());
                AddPropertyRow(generator, SharePointStrings.RESTORE_THREADS, FarmHelper.FarmMetadata.BackupRestoreConfigurationSettings.RestoreThreads.ToString());
                AddPropertyRow(generator, SharePointStrings.PATH, FarmHelper.FarmMetadata.BackupRestoreConfigurationSettings.PreviousBackupLocation);

                generator.EndTable();
            }
        }
    }
}
