// Used by the comparison tab's import: copies a snapshot file the user picks into the snapshots
// folder, where the repository lists the snapshots.
using System.IO;
using System.Windows.Forms;
using SelsaRen.Manage.Shared.Classes;

namespace SelsaRen.Manage.UI.Classes
{
    public class SnapshotUtils
    {
        public void AddSnapshot()
        {
            using (var dialog = new OpenFileDialog { Filter = "Snapshot files (*.xml)|*.xml", Title = "Import snapshot" })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                Directory.CreateDirectory(Utils.SnapshotsFolder);
                File.Copy(dialog.FileName, Path.Combine(Utils.SnapshotsFolder, Path.GetFileName(dialog.FileName)), true);
            }
        }
    }
}
