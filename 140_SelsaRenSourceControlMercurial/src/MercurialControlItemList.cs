/*
 * Builds the child list of a Mercurial folder from the local disk, keeping only entries the
 * repository tracks. The constructor loads at once, passing on the folder's recursive flag. Load
 * scans files first and then subfolders, checks both against the implementor's
 * RegisteredFileNames, and creates items through MercurialControlItem.CreateInstance. A subfolder
 * is added when at least one tracked file lies beneath it, and with recursion each added folder
 * then loads its own children. The list is sorted once, after both passes.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Mercurial.Enums;
using System.IO;
using System.Linq;

namespace SelsaRen.SourceControl.Mercurial
{
    public class MercurialControlItemList : SourceControlItemList
    {
        public MercurialControlItemList(ISourceControlFolder folder):base(folder)
        {
            Load(folder.LoadItemsRecursive);
        }

        /// <summary>
        /// Sealed because the base constructor path calls it, so no further subclass can replace
        /// the loading logic.
        /// </summary>
        protected sealed override void Load(bool recursive)
        {
            // A folder missing on disk leaves the list empty rather than throwing.
            if (!Directory.Exists(MercurialFolder.LocalPath)) return;

            var files = Directory.GetFiles(MercurialFolder.LocalPath);
            var directories = Directory.GetDirectories(MercurialFolder.LocalPath);

            foreach (var file in files)
            {
                // Strips the repository root and one separator to get a repository-relative path,
                // e.g. root C:\repo and file C:\repo\src\a.cs give "src\a.cs", the form compared
                // against RegisteredFileNames.
                string relativePath = file.Replace($"{MercurialFolder.MercurialImplementor.LocalPath}{Path.DirectorySeparatorChar}", string.Empty);

                // Untracked files on disk are skipped, so only registered files become items.
                if (!MercurialFolder.MercurialImplementor.RegisteredFileNames.Contains(relativePath)) continue;

                MercurialControlItem item = MercurialControlItem.CreateInstance(new FileInfo(file).Name, ItemType.File, Folder, MercurialFolder.Implementor);

                Add(item);
            }

            foreach (var folder in directories)
            {
                string folderName = new DirectoryInfo(folder).Name;

                // The .hg metadata folder is skipped only at the repository root.
                if (SourceControlHelper.IsRoot(MercurialFolder) && folderName.Equals(".hg")) continue;

                // The trailing separator keeps prefix matching to whole folder names, so "db\"
                // does not match a tracked file under "dbx\".
                var relativePath = $"{folder.Replace($"{MercurialFolder.MercurialImplementor.LocalPath}{Path.DirectorySeparatorChar}", string.Empty)}{Path.DirectorySeparatorChar}";

                if (!MercurialFolder.MercurialImplementor.RegisteredFileNames
                                    .Any(f => f.StartsWith(relativePath))) continue;

                MercurialControlItem item = MercurialControlItem.CreateInstance(folderName, ItemType.Folder, Folder, MercurialFolder.Implementor);

                Add(item);

                // Each added folder loads its own children, so recursion goes as deep as the
                // tracked tree.
                if (recursive) item.LoadItems();
            }

            // Sorting after both loops mixes files and folders into one ordered list.
            Sort();
        }

        /// <summary>
        /// Casts the base folder; the result is null when the folder is not a
        /// MercurialControlFolder.
        /// </summary>
        private MercurialControlFolder MercurialFolder
        {
            get { return Folder as MercurialControlFolder; }
        }
    }
}
