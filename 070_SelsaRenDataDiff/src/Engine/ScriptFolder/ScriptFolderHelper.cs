/*
 * Writes a project's table data into a working folder of script files. SynchronizeFolder groups
 * the queued ScriptFolderAction items by file path. It uses the first action's kind to choose
 * between recreating the file with AddFile and rewriting it from all of that path's actions with
 * UpdateFile. Both script table inserts where the object is a data table and call
 * CreateXmlFileForStaticData, which serializes the compared rows and gzips them into a companion
 * file. The project's script compatibility is switched for the run and put back afterwards.
 * DetectReadOnlyFiles and TestFilesWritable check the same action list, and
 * PrefixReservedFileNames is a static helper that escapes device-name paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using System.Data;

using SelsaRen.Common;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using System.IO.Compression;
using SelsaRen.DataDiff.Engine.Data;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.Model;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SelsaRen.DataDiff.Engine.SourceControls;
using SelsaRen.DataDiff.Engine.Data.DataStores;

namespace SelsaRen.DataDiff.Engine.ScriptFolder
{
    /// <summary>
    /// Is bound at construction to one action list, one delete policy and one project; every
    /// instance method works on that list and project.
    /// </summary>
    public class ScriptFolderHelper
    {
        /// <summary>
        /// When true, UpdateFile deletes a file after writing it if that file's group of actions
        /// contained an action with no source object.
        /// </summary>
        private readonly bool m_allowDeleteFile;
        /// <summary>
        /// Holds the caller's list itself, not a copy. SynchronizeFolder groups it by path, and the
        /// read-only checks walk it in list order.
        /// </summary>
        private List<ScriptFolderAction> m_actions;
        /// <summary>
        /// Counts files handled by AddFile or UpdateFile since SynchronizeFolder last reset it to
        /// zero.
        /// </summary>
        private int m_counter;
        /// <summary>
        /// Supplies the options, catalog and GUI flag read during synchronising, and saves the
        /// database settings file.
        /// </summary>
        private ICoreProject m_project;

        /// <summary>
        /// UTF-8 is used for every script written here; a StreamWriter given Encoding.UTF8 puts a
        /// byte-order mark at the start of each new file.
        /// </summary>
        public  Encoding FileEncoding { get; } = Encoding.UTF8;

        public ScriptFolderHelper(List<ScriptFolderAction> actions, bool allowDeleteFile, ICoreProject coreProject)
        {
            m_actions = actions;
            m_allowDeleteFile = allowDeleteFile;
            m_project = coreProject;
        }

        #region -   Delegates -

        /// <summary>
        /// Carries one line of progress text to console-style output when the GUI progress display
        /// is not used.
        /// </summary>
        internal delegate void PrintMessage(string message);

        #endregion

        #region -   Events -

        /// <summary>
        /// Static, so a handler attached once receives messages from every instance; each raise
        /// checks for null first because no handler may be attached.
        /// </summary>
        internal static event PrintMessage OnMessagePrint;

        #endregion

        #region -   Public Methods -

        /// <summary>
        /// Walks every queued action once, writing or rewriting each distinct file path a single
        /// time, with the given compatibility level in force while scripting runs.
        /// </summary>
        public void SynchronizeFolder(ScriptCompatibilityLevel compatibility)
        {
            // The options object belongs to the project, so scripting calls made below see the
            // temporary level; the old value is saved to restore it after the loop.
            ScriptCompatibilityLevel currentCompatibility = m_project.Options.ScriptCompatibility;
            m_project.Options.ScriptCompatibility = compatibility;

            // Restarts the file count for this run, so it reflects only the files handled by this
            // call.
            m_counter = 0;

            ((DataCatalog)m_project.Catalog).StageStart(DataCatalog.ProgressStage.SynchronisingToSF, m_actions.Count);

            // No handler may be attached, so the event is checked before it is raised.
            if (OnMessagePrint != null)
            {
                OnMessagePrint("Synchronizing with the working folder:");
            }

            // Case-insensitive keys make paths that differ only in letter case share one group;
            // for example, 'Data\dbo.T.sql' and 'data\DBO.t.sql' become one entry and one file
            // write.
            Dictionary<string, List<ScriptFolderAction>> actions = new Dictionary<string, List<ScriptFolderAction>>(StringComparer.OrdinalIgnoreCase);

            foreach (ScriptFolderAction action in m_actions)
            {
                // Creates the group on first sight of a path; later actions for the same path are
                // appended, keeping their original list order.
                if (!actions.ContainsKey(action.FilePath))
                {
                    actions.Add(action.FilePath, new List<ScriptFolderAction>());
                }
                actions[action.FilePath].Add(action);
            }

            // Each key is handled once, so a path with many actions still results in at most one
            // AddFile or UpdateFile call.
            foreach (string filePath in actions.Keys)
            {
                // Only the first action of a group decides what happens to the file; later actions
                // for the same path with a different FileAction do not affect this choice.
                ScriptFolderAction a = actions[filePath][0];

                switch (a.FileAction)
                {
                    case ScriptFileSyncAction.Add:

                        // In GUI mode the full path goes to the progress display; otherwise only
                        // the file name, indented by a tab, goes to any attached message handler.
                        string formatString = "Adding the file {0}";
                        if (m_project.IsGuiMode)
                        {
                            ((DataCatalog)m_project.Catalog).UpdateProgress(String.Format(CultureInfo.CurrentCulture, formatString, a.FilePath));
                        }
                        else
                        {
                            if (OnMessagePrint != null)
                            {
                                string s = String.Format(CultureInfo.CurrentCulture, "\t" + a.FileName);
                                OnMessagePrint(s);
                            }
                        }

                        // The database settings file is saved by the project itself rather than
                        // scripted from an action.
                        if (a.IsDbSettingsInfoFile)
                        {
                            m_project.SaveDatabaseSettingsInfo();
                        }
                        else
                        {
                            // Only the first action of the group is passed, so any further actions
                            // grouped under an added path are not scripted by this branch.
                            AddFile(actions[filePath][0]);
                        }

                        break;

                    case ScriptFileSyncAction.Delete:
                    // Delete and Update share one path: the whole group goes to UpdateFile, which
                    // rewrites the file and decides there whether to remove it.
                    case ScriptFileSyncAction.Update:

                        if (a.IsDbSettingsInfoFile)
                        {
                            m_project.SaveDatabaseSettingsInfo();
                        }
                        else
                        {
                            // The full list is passed so every object mapped to this path is
                            // written into the same file.
                            UpdateFile(actions[filePath], m_allowDeleteFile);
                        }

                        break;
                }
            }

            // Puts back the compatibility level that was in force before the call.
            m_project.Options.ScriptCompatibility = currentCompatibility;
        }

        /// <summary>
        /// Escapes Windows device names by prefixing '$' to the part of the file name before its
        /// first dot. For example, 'Data\CON.Table.sql' gives base 'CON' and extension
        /// '.Table.sql', and returns 'Data\$CON.Table.sql'.
        /// </summary>
        internal static string PrefixReservedFileNames(string filepath)
        {
            string p = Path.GetFileName(filepath);
            string ext = "";

            // Everything from the first dot on counts as the extension, so multi-dot names keep
            // all their trailing parts unchanged.
            int extPos = p.IndexOf('.');

            if (extPos > 0)
            {
                ext = p.Substring(extPos);
                p = p.Substring(0, extPos);
            }
            else
            {
                // A name with no dot, or one that starts with a dot (extPos 0), is returned
                // exactly as given, without any reserved-name check.
                return filepath;
            }

            bool hadReserved = false;
            // Covers COM0 to COM9 and LPT0 to LPT9, compared ordinally without regard to case, so
            // 'com3' and 'Lpt9' both match.
            for (int i = 0; i <= 9; i++)
            {
                if (string.Compare(p, "COM" + i.ToString(CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase) == 0
                    || string.Compare(p, "LPT" + i.ToString(CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase) == 0)
                {
                    hadReserved = true;
                    break;
                }
            }

            // A base that already begins with '$' is prefixed too, so escaped and plain names
            // cannot collide: '$CON' becomes '$$CON' while 'CON' becomes '$CON'.
            if (string.Compare(p, "CON", StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare(p, "PRN", StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare(p, "AUX", StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare(p, "CLOCK$", StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare(p, "NUL", StringComparison.OrdinalIgnoreCase) == 0
                || p.StartsWith("$", StringComparison.Ordinal)
            )
            {
                hadReserved = true;
            }            

            if (hadReserved)
            {
                p = "$" + p;
            }

            // Rebuilds the path from the original directory, the possibly prefixed base and the
            // original extension; 'Data\nul.Table.sql' becomes 'Data\$nul.Table.sql'.
            return Path.Combine(Path.GetDirectoryName(filepath), p) + ext;
        }

        /// <summary>
        /// Returns true at the first action whose file exists and is read-only. Missing files count
        /// as not read-only, and an empty list returns false.
        /// </summary>
        internal bool DetectReadOnlyFiles()
        {
            foreach (ScriptFolderAction action in m_actions)
            {
                FileInfo file = new FileInfo(action.FilePath);
                if (file.Exists && file.IsReadOnly)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the read-only flag on each existing file and opens it for writing once, so a file
        /// that still cannot be written throws its IO or access exception from this call. Missing
        /// files are skipped.
        /// </summary>
        internal void TestFilesWritable()
        {
            foreach (ScriptFolderAction action in m_actions)
            {
                FileInfo file = new FileInfo(action.FilePath);
                if (file.Exists)
                {
                    if (file.IsReadOnly)
                    {
                        file.IsReadOnly = false;
                    }

                    // OpenWrite does not truncate, so opening and closing at once leaves the
                    // file's contents as they were.
                    using (FileStream stream = file.OpenWrite())
                    {
                        stream.Close();
                    }
                }
            }
        }

        #endregion

        #region -   Private Methods -

        /// <summary>
        /// Recreates one file from a single action: deletes any existing copy, ensures the folder
        /// exists, writes the insert script, then builds the compressed data file.
        /// </summary>
        private void AddFile(ScriptFolderAction action)
        {
            m_counter++;

            // Deleting first means the old file does not remain when SourceObject is null and
            // nothing is written below.
            if (File.Exists(action.FilePath))
                File.Delete(action.FilePath);

            string actionLabel = string.Format(CultureInfo.InvariantCulture,
                "Creating a file: '{0}'", action.FilePath);
           
            string directoryPath = Path.GetDirectoryName(action.FilePath);

            // A failure to create the folder is only logged; the code then goes on to open the
            // file in that folder.
            if (Directory.Exists(directoryPath) == false)
            {
                try
                {
                    Directory.CreateDirectory(directoryPath);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }

            // With no source object, the old file stays deleted and no data file is created.
            if (action.SourceObject == null)
                return;

            // Passing append false truncates any file at this path; the using block disposes the
            // writer even if scripting throws.
            using (StreamWriter sw = new StreamWriter(action.FilePath, false, FileEncoding))
            {
                // The formatter option is saved, forced to false while the inserts are scripted,
                // and then restored, so later scripting with this formatter sees the caller's
                // value.
                bool dontScriptFulltextIndexesInsideTable = action.SourceObject.Formater.Options.DontScriptFulltextIndexesInsideTable;

                action.SourceObject.Formater.Options.DontScriptFulltextIndexesInsideTable = false;

                // Only data tables produce insert statements here; for any other object the file
                // is left empty.
                if (action.DataDiffObject is CatalogDataTable)
                {
                    (action.DataDiffObject as CatalogDataTable).ScriptInsertsForScriptFolder(sw, false);
                }

                action.SourceObject.Formater.Options.DontScriptFulltextIndexesInsideTable = dontScriptFulltextIndexesInsideTable;

                sw.Flush();
                sw.Close();

            }
            // Runs after the writer is disposed, for every action that reaches this point,
            // including those whose DataDiffObject is not a data table.
            CreateXmlFileForStaticData(action);
        }

        /// <summary>
        /// Copies the rest of source into destination in 2048-byte chunks and returns the byte
        /// count. A 5000-byte source is read as 2048, 2048 and 904 bytes, giving a total of 5000.
        /// </summary>
        private static long CopyTo(Stream source, Stream destination)
        {
            byte[] buffer = new byte[2048];
            int count;
            long totalBytes = 0;
            while ((count = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                destination.Write(buffer, 0, count);
                totalBytes += count;
            }
            return totalBytes;
        }

        /// <summary>
        /// Saves the compared rows of the action's table next to its script. Each row becomes a
        /// dictionary of column values with type tags; the list is binary-serialized to a file with
        /// an .xml extension and gzipped to a .zip beside it. The uncompressed file is then
        /// deleted, unless memory ran out and an XML dump was written instead.
        /// </summary>
        private void CreateXmlFileForStaticData(ScriptFolderAction action)
        {
            // Changes only the last extension; for example, 'Tables\dbo.T.sql' becomes
            // 'Tables\dbo.T.xml', and ZipStaticDataFile later derives 'Tables\dbo.T.zip'.
            string filepath = Path.ChangeExtension(action.FilePath, "xml");
            CatalogDataTable catalogTable = null;

            // Finds the catalog entry with the same owner and name as the action's source object,
            // and casts each catalog object to IMatchedObject along the way.
            IMatchedObject matchedObject = m_project.Catalog.Objects.Cast<IMatchedObject>().FirstOrDefault(o => o.Owner == action.SourceObject.Owner &&
                                                                               o.Name == action.SourceObject.Name);

            if (matchedObject is CatalogDataTable)
            {
                catalogTable = matchedObject as CatalogDataTable;
            }

            // Fetches the store holding this table's compared rows, split into source-only, equal
            // and different row sets.
            DataStore store = DataStoreCache.GetDataStore(catalogTable, m_project);
            DataStoreTable sourceOnlyStore = store.SourceOnlyRowsStore;
            DataStoreTable equalRowsStore = store.EqualRowsStore;
            DataStoreTable differentRowsStore = store.DifferentRowsStore;

            // Each store is selected before its BatchCount and Rows are read below.
            sourceOnlyStore.Select();
            equalRowsStore.Select();
            differentRowsStore.Select();

            DataTable storeTable = null;
            // Set only on the out-of-memory path; otherwise the finally block deletes the
            // uncompressed file, leaving the .zip as the result.
            bool keepDataFile = false;
            using (FileStream stream = new FileStream(filepath, FileMode.Create, FileAccess.ReadWrite))
            {
                try
                {
                    // Holds one dictionary per row, keyed by column name, whose value is a
                    // two-element array of the stored value and its type tag. Rows are added as
                    // equal rows first, then different rows, then checked source-only rows.
                    List<Dictionary<string, object[]>> allStoreRows = new List<Dictionary<string, object[]>>();
                    BinaryFormatter serializer = new BinaryFormatter();

                    // Rows are read batch by batch; an empty store has a BatchCount of zero and
                    // adds nothing.
                    for (int i = 0; i < equalRowsStore.BatchCount; i++)
                    {
                        // Setting Batch switches Rows to that batch's table, so storeTable always
                        // holds the most recently read batch.
                        equalRowsStore.Batch = i;
                        storeTable = equalRowsStore.Rows;

                        foreach (DataRow row in storeTable.Rows)
                        {
                            Dictionary<string, object[]> columndata = new Dictionary<string, object[]>();

                            foreach (DataColumn col in storeTable.Columns)
                            {
                                // A column with this fixed name is left out of every row
                                // dictionary in all three loops.
                                if (col.ColumnName == "DDB28909F8D54F6298CEEBC9364F2B45") { continue; }

                                // In this loop and the source-only loop, a column missing from the
                                // source table throws. The general catch below logs it, and no
                                // .zip is produced for the table.
                                SqlColumn columnObject = StaticDataUpdater.GetColumnByName(catalogTable.Source, col.ColumnName);

                                if (columnObject == null)
                                {
                                    throw new ApplicationException(string.Format("TableColumn {0}.{1} is not found",
                                      catalogTable.Source.QualifiedName, col.ColumnName));
                                }

                                object o = row[col];

                                // CLR values are stored as their ToString text, with DBNull kept
                                // for nulls.
                                if (col.DataType == typeof(CLR))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                    }
                                    else
                                    {
                                        columndata.Add(col.ColumnName, new object[] { row[col].ToString(), typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                    }

                                }
                                else if (col.DataType == typeof(SpatialCLRType))
                                {
                                    // Spatial values are rebuilt from their binary stream into
                                    // SqlGeography or SqlGeometry, as IsGeography selects; the
                                    // stream is rewound first because Read starts at its current
                                    // position.
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                    }
                                    else
                                    {
                                        SpatialCLRType tempVal = row[col] as SpatialCLRType;

                                        if (tempVal != null)
                                        {
                                            if (tempVal.IsGeography)
                                            {
                                                Microsoft.SqlServer.Types.SqlGeography geog = new Microsoft.SqlServer.Types.SqlGeography();
                                                using (MemoryStream mstream = tempVal.GetMemoryStream())
                                                {
                                                    mstream.Seek(0, SeekOrigin.Begin);
                                                    geog.Read(new BinaryReader(mstream));

                                                    columndata.Add(col.ColumnName, new object[] { geog, typeof(Microsoft.SqlServer.Types.SqlGeography) });
                                                }
                                            }
                                            else
                                            {
                                                Microsoft.SqlServer.Types.SqlGeometry geom = new Microsoft.SqlServer.Types.SqlGeometry();
                                                using (MemoryStream mstream = tempVal.GetMemoryStream())
                                                {
                                                    mstream.Seek(0, SeekOrigin.Begin);
                                                    geom.Read(new BinaryReader(mstream));

                                                    columndata.Add(col.ColumnName, new object[] { geom, typeof(Microsoft.SqlServer.Types.SqlGeometry) });
                                                }
                                            }
                                        }
                                        else
                                        {
                                            columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                        }
                                    }
                                }
                                else if (col.DataType == typeof(Microsoft.SqlServer.Types.SqlHierarchyId))
                                {
                                    // Hierarchy ids are stored as text, tagged with the column's
                                    // own type.
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, col.DataType });
                                    }
                                    else
                                    {
                                        columndata.Add(col.ColumnName, new object[] { row[col].ToString(), col.DataType });
                                    }

                                }
                                else if (col.DataType == typeof(BigBinaryData))
                                {
                                    // BigBinaryData is unwrapped to its byte array through
                                    // GetValue; a non-null value of another runtime type is stored
                                    // as DBNull.
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(byte[]) });
                                    }
                                    else
                                    {
                                        BigBinaryData tempVal = o as BigBinaryData;
                                        if (tempVal != null)
                                        {
                                            columndata.Add(col.ColumnName, new object[] { tempVal.GetValue(), typeof(byte[]) });
                                        }
                                        else
                                        {
                                            columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(byte[]) });
                                        }
                                    }

                                }
                                else if (col.DataType == typeof(BigString))
                                {
                                    // BigString is unwrapped to its string through GetValue; a
                                    // non-null value of another runtime type is stored as DBNull.
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(string) });
                                    }
                                    else
                                    {
                                        BigString tempVal = o as BigString;
                                        if (tempVal != null)
                                        {
                                            columndata.Add(col.ColumnName, new object[] { tempVal.GetValue(), typeof(string) });
                                        }
                                        else
                                        {
                                            columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(string) });
                                        }
                                    }
                                }
                                else if (col.DataType == typeof(SqlDate))
                                {
                                    // SqlDate values are stored as their ToString text, tagged as
                                    // DateTime.
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(DateTime) });
                                    }
                                    else
                                    {
                                        columndata.Add(col.ColumnName, new object[] { row[col].ToString(), typeof(DateTime) });
                                    }

                                }
                                else
                                {
                                    // Any other type is stored unchanged, tagged with the column's
                                    // data type.
                                    columndata.Add(col.ColumnName, new object[] { row[col], col.DataType });
                                }
                            }
                            allStoreRows.Add(columndata);
                        }
                    }

                    // Different rows get the same per-type conversion as equal rows and are
                    // appended after them.
                    for (int i = 0; i < differentRowsStore.BatchCount; i++)
                    {
                        differentRowsStore.Batch = i;
                        storeTable = differentRowsStore.Rows;

                        foreach (DataRow row in storeTable.Rows)
                        {
                            Dictionary<string, object[]> columndata = new Dictionary<string, object[]>();

                            foreach (DataColumn col in storeTable.Columns)
                            {
                                if (col.ColumnName == "DDB28909F8D54F6298CEEBC9364F2B45") { continue; }

                                SqlColumn columnObject = StaticDataUpdater.GetColumnByName(catalogTable.Source, col.ColumnName);

                                // Here a column not found on the source table is skipped instead
                                // of throwing, so these rows can hold fewer entries than the rows
                                // from the other two stores.
                                if (columnObject == null) { continue; }

                                object o = row[col];

                                if (col.DataType == typeof(CLR))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                    }
                                    else
                                    {
                                        columndata.Add(col.ColumnName, new object[] { row[col].ToString(), typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                    }

                                }
                                else if (col.DataType == typeof(SpatialCLRType))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                    }
                                    else
                                    {
                                        SpatialCLRType tempVal = row[col] as SpatialCLRType;

                                        if (tempVal != null)
                                        {
                                            if (tempVal.IsGeography)
                                            {
                                                Microsoft.SqlServer.Types.SqlGeography geog = new Microsoft.SqlServer.Types.SqlGeography();
                                                using (MemoryStream mstream = tempVal.GetMemoryStream())
                                                {
                                                    mstream.Seek(0, SeekOrigin.Begin);
                                                    geog.Read(new BinaryReader(mstream));

                                                    columndata.Add(col.ColumnName, new object[] { geog, typeof(Microsoft.SqlServer.Types.SqlGeography) });
                                                }
                                            }
                                            else
                                            {
                                                Microsoft.SqlServer.Types.SqlGeometry geom = new Microsoft.SqlServer.Types.SqlGeometry();
                                                using (MemoryStream mstream = tempVal.GetMemoryStream())
                                                {
                                                    mstream.Seek(0, SeekOrigin.Begin);
                                                    geom.Read(new BinaryReader(mstream));

                                                    columndata.Add(col.ColumnName, new object[] { geom, typeof(Microsoft.SqlServer.Types.SqlGeometry) });
                                                }
                                            }
                                        }
                                        else
                                        {
                                            columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                        }
                                    }
                                }
                                else if (col.DataType == typeof(Microsoft.SqlServer.Types.SqlHierarchyId))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, col.DataType });
                                    }
                                    else
                                    {
                                        columndata.Add(col.ColumnName, new object[] { row[col].ToString(), col.DataType });
                                    }
                                }
                                else if (col.DataType == typeof(BigBinaryData))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(byte[]) });
                                    }
                                    else
                                    {
                                        BigBinaryData tempVal = o as BigBinaryData;
                                        if (tempVal != null)
                                        {
                                            columndata.Add(col.ColumnName, new object[] { tempVal.GetValue(), typeof(byte[]) });
                                        }
                                        else
                                        {
                                            columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(byte[]) });
                                        }
                                    }
                                }
                                else if (col.DataType == typeof(BigString))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(string) });
                                    }
                                    else
                                    {
                                        BigString tempVal = o as BigString;
                                        if (tempVal != null)
                                        {
                                            columndata.Add(col.ColumnName, new object[] { tempVal.GetValue(), typeof(string) });
                                        }
                                        else
                                        {
                                            columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(string) });
                                        }
                                    }
                                }
                                else if (col.DataType == typeof(SqlDate))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(DateTime) });
                                    }
                                    else
                                    {
                                        columndata.Add(col.ColumnName, new object[] { row[col].ToString(), typeof(DateTime) });
                                    }
                                }
                                else
                                {
                                    columndata.Add(col.ColumnName, new object[] { row[col], col.DataType });
                                }
                            }
                            allStoreRows.Add(columndata);
                        }
                    }                    

                    // Source-only rows come last and use the same conversions.
                    for (int i = 0; i < sourceOnlyStore.BatchCount; i++)
                    {
                        sourceOnlyStore.Batch = i;
                        storeTable = sourceOnlyStore.Rows;

                        foreach (DataRow row in storeTable.Rows)
                        {
                            // Only rows ticked in the source-only store are saved; the index
                            // passed is the row's position within the current batch's table.
                            if(sourceOnlyStore.GetRowCheckedState(storeTable.Rows.IndexOf(row)) == false) { continue; }

                            Dictionary<string, object[]> columndata = new Dictionary<string, object[]>();

                            foreach (DataColumn col in storeTable.Columns)
                            {
                                if (col.ColumnName == "DDB28909F8D54F6298CEEBC9364F2B45") { continue; }

                                SqlColumn columnObject = StaticDataUpdater.GetColumnByName(catalogTable.Source, col.ColumnName);

                                if (columnObject == null)
                                {
                                    throw new ApplicationException(string.Format("TableColumn {0}.{1} is not found",
                                      catalogTable.Source.QualifiedName, col.ColumnName));
                                }

                                object o = row[col];

                                if (col.DataType == typeof(CLR))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                    }
                                    else
                                    {
                                        columndata.Add(col.ColumnName, new object[] { row[col].ToString(), typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                    }

                                }
                                else if (col.DataType == typeof(SpatialCLRType))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                    }
                                    else
                                    {
                                        SpatialCLRType tempVal = row[col] as SpatialCLRType;

                                        if (tempVal != null)
                                        {
                                            if (tempVal.IsGeography)
                                            {
                                                Microsoft.SqlServer.Types.SqlGeography geog = new Microsoft.SqlServer.Types.SqlGeography();
                                                using (MemoryStream mstream = tempVal.GetMemoryStream())
                                                {
                                                    mstream.Seek(0, SeekOrigin.Begin);
                                                    geog.Read(new BinaryReader(mstream));

                                                    columndata.Add(col.ColumnName, new object[] { geog, typeof(Microsoft.SqlServer.Types.SqlGeography) });
                                                }
                                            }
                                            else
                                            {
                                                Microsoft.SqlServer.Types.SqlGeometry geom = new Microsoft.SqlServer.Types.SqlGeometry();
                                                using (MemoryStream mstream = tempVal.GetMemoryStream())
                                                {
                                                    mstream.Seek(0, SeekOrigin.Begin);
                                                    geom.Read(new BinaryReader(mstream));

                                                    columndata.Add(col.ColumnName, new object[] { geom, typeof(Microsoft.SqlServer.Types.SqlGeometry) });
                                                }
                                            }
                                        }
                                        else
                                        {
                                            columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(Microsoft.SqlServer.Types.SqlHierarchyId) });
                                        }
                                    }
                                }
                                else if (col.DataType == typeof(Microsoft.SqlServer.Types.SqlHierarchyId))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, col.DataType });
                                    }
                                    else
                                    {
                                        columndata.Add(col.ColumnName, new object[] { row[col].ToString(), col.DataType });
                                    }
                                }
                                else if (col.DataType == typeof(BigBinaryData))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(byte[]) });
                                    }
                                    else
                                    {
                                        BigBinaryData tempVal = o as BigBinaryData;
                                        if (tempVal != null)
                                        {
                                            columndata.Add(col.ColumnName, new object[] { tempVal.GetValue(), typeof(byte[]) });
                                        }
                                        else
                                        {
                                            columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(byte[]) });
                                        }
                                    }
                                }
                                else if (col.DataType == typeof(BigString))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(string) });
                                    }
                                    else
                                    {
                                        BigString tempVal = o as BigString;
                                        if (tempVal != null)
                                        {
                                            columndata.Add(col.ColumnName, new object[] { tempVal.GetValue(), typeof(string) });
                                        }
                                        else
                                        {
                                            columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(string) });
                                        }
                                    }
                                }
                                else if (col.DataType == typeof(SqlDate))
                                {
                                    if (o == DBNull.Value)
                                    {
                                        columndata.Add(col.ColumnName, new object[] { DBNull.Value, typeof(DateTime) });
                                    }
                                    else
                                    {
                                        columndata.Add(col.ColumnName, new object[] { row[col].ToString(), typeof(DateTime) });
                                    }
                                }
                                else
                                {
                                    columndata.Add(col.ColumnName, new object[] { row[col], col.DataType });
                                }
                            }
                            allStoreRows.Add(columndata);
                        }
                    }

                    // The whole row list is written in one call, so every row from all three
                    // stores is held in memory at once.
                    serializer.Serialize(stream, allStoreRows);
                    stream.Flush();
                    // The stream is closed before zipping so that ZipStaticDataFile can open the
                    // same path for reading.
                    stream.Close();
                    ZipStaticDataFile(filepath);
                }
                catch (OutOfMemoryException)
                {
                    // If the rows do not fit in memory, the latest batch's DataTable is written as
                    // XML with its schema over the same path, and that file is kept.
                    stream.Flush();
                    stream.Close();

                    if (storeTable != null)
                    {
                        // Only the last batch read is written here, so rows from earlier batches
                        // and from other stores are not in this file.
                        storeTable.WriteXml(filepath, XmlWriteMode.WriteSchema, false);
                        keepDataFile = true;
                    }
                    storeTable.Dispose();
                }
                catch (Exception ex)
                {
                    // Any other failure is logged and not rethrown, so SynchronizeFolder moves on
                    // to the next path.
                    stream.Close();
                    Logger.Exception(ex);
                }
                finally
                {
                    try
                    {
                        // Removes the uncompressed file in every case except the XML fallback,
                        // whether serializing succeeded or failed.
                        if (!keepDataFile)
                        {
                            File.Delete(filepath);
                        }
                    }
                    catch (Exception ex)
                    {
                        string exception = ex.Message;                        
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites one file from every action grouped under its path, in order-number order. The
        /// file is then deleted if deletion is allowed and any action had no source object.
        /// </summary>
        private void UpdateFile(List<ScriptFolderAction> actions, bool allowDeleteFile)
        {
            // An empty group does nothing, so actions[0] below always exists.
            if (actions.Count == 0) return;

            m_counter++;

            string actionLabel = string.Format(CultureInfo.InvariantCulture,
                "Updating a file: '{0}'", actions[0].FilePath);
            // All actions in the group share the same path, so the first one gives the folder and
            // the file name.
            string directoryPath = Path.GetDirectoryName(actions[0].FilePath);
            if (Directory.Exists(directoryPath) == false)
            {
                // Unlike AddFile, a failure to create the folder is not caught here and reaches
                // the caller.
                Directory.CreateDirectory(directoryPath);
            }

            // Sorts the caller's list in place by the destination objects' ObjectOrderNumber, so
            // scripts are written in that order.
            actions.Sort(new ActionComparer());

            bool emptyFolder = false;

            // Append false truncates the file, so it contains only what this group writes.
            using (StreamWriter sw = new StreamWriter(actions[0].FilePath, false, FileEncoding))
            {
                foreach (ScriptFolderAction action in actions)
                {
                    if (action.SourceObject != null)
                    {
                        // Constraint objects get the owner comment option set to true here and
                        // reset to false below, around the scripting of the object.
                        if (action.SourceObject.ObjectClass == SqlObjClass.Unknown)
                        {
                            action.SourceObject.Formater.Options.AddOwnerCommentForParser = true;
                        }

                        // Each data-table action adds its insert script to the shared writer and
                        // builds its own compressed data file.
                        if (action.DataDiffObject is CatalogDataTable)
                        {
                            (action.DataDiffObject as CatalogDataTable).ScriptInsertsForScriptFolder(sw, false);
                            CreateXmlFileForStaticData(action);
                        }

                        if (action.SourceObject.ObjectClass == SqlObjClass.Unknown)
                        {
                            action.SourceObject.Formater.Options.AddOwnerCommentForParser = false;
                        }
                    }
                    else
                    {
                        // An action without a source object marks the file for removal, but the
                        // remaining actions are still written first.
                        emptyFolder = true;
                    }
                }

                sw.Flush();
                sw.Close();
            }

            // For example, a group holding one action with a source object and one without is
            // written, then deleted when m_allowDeleteFile is true, and kept when it is false.
            if (allowDeleteFile && emptyFolder)
            {
                File.Delete(actions[0].FilePath);
            }
        }

        /// <summary>
        /// Gzips the given file into a sibling with the same name and a .zip extension, leaving the
        /// original in place.
        /// </summary>
        private void ZipStaticDataFile(string filePath)
        {
            // For example, 'Tables\dbo.T.xml' gives 'Tables\dbo.T.zip'.
            string zipPath = Path.ChangeExtension(filePath, ".zip");
            FileInfo fInfo = new FileInfo(filePath);

            using (FileStream fStream = fInfo.OpenRead())
            {
                // Hidden files and files whose extension is exactly '.zip' (case-sensitive) are
                // not compressed; the single '&' evaluates both tests.
                if (((File.GetAttributes(fInfo.FullName) & FileAttributes.Hidden) != FileAttributes.Hidden) & fInfo.Extension != ".zip")
                {
                    // File.Create overwrites any existing archive; its content is one GZip stream
                    // of the source file, not a multi-entry archive.
                    using (FileStream compressedFileStream = File.Create(zipPath))
                    {
                        // The GZipStream is disposed before the file stream, so its final block is
                        // written into the archive.
                        using (var compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                        {
                            CopyTo(fStream, compressionStream);
                        }
                    }
                }
            }
        }
        #endregion

        #region comparer classes

        /// <summary>
        /// Orders actions for UpdateFile by their destination objects' ObjectOrderNumber, smallest
        /// first.
        /// </summary>
        internal class ActionComparer : IComparer<ScriptFolderAction>
        {
            #region IComparer<ScriptFolderAction> Members

            public int Compare(ScriptFolderAction x, ScriptFolderAction y)
            {
                // An action without a destination object compares equal to every other, so where
                // it ends up after sorting depends on the sort and not on an order number.
                if (x.DestinationObject == null || y.DestinationObject == null)
                    return 0;

                // With order numbers 3 and 1, the result is positive, so the action with 1 comes
                // first.
                return x.DestinationObject.ObjectOrderNumber.CompareTo(y.DestinationObject.ObjectOrderNumber);
            }

            #endregion
        }

        #endregion
    }

}
