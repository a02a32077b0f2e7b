/*
 * Supports table data kept as files beside source-controlled scripts. It wraps the .sql files of a
 * directory in StaticDataObject records and opens a file's data through DataFileReader and
 * CacheFileReader, or through an empty reader shaped like the compared columns when the file is
 * absent. SerializeDatatableWithStaticData writes a DataTable with BinaryFormatter, falling back
 * to DataTable XML, then GZip-compresses the result. Commands that fail in SqlRowUpdated events
 * are collected with their parameter values inlined and exposed by InsertScriptFailed, and a
 * static Instance gives shared access.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.ScriptFolder;
using SelsaRen.DataDiff.Engine.Results;
using SqlParameter = System.Data.SqlClient.SqlParameter;
using Microsoft.SqlServer.Types;

namespace SelsaRen.DataDiff.Engine.SourceControls
{
    public class StaticDataUpdater
    {
        #region --- Private Member Variables ---

        /// <summary>
        /// Set by the parameterless constructor or the Instance setter; the four-argument
        /// constructor does not register itself here.
        /// </summary>
        private static StaticDataUpdater _instance;

        private readonly IEnumerable<StaticDataObject> m_staticObjectsCollection;

        /// <summary>
        /// Column name of the leading string column that CreateEmptyReader puts in every empty
        /// table.
        /// </summary>
        private const string ArtificialGuid = "97062C6DC5054FACBAC14B52C4A48D46";
        private const string ArtificalKey = "CONVERT(nvarchar(4000), NULL)";
        /// <summary>
        /// Accumulates failed row-update commands, one per line, for InsertScriptFailed.
        /// </summary>
        private readonly StringBuilder m_insertScript = new StringBuilder();

        #endregion

        #region --- Delegates ---

        public delegate void CheckIfCancelHandler(StaticDataUpdater helper);

        #endregion

        #region --- Constructors ---

        public StaticDataUpdater()
        {
            _instance = this;
        }
        
        public StaticDataUpdater(IScripting scripting, string staticDataDirectory, string sourceControlDirectory, string scProject)
        {
            // The iterator runs no code yet; the directory is listed on each enumeration, so files
            // added later appear and a missing directory throws only then.
            m_staticObjectsCollection = InitializeStaticObjectCollection(scripting, staticDataDirectory, sourceControlDirectory, scProject);
        }

        #endregion

        #region --- Public Member Variables ---

        #region --- Public Probperties ---
        
        public static StaticDataUpdater Instance
        {
            get
            {
                // Without a registered instance, the new object's constructor registers itself, so
                // later reads return that same object.
                return _instance ?? new StaticDataUpdater();
            }
            set { _instance = value; }
        }
        
        public string InsertScriptFailed
        {
            get{ return m_insertScript.ToString(); }
        }

        #endregion

        #endregion

        #region --- Private Member Variables ---

        private IEnumerable<StaticDataObject> InitializeStaticObjectCollection(IScripting scripting, string staticDataDirectory, string sourceControlDirectory, string scProject)
        {
            // Only .sql files directly in the folder are taken, not those in subfolders.
            var staticDataFiles = Directory.GetFiles(staticDataDirectory, "*.sql", SearchOption.TopDirectoryOnly);
                                
            foreach (var staticDataFile in staticDataFiles)
            {
                var newStaticDataObj = new StaticDataObject
                    {
                        SourceControlDirectory = sourceControlDirectory,
                        SourceControlProject = scProject,
                        StaticDataSqlFile = staticDataFile
                    };

                yield return newStaticDataObj;
            }
        }

        /// <summary>
        /// Yields objects in the list's given order; no reordering happens here.
        /// </summary>
        private IEnumerable<StaticDataObject> GetStaticDataObjectsInDependencyOrder(List<string> files, string sourceControlDirectory, string scProject)
        {
            foreach (var file in files)
            {
                var staticDataObject = new StaticDataObject
                {
                    SourceControlDirectory = sourceControlDirectory,
                    SourceControlProject = scProject,
                    StaticDataSqlFile = file
                };
                yield return staticDataObject;

            }
        }

        public void RollbackTransaction()
        {
           
        }

        /// <summary>
        /// When the file exists, DataFileReader loads it into a cache named by CacheName and a
        /// CacheFileReader over that cache is returned with the key and data columns; otherwise an
        /// empty reader with the same column names comes back. The read time in milliseconds is
        /// logged even if reading throws.
        /// </summary>
        internal IDataReader GetDataReader(StaticDataObject staticDataObject, CatalogDataObject co, IScripting scripter, ITabledObject table, CatalogDataColumn[] keyColumns, CatalogDataColumn[] dataColumns)
        {

            if (File.Exists(staticDataObject.StaticDataDirectoryWithFileName))
            {
                var dTimeRead = DateTime.Now;
                try
                {
                    var reader = new DataFileReader(scripter, staticDataObject.StaticDataDirectoryWithFileName, co, table);
                    reader.Read();

                    var comparedColumns = new Dictionary<string, string>();
                    foreach (var col in keyColumns.Union(dataColumns))
                    {
                        if (!comparedColumns.ContainsKey(col.Name))
                            comparedColumns.Add(col.Name, col.Name);
                    }
                    return new CacheFileReader(reader.CacheName, co, table, keyColumns, dataColumns);
                }
                finally
                {

                    Logger.Info("Reading data time:{0}", DateTime.Now.Subtract(dTimeRead).TotalMilliseconds);
                }
            }
            else
            {
                return CreateEmptyReader(staticDataObject, co, keyColumns, dataColumns);
            }
        }

        /// <summary>
        /// Ordinal, case-sensitive match; the first match wins, and null means no column has that
        /// name.
        /// </summary>
        internal static SqlColumn GetColumnByName(ITabledObject obj, string col)
        {
            foreach (SqlColumn c in obj.Columns)
            {
                if (String.Equals(c.Name, col))
                    return c;
            }
            return null;
        }

        private void DisplayMessage(string message, int rowCount, bool showWaitControl)
        {
        }

        private void DisplayMessage(string message)
        {
        }

        /// <summary>
        /// The same array, or both null, gives true; one null or different lengths gives false. Two
        /// elements also count as equal when their ToString texts agree.
        /// </summary>
        private static bool ArraysEqual<T>(T[] a1, T[] a2)
        {
            if (ReferenceEquals(a1, a2))
                return true;
            if (a1 == null || a2 == null)
                return false;
            if (a1.Length != a2.Length)
                return false;
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (int i = 0;
                 i < a1.Length;
                 i++)
            {
                //this is Edge case for hierarchyId column. Bcs we cannot forward ugly 0x for hierarchyId to 
                //sqlsqlcommand. Instead we serialize hierarchy as string. So i am comparing tosrting version of both values.
                if (!comparer.Equals(a1[i], a2[i]) && !a1[i].ToString().Equals(a2[i].ToString()))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// On a failed row, stores the error text on the row and appends a readable copy of the
        /// command with each parameter name replaced by its value.
        /// </summary>
        private void DapRowUpdated(object sender, SqlRowUpdatedEventArgs e)
        {
            if (e.Status == UpdateStatus.ErrorsOccurred)
            {
                e.Row.RowError = e.Errors.Message;

                string commandText = e.Command.CommandText;
                foreach (SqlParameter parameter in e.Command.Parameters)
                {
                    commandText = commandText.Replace(parameter.ParameterName, parameter.Value.ToString());
                }
                m_insertScript.AppendLine(commandText);
            }
        }

        /// <summary>
        /// Writes the decompressed bytes beside the source with the extension swapped, so
        /// "data.zip" gives "data.xml"; an existing file of that name is overwritten.
        /// </summary>
        private void DecompressStaticDataFile(string zippedPath)
        {

            FileInfo fileToDecompress = new FileInfo(zippedPath);
            using (FileStream originalFileStream = fileToDecompress.OpenRead())
            {
                string newFileName = zippedPath.Replace(Path.GetExtension(zippedPath), ".xml");

                using (FileStream decompressedFileStream = File.Create(newFileName))
                {
                    using (GZipStream decompressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
                    {
                        CopyTo(decompressionStream, decompressedFileStream);
                    }
                }
            }
        }


        /// <summary>
        /// Each row becomes a dictionary from column name to {value, column type}, with
        /// SqlHierarchyId values stored as their string form. If memory runs out, the table is
        /// written as XML with its schema instead and then disposed. In every case the finally
        /// block gzips filePath into a ".zip" beside it and deletes filePath.
        /// </summary>
        public static void SerializeDatatableWithStaticData(DataTable dt, string filePath)
        {
            FileStream fileStream = new FileStream(filePath, FileMode.Create);
            try
            {
                var _StaticDataList = new List<Dictionary<string, object[]>>();
                var b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                foreach (DataRow dr in dt.Rows)
                {
                    var _StaticDataRow = new Dictionary<string, object[]>();
                    foreach (DataColumn dc  in dt.Columns)
                    {
                        if (dc.DataType == typeof (SqlHierarchyId))
                        {
                            _StaticDataRow.Add(dc.ColumnName, new object[] { dr[dc].ToString(), dc.DataType });
                        }
                        else
                        {
                            _StaticDataRow.Add(dc.ColumnName, new object[] { dr[dc], dc.DataType });
                        }
                        
                    }
                    _StaticDataList.Add(_StaticDataRow);
                }
                b.Serialize(fileStream,_StaticDataList);
                fileStream.Flush();
                fileStream.Close();
            }
            catch (OutOfMemoryException ex)
            {
                fileStream.Flush();
                fileStream.Close();
                Logger.Error(ex.Message);
                dt.WriteXml(filePath, XmlWriteMode.WriteSchema, false);
                dt.Dispose();
            }
            finally
            {
                ZipStaticDataFile(filePath);
                File.Delete(filePath);
            }
        }

        private static void ZipStaticDataFile(string filePath)
        {
            // "orders.dat" gives "orders.zip"; compression is skipped for hidden files and files
            // already ending in ".zip", and the non-short-circuit & evaluates both checks.
            string newFileName = filePath.Replace(Path.GetExtension(filePath), ".zip");
            FileInfo fileToCompress = new FileInfo(filePath);
            using (FileStream originalFileStream = fileToCompress.OpenRead())
            {
                if ((File.GetAttributes(fileToCompress.FullName) & FileAttributes.Hidden) != FileAttributes.Hidden & fileToCompress.Extension != ".zip")
                {
                    using (FileStream compressedFileStream = File.Create(newFileName))
                    {
                        using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                        {
                            CopyTo(originalFileStream, compressionStream);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies in 2048-byte chunks until Read returns 0 and returns the number of bytes copied.
        /// </summary>
        private static long CopyTo(Stream source, Stream destination)
        {
            byte[] buffer = new byte[2048];
            int bytesRead;
            long totalBytes = 0;
            while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                destination.Write(buffer, 0, bytesRead);
                totalBytes += bytesRead;
            }
            return totalBytes;
        }
        
        

        /// <summary>
        /// Builds a table with no rows: the ArtificialGuid string column first, then one column per
        /// catalog column whose name is among the key or data columns, in catalog order. A column
        /// added without a type defaults to string, and names repeated across key and data columns
        /// are kept once by the dictionary.
        /// </summary>
        public IDataReader CreateEmptyReader(StaticDataObject sdu, CatalogDataObject catalogDataObject, CatalogDataColumn[] keyColumns, CatalogDataColumn[] dataColumns)
        {
            var comparedColumns = new Dictionary<string, string>();
            foreach (var col in keyColumns.Union(dataColumns))
            {
                if (!comparedColumns.ContainsKey(col.Name))
                    comparedColumns.Add(col.Name, col.Name);
            }

            var cols = catalogDataObject.GetColumns();

            DataTable dtEmpty = new DataTable();
            var artificialCol = dtEmpty.Columns.Add(ArtificialGuid, typeof (string));
 
            foreach (var c in cols)
            {
                if (comparedColumns.ContainsKey(c.Name))
                {
                    dtEmpty.Columns.Add(new DataColumn(c.Name));
                }
            }

            return dtEmpty.CreateDataReader();
        }

        #endregion
    }
}
