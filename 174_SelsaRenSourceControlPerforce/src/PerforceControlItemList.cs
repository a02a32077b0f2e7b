/*
 * Builds the children of a local Perforce folder: files are kept only if the implementor has them
 * registered, and subfolders only if they hold at least one registered file. The constructor loads
 * at once, using the folder's own recursive flag. Load leaves the list empty when the local
 * directory is missing or the registered set is null or empty. In recursive mode each subfolder
 * item loads its own children, so the whole registered tree is walked depth first.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Perforce.Enums;
using System.IO;
using System.Linq;

namespace SelsaRen.SourceControl.Perforce
{
    /// <summary>
    /// Implements the <see cref="SourceControlItemList"/>
    /// </summary>
    public class PerforceControlItemList : SourceControlItemList
    {
        /// <summary>
        /// The base Folder is cast with `as`, so Load needs the folder passed to the constructor to
        /// be a PerforceControlFolder; any other type gives null here.
        /// </summary>
        private PerforceControlFolder PerforceFolder
        {
            get { return Folder as PerforceControlFolder; }
        }

        public PerforceControlItemList(ISourceControlFolder folder) : base(folder)
        {
            Load(folder.LoadItemsRecursive);
        }

        protected sealed override void Load(bool recursive)
        {
            if (!Directory.Exists(PerforceFolder.LocalPath))
                return;

            if (PerforceFolder.PerforceImplementor.RegisteredFiles == null || !PerforceFolder.PerforceImplementor.RegisteredFiles.Any())
            {
                return;
            }

            string[] files = Directory.GetFiles(PerforceFolder.LocalPath);
            string[] folders = Directory.GetDirectories(PerforceFolder.LocalPath);

            // Enlist all files in the current folder
            foreach (string file in files
                .Where(file => PerforceFolder.PerforceImplementor.RegisteredFiles.Any(
                    f => f.LocalPath.Path.Equals(file))))
            {
                // A file reaches here only if its full path equals a registered LocalPath exactly,
                // compared case-sensitively. The item gets just the file name, with Folder as its
                // parent.
                PerforceControlItem item = PerforceControlItem.CreateInstance(
                    new FileInfo(file).Name,
                    ItemType.File,
                    Folder,
                    PerforceFolder.Implementor);

                Add(item);
            }

            // Enlist all folders in the current folder if they are enlisted in Perforce
            foreach (string folder in folders)
            {
                string folderName = new DirectoryInfo(folder).Name;

                // A subfolder is enlisted if any registered path starts with its full path plus a
                // backslash. For example, C:\ws\src matches C:\ws\src\a\b.cs but not
                // C:\ws\src2\x.cs.
                if (!PerforceFolder.PerforceImplementor.RegisteredFiles
                    .Any(f => f.LocalPath.Path.StartsWith($"{folder}\\")))
                    continue;

                PerforceControlItem item = PerforceControlItem.CreateInstance(
                    folderName,
                    ItemType.Folder,
                    Folder,
                    PerforceFolder.Implementor);

                Add(item);

                // Load all items in the current folder if it's loading all items
                if (recursive)
                    item.LoadItems();
            }

            Sort(); // Sort by name
        }
    }
}
