using System.Collections.Generic;
using SelsaRen.Common.Documenter.Classes.Objects;

namespace SelsaRen.Common.Documenter.Classes.DbSnapshots
{
    /// <summary>
    /// Contains collection of DB snapshots
    /// </summary>
    public class DbSnapshotContainer
    {
        /// <summary>
        /// Created on first access to Instance and shared for the rest of the run.
        /// </summary>
        private static DbSnapshotContainer s_instance;

        /// <summary>
        /// Constructor
        /// </summary>
        private DbSnapshotContainer()
        {
            Snapshots = new List<DbSnapshot>();
            SnapshotsSelection = new DatabaseSelection<DbSnapshot>(false);
        }

        /// <summary>
        /// Gets a singleton instance DbSnapshotContainer class
        /// </summary>
        public static DbSnapshotContainer Instance => s_instance ??= new DbSnapshotContainer();

        /// <summary>
        /// Name of the instance
        /// </summary>
        public string InstanceName { get; set; }

        /// <summary>
        /// List of DB snapshots
        /// </summary>
        public List<DbSnapshot> Snapshots { get; set; }

        /// <summary>
        /// Gets or sets snapshots selection
        /// </summary>
        public DatabaseSelection<DbSnapshot> SnapshotsSelection { get; set; }

        /// <summary>
        /// Iterate Snapshot list and add each snapshot to all db list
        /// </summary>
        public void ReloadItemsNamesList()
        {
            // Rebuilt from scratch so snapshots removed from Snapshots do not remain selectable.
            SnapshotsSelection.AllDatabases.Clear();
            foreach (var snapshot in Snapshots)
            {
                // Keyed by SnapshotPath, so each path may appear only once in Snapshots.
                SnapshotsSelection.AllDatabases.Add(snapshot.SnapshotPath, snapshot);
            }
        }
    }
}
