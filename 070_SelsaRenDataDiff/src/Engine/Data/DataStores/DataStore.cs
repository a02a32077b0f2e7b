using System;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;

namespace SelsaRen.DataDiff.Engine.Data.DataStores
{
    /// <summary>
    /// Represents compare data container.
    /// </summary>
    public class DataStore : IDisposable
    {
        /// <summary>
        /// Rows per page. Each DataStoreTable splits its rows into pages of this size and records
        /// where each page starts in its file.
        /// </summary>
        public static int BatchSize { get; } = 15;
        /// <summary>
        /// One directory per process ID under the temp path, shared by every store in the process.
        /// Each store's files are kept apart by their random name prefix.
        /// </summary>
        static string processPath = Path.Combine(ProjectCoordinator.TempPath, Process.GetCurrentProcess().Id.ToString());
        string storeFileName;  

        DataSerializer equalRowsSerializer;
        DataSerializer differentRowsSerializer;
        DataSerializer masterOnlyRowsSerializer;
        DataSerializer targetOnlyRowsSerializer;

        ICoreProject project;

        int masterRowCount = 0;
        int targetRowCount = 0;

        /// <summary>
        /// Initializes a new instance of the DataStore class.
        /// </summary>
        /// <param name="dataObject"></param>
        internal DataStore(CatalogDataObject dataObject, ICoreProject project)
        {
            this.DataObject = dataObject;
            this.project = project;

            if (!Directory.Exists(processPath))
            {
                Directory.CreateDirectory(processPath);
            }

            // The random name is the common prefix of all six files of this store. Cleanup deletes
            // by this prefix.
            storeFileName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());

            equalRowsSerializer = new DataSerializer(Path.Combine(processPath, storeFileName + "_E"));
            differentRowsSerializer = new DataSerializer(Path.Combine(processPath, storeFileName + "_D"));
            masterOnlyRowsSerializer = new DataSerializer(Path.Combine(processPath, storeFileName + "_M"));
            targetOnlyRowsSerializer = new DataSerializer(Path.Combine(processPath, storeFileName + "_T"));

            MasterRow = new BigValueStorage(Path.Combine(processPath, storeFileName + "_MCR"));
            TargetRow = new BigValueStorage(Path.Combine(processPath, storeFileName + "_TCR"));

            EqualRowsStore = new DataStoreTable(equalRowsSerializer);
            DifferentRowsStore = new DataStoreTable2(differentRowsSerializer);
            MasterOnlyRowsStore = new DataStoreTable(masterOnlyRowsSerializer);
            TargetOnlyRowsStore = new DataStoreTable(targetOnlyRowsSerializer);
        }

        /// <summary>
        /// Gets CatalogDataObject class.
        /// </summary>
        public SelsaRen.DataDiff.Engine.Data.CatalogObjects.CatalogDataObject DataObject { get; private set; }

        /// <summary>
        /// Gets DataStoreTable class.
        /// </summary>
        public DataStoreTable EqualRowsStore { get; private set; }

        /// <summary>
        /// Gets DataStoreTable class.
        /// </summary>
        public DataStoreTable DifferentRowsStore { get; private set; }

        /// <summary>
        /// Gets DataStoreTable class.
        /// </summary>
        public DataStoreTable MasterOnlyRowsStore { get; private set; }

        /// <summary>
        /// Gets DataStoreTable class.
        /// </summary>
        public DataStoreTable TargetOnlyRowsStore { get; private set; }

        /// <summary>
        /// Gets DataStoreTable class for source only rows.
        /// </summary>
        public DataStoreTable SourceOnlyRowsStore
        {
            get
            {
                // Master2Target decides which physical side is the source. When it is true,
                // source-only rows are the master-only rows.
                return project.Master2Target ? MasterOnlyRowsStore : TargetOnlyRowsStore;
            }
        }

        /// <summary>
        /// Gets DataStoreTable class for destination only rows.
        /// </summary>
        public DataStoreTable DestinationOnlyRowsStore
        {
            get
            {
                return project.Master2Target ? TargetOnlyRowsStore : MasterOnlyRowsStore;
            }
        }

        /// <summary>
        /// Gets the row count in the Source server.
        /// </summary>
        public int SourceRowCount
        {
            get
            {
                return project.Master2Target ? masterRowCount : targetRowCount;
            }
        }

        /// <summary>
        /// Gets the row count in the Destination server.
        /// </summary>
        public int DestinationRowCount
        {
            get
            {
                return project.Master2Target ? targetRowCount : masterRowCount;
            }
        }

        /// <summary>
        /// Used for preventing memory overflow. Stores temporarily master row value.
        /// </summary>
        internal BigValueStorage MasterRow { get; private set; }

        /// <summary>
        /// Used for preventing memory overflow. Stores temporarily target row value. 
        /// </summary>
        internal BigValueStorage TargetRow { get; private set; }

        /// <summary>
        /// Gets the checked row count of source only rows.
        /// </summary>
        internal int SourceOnlyCheckedCount
        {
            get
            {
                return project.Master2Target ? MasterOnlyRowsStore.CheckedRowCount : TargetOnlyRowsStore.CheckedRowCount;
            }
        }

        /// <summary>
        /// Gets the checked row count of destination only rows.
        /// </summary>
        internal int DestinationOnlyCheckedCount
        {
            get
            {
                return project.Master2Target ? TargetOnlyRowsStore.CheckedRowCount : MasterOnlyRowsStore.CheckedRowCount;
            }
        }

        /// <summary>
        /// Gets true is filling is already finished.
        /// </summary>
        internal bool IsFilled { get; private set; }

        /// <summary>
        /// Reloads storage  for a new data filling session.
        /// </summary>
        internal void Reset()
        {
            // IsFilled is cleared so that the next BeginWrite and BeginInsert run again instead of
            // returning early.
            IsFilled = false;
            Cleanup();
        }

        /// <summary>
        /// Gets rid of temporary files.
        /// </summary>
        internal void Cleanup()
        {
            // Streams are closed before the files are deleted so that this store does not hold
            // them open.
            Close();
            MasterRow.Close();
            TargetRow.Close();

            try
            {
                if (Directory.Exists(processPath))
                {
                    // The wildcard matches all files of this store: _E, _D, _M, _T, _MCR and _TCR.
                    string[] files = Directory.GetFiles(processPath, storeFileName + "*");

                    foreach (string file in files)
                    {
                        File.Delete(file);
                    }
                }
            }
            catch (Exception ex)
            {
                // Deletion errors are shown to the user instead of being thrown. The loop stops at
                // the first file that fails.
                MessageBox.Show(ex.Message);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Implements Dispose() from IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Prepares DataStore for filling process.
        /// </summary>
        internal void BeginWrite()
        {
            // Once EndWrite has set IsFilled, the write and insert steps do nothing until Reset.
            if (IsFilled)
            {
                return;
            }

            this.equalRowsSerializer.BeginWrite();
            this.differentRowsSerializer.BeginWrite();
            this.masterOnlyRowsSerializer.BeginWrite();
            this.targetOnlyRowsSerializer.BeginWrite();
            this.MasterRow.Open();
            this.TargetRow.Open();
        }

        /// <summary>
        /// Final step of filling process.
        /// </summary>
        internal void EndWrite()
        {
            if (IsFilled)
            {
                return;
            }

            this.equalRowsSerializer.EndWrite();
            this.differentRowsSerializer.EndWrite();
            this.masterOnlyRowsSerializer.EndWrite();
            this.targetOnlyRowsSerializer.EndWrite();
            this.MasterRow.Close();
            this.TargetRow.Close();

            IsFilled = true;
        }

        /// <summary>
        /// Prepares DataStore for read process.
        /// </summary>
        internal void BeginRead()
        {
            this.equalRowsSerializer.BeginRead();
            this.differentRowsSerializer.BeginRead();
            this.masterOnlyRowsSerializer.BeginRead();
            this.targetOnlyRowsSerializer.BeginRead();
        }

        /// <summary>
        /// Final step of read process.
        /// </summary>
        internal void EndRead()
        {
            this.equalRowsSerializer.EndRead();
            this.differentRowsSerializer.EndRead();
            this.masterOnlyRowsSerializer.EndRead();
            this.targetOnlyRowsSerializer.EndRead();
        }

        /// <summary>
        /// Close streams.
        /// </summary>
        internal void Close()
        {
            this.equalRowsSerializer.Close();
            this.differentRowsSerializer.Close();
            this.masterOnlyRowsSerializer.Close();
            this.targetOnlyRowsSerializer.Close();
        }

        /// <summary>
        /// Prepares DataStore for filling process.
        /// </summary>
        internal void BeginInsert(IDataReader[] readers, ITabledObject[] to)
        {
            if (IsFilled)
            {
                return;
            }

            // The shared directory may have been removed since construction, so it is created
            // again before inserting.
            if (!Directory.Exists(processPath))
                Directory.CreateDirectory(processPath);

            // The counts stay zero until EndInsert computes them from the stores.
            masterRowCount = 0;
            targetRowCount = 0;

            // Index 0 of readers and to is the master side and index 1 is the target side. Equal
            // and master-only rows use the master layout, target-only rows use the target layout,
            // and different rows receive both, so both arrays need at least two entries.
            EqualRowsStore.BeginInsert(new IDataReader[] { readers[0] }, new ITabledObject[] { to[0] });
            DifferentRowsStore.BeginInsert(readers, to);
            MasterOnlyRowsStore.BeginInsert(new IDataReader[] { readers[0] }, new ITabledObject[] { to[0] });
            TargetOnlyRowsStore.BeginInsert(new IDataReader[] { readers[1] }, new ITabledObject[] { to[1] });
        }

        /// <summary>
        /// Final step of filling process.
        /// </summary>
        internal void EndInsert()
        {
            if (IsFilled)
            {
                return;
            }

            EqualRowsStore.EndInsert();
            DifferentRowsStore.EndInsert();
            MasterOnlyRowsStore.EndInsert();
            TargetOnlyRowsStore.EndInsert();

            // Equal and different rows exist on both sides, so each side's count is the shared
            // rows plus its own one-side-only rows. For example, 10 equal, 3 different, 2
            // master-only and 4 target-only rows give a master count of 15 and a target count of
            // 17.
            masterRowCount = EqualRowsStore.RowCount + DifferentRowsStore.RowCount + MasterOnlyRowsStore.RowCount;
            targetRowCount = EqualRowsStore.RowCount + DifferentRowsStore.RowCount + TargetOnlyRowsStore.RowCount;
        }

        /// <summary>
        /// Cancel filling process.
        /// </summary>
        internal void AbortInsert()
        {
            if (IsFilled)
            {
                return;
            }

            EqualRowsStore.AbortInsert();
            DifferentRowsStore.AbortInsert();
            MasterOnlyRowsStore.AbortInsert();
            TargetOnlyRowsStore.AbortInsert();
        }

        /// <summary>
        /// Only the row tables are disposed here. Temporary files are removed by Cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DifferentRowsStore.Dispose();
                MasterOnlyRowsStore.Dispose();
                EqualRowsStore.Dispose();
                TargetOnlyRowsStore.Dispose();
            }
        }

        #endregion
    }
}
