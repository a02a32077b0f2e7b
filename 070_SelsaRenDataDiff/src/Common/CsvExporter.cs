using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Engine.Data;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.Data.DataStores;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// Simple comma-separated values exporter
    /// </summary>
    public static class CsvExporter
    {
        /// <summary>
        /// Comma value
        /// </summary>
        const string COMMA = ", ";

        /// <summary>
        /// Quote value
        /// </summary>
        const string QUOTE = "\"";

        /// <summary>
        /// Slash value
        /// </summary>
        const string SLASH = "\\";

        /// <summary>
        /// The path of the folder where the exported files will be saved at.
        /// </summary>
        public static string FolderPath { get; set; }

        /// <summary>
        /// Indicates whether the specified files has been exported into a single file.
        /// </summary>
        public static bool IsExportedToSingleFile => ObjectCount == 1 && !string.IsNullOrEmpty(SingleExportedFilepath);

        /// <summary>
        /// Gets the number of the exported objects.
        /// </summary>
        public static int ObjectCount { get; private set; }

        /// <summary>
        /// Gets the exported filepath (if the current project contains only one table).
        /// </summary>
        public static string SingleExportedFilepath { get; private set; } = string.Empty;

        /// <summary>
        /// Writes records into destination folder
        /// </summary>
        /// <param name="dc">Table to print</param>
        /// <param name="folder">Destination folder</param>
        /// <param name="pi">Progress info</param>
        public static void Write(DataCsvOptions dc, string folder, IProgressInfo pi) => Write(dc, folder, pi, Encoding.Unicode);

        /// <summary>
        /// Writes records into destination folder
        /// </summary>
        /// <param name="project">The project <see cref="DataDiffProject"/></param>
        /// <param name="folder">Destination folder</param>
        /// <param name="pi">Progress info</param>
        public static void Write(DataDiffProject project, string folder, IProgressInfo pi)
        {
            if (project == null)
            {
                throw new ArgumentNullException(nameof(project));
            }

            // The project's own CSV report settings are used, and the output is always UTF-16
            // (Encoding.Unicode).
            Write(project, project.ReportSettings.DataCsv, folder, pi, Encoding.Unicode);
        }

        /// <summary>
        /// Writes records into destination folder
        /// </summary>
        /// <param name="dc">Table to print</param>
        /// <param name="folder">Destination folder</param>
        /// <param name="pi">Progress info</param>
        /// <param name="encoding">Encoding</param>
        public static void Write(DataCsvOptions dc, string folder, IProgressInfo pi, Encoding encoding) => Write(ProjectCoordinator.ActiveProject, dc, folder, pi, encoding);

        private static void Write(ICoreProject project, DataCsvOptions dc, string folder, IProgressInfo pi, Encoding encoding)
        {
            // A null progress is replaced with a stub so later code can use pi without null
            // checks.
            pi = pi ?? new ProgressStub();
            var start = DateTime.Now;

            //Check folder path
            if (!folder.EndsWith(SLASH, StringComparison.Ordinal))
                folder += SLASH;

            //create mainfolder
            Logger.Info("Creating CSV report has started");

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            int count = 0;
            // This pass only counts qualifying tables; the filters must stay identical to the
            // write loop below or ObjectCount and SingleExportedFilepath will disagree with the
            // files written.
            foreach (CatalogDataObject coda in project.Data.Compared)
            {
                //check-if-only-checked
                if (dc.CheckedOnly && !coda.CheckedForSynchronize && !coda.Equal)
                    continue;

                //different-or-equal
                if ((!coda.Different || !dc.Different) && (!coda.Equal || !dc.Equal))
                    continue;

                count++;
            }
            // ObjectCount is 1 only when exactly one table qualifies and 0 when none or several
            // do, so a count of 2 or more reads the same as an empty export and
            // IsExportedToSingleFile stays false for both.
            ObjectCount = count > 1 ? 0 : count;
            SingleExportedFilepath = string.Empty;

            foreach (CatalogDataObject coda in project.Data.Compared)
            {
                //check-if-only-checked
                if (dc.CheckedOnly && !coda.CheckedForSynchronize && !coda.Equal)
                    continue;

                //different-or-equal
                if ((!coda.Different || !dc.Different) && (!coda.Equal || !dc.Equal))
                    continue;

                // The file name base is "Owner.Name" passed through EncodeFileName, then a
                // category suffix such as "_Missing.csv" is appended.
                var name = folder + FileHelper.EncodeFileName(string.Format(CultureInfo.CurrentCulture, "{0}.{1}", coda.Owner, coda.Name));

                coda.Store.BeginRead();
                if (dc.DestinationOnlyRecords)
                {
                    WriteTable(true, coda.Store.TargetOnlyRowsStore, name + "_Additional.csv", encoding);
                }

                if (dc.SourceOnlyRecords)
                {
                    WriteTable(true, coda.Store.MasterOnlyRowsStore, name + "_Missing.csv", encoding);
                }

                if (dc.EqualRecords)
                {
                    WriteTable(true, coda.Store.EqualRowsStore, name + "_Equal.csv", encoding);
                }

                if (dc.DifferentRecords)
                {
                    WriteTable(true, coda.Store.DifferentRowsStore, name + "_Different.csv", encoding);
                }
                coda.Store.EndRead();
            }

            Logger.Info("Creating CSV report is finished");
            Logger.Info(string.Format(CultureInfo.CurrentCulture, "Creating CSV report time: {0} milliseconds", DateTime.Now.Subtract(start).TotalMilliseconds));
        }

        /// <summary>
        /// Writes table into csv file
        /// </summary>
        /// <param name="skipFirstColumn"></param>
        /// <param name="dataStoreTable">Table to save</param>
        /// <param name="filePath">File path</param>
        /// <param name="encoding">Encoding</param>
        private static void WriteTable(bool skipFirstColumn, DataStoreTable dataStoreTable, string filePath, Encoding encoding)
        {
            if (dataStoreTable == null || dataStoreTable.RowCount == 0 || dataStoreTable.Rows == null || dataStoreTable.Rows.Columns.Count == 0)
            {
                // An empty or missing store writes no file and clears SingleExportedFilepath, so a
                // later empty category can undo the path set by an earlier one for the same table.
                SingleExportedFilepath = string.Empty;
                return;
            }

            // Each written file overwrites this, so for a single table it ends up holding the last
            // category file that had rows; an empty category after it clears the value again, as
            // seen above.
            SingleExportedFilepath = ObjectCount > 1 ? string.Empty : filePath;

            dataStoreTable.Select();
            try
            {
                DataTable table = dataStoreTable.Rows;

                using (StreamWriter file = new StreamWriter(filePath, false, encoding))
                {
                    // With skipFirstColumn the first column is left out of both the header and the
                    // data rows.
                    int count = table.Columns.Count, iStart = skipFirstColumn ? 1 : 0;
                    for (int i = iStart; i < count; i++)
                    {
                        //write table columns names
                        file.Write(QUOTE);
                        file.Write(table.Columns[i].Caption);
                        file.Write(QUOTE);

                        // The comparison is against the last column index, so no comma follows the
                        // final field; when iStart exceeds that index every field gets a trailing
                        // comma.
                        if (i != table.Columns.Count - 1)
                            file.Write(COMMA);
                    }
                    file.WriteLine();

                    // Rows are read batch by batch; setting Batch refreshes dataStoreTable.Rows,
                    // so the header comes from the table captured before the loop.
                    for (int batch = 0; batch < dataStoreTable.BatchCount; batch++)
                    {
                        //set batch and select
                        dataStoreTable.Batch = batch;

                        //append new rows
                        foreach (DataRow row in dataStoreTable.Rows.Rows)
                        {
                            for (int i = iStart; i < count; i++)
                            {
                                var value = SqlHelper.FormatValueForDisplay(row[i]);
                                // Only strings, dates and BigString values are quoted; embedded
                                // quote characters are written as they are, without escaping.
                                if (row[i] is string || row[i] is DateTime || row[i] is BigString)
                                {
                                    file.Write(QUOTE);
                                    file.Write(value);
                                    file.Write(QUOTE);
                                }
                                else
                                {
                                    file.Write(value);
                                }

                                if (i != table.Columns.Count - 1)
                                    file.Write(COMMA);
                            }
                            file.WriteLine();
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException u)
            {
                // Write-permission failures are turned into a CliException carrying the
                // WriteAccessDenied exit status; other IO errors propagate unchanged.
                throw new CliException(CliExitStatus.WriteAccessDenied, u.Message, (u));
            }
        }
    }
}
