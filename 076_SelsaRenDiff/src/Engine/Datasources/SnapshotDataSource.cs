/*
 * Supplies schema data to a Scripting object from a stored snapshot file. DatasourceFactory
 * chooses between the snapshot and script-folder sources based on a catalog's settings.
 * SnapshotDataSource opens its Snapshot lazily in Load and keeps it for later loads. It wraps
 * format, I/O and application errors in a DatasourceException that names the file.
 */
using System;
using System.Globalization;
using System.Text;
using System.IO;

using SelsaRen.Diff.Engine.Db;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Datasources
{
    [Serializable]
    class DatasourceException : Exception
    {
        public DatasourceException(string message) : base(message)
        {
        }

        public DatasourceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    static class DatasourceFactory
    {
        /// <summary>
        /// Snapshot, script-folder and source-control (its working folder) sources; any other source
        /// type on the catalog throws ArgumentException.
        /// </summary>
        public static IDatasource CreateDataSource(DatabaseMetadataCatalog dbc)
        {
            if (dbc.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot)
            {
                return new SnapshotDataSource(dbc.DatabaseInfo.SnapshotFilename);
            }
            else if (dbc.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder || dbc.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                return new ScriptFolderDataSource(dbc.DatabaseInfo);
            }
            else
            {
                throw new ArgumentException(SelsaRen.Diff.Properties.strings.UnknownDataSourceType);
            }
        }
    }

    public class SnapshotDataSource : IDatasource, IDisposable
    {
        private readonly string m_snapshotFile;
        private Snapshot m_snapshot;

        /// <summary>
        /// Only stores the path; the file is not opened until Load.
        /// </summary>
        public SnapshotDataSource(string fileName)
        {
            m_snapshotFile = fileName;
        }

        /// <summary>
        /// The given snapshot becomes the cached one, so Free or Dispose will dispose it.
        /// </summary>
        public SnapshotDataSource(Snapshot s)
        {
            m_snapshotFile = s.FileName;
            m_snapshot = s;
        }

        public DiffDataSourceType DatasourceType => DiffDataSourceType.Snapshot;

        /// <summary>
        /// Clears the reference after disposing, so the next Load reopens the file.
        /// </summary>
        public void Free()
        {
            if (m_snapshot != null)
            {
                m_snapshot.Dispose();
                m_snapshot = null;
            }
        }

        /// <summary>
        /// With forceRefresh set, the cached snapshot is dropped so the file is read again.
        /// scripting.Free runs on every call, before the snapshot stream is handed over.
        /// </summary>
        public void Load(bool forceRefresh, Scripting scripting)
        {
            if(forceRefresh)
            {
                Free();
            }

            scripting.Free();

            try
            {
                if (m_snapshot == null)
                    m_snapshot = new Snapshot(m_snapshotFile);

                scripting.LoadSnapshot(m_snapshot.GetStream());
            }
            catch (FormatException e)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(SelsaRen.Diff.Properties.strings.UnableToLoadSnapshot, m_snapshotFile);
                sb.Append(SelsaRen.Diff.Properties.strings.InvalidFormatOfSnapshotFile);
                throw new DatasourceException(sb.ToString(), e);
            }
            catch (IOException e)
            {
                throw new DatasourceException(string.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.strings.UnableToLoadSnapshot, m_snapshotFile), e);
            }
            catch (ApplicationException e)
            {
                throw new DatasourceException(string.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.strings.UnableToLoadSnapshot, m_snapshotFile), e);
            }
        }

        public void Dispose()
        {
            if (m_snapshot != null)
                m_snapshot.Dispose();
        }
    }
}
