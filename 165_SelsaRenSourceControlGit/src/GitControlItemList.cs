using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.SourceControl.Git.Entities;
using SelsaRen.SourceControl.Git.Enums;
using SelsaRen.SourceControl.Git.Utils;

namespace SelsaRen.SourceControl.Git
{
    /// <summary>
    /// The files and folders of a folder of the working copy that git tracks.
    /// </summary>
    public class GitControlItemList : SourceControlItemList
    {
        public GitControlItemList(GitControlFolder folder) : base(folder)
        {
            Load(folder.LoadItemsRecursive);
        }

        protected sealed override void Load(bool recursive)
        {
            if (!Directory.Exists(GitFolder.LocalPath) || GitFolder.GitImplementor.Client == null) return;

            var rootPath = GitFolder.GitImplementor.Root == null ? GitFolder.LocalPath : GitFolder.GitImplementor.Root.LocalPath;
            var untracked = GitFolder.GitImplementor.Client.Status().Call().GetUntracked();

            foreach (var file in Directory.GetFiles(GitFolder.LocalPath))
            {
                if (untracked.Contains(GitPathHelper.ToGitFriendlyPathString(file, rootPath))) continue;

                Add(GitControlItem.CreateInstance(new RepositoryItemEntity(file, ItemType.File), GitFolder, GitFolder.Implementor));
            }

            foreach (var directory in Directory.GetDirectories(GitFolder.LocalPath))
            {
                // The repository's own folder is no item.
                if (SourceControlHelper.IsRoot(GitFolder) && new DirectoryInfo(directory).Name.Equals(".git")) continue;

                var relativePath = GitPathHelper.ToGitFriendlyPathString(directory, rootPath) + "/";
                if (Directory.GetFiles(directory, "*", SearchOption.AllDirectories)
                        .All(f => untracked.Contains(GitPathHelper.ToGitFriendlyPathString(f, rootPath)))) continue;

                var item = GitControlItem.CreateInstance(new RepositoryItemEntity(directory, ItemType.Folder), GitFolder, GitFolder.Implementor);
                Add(item);

                if (recursive) item.LoadItems();
            }

            Sort();
        }

        private GitControlFolder GitFolder
        {
            get { return Folder as GitControlFolder; }
        }
    }
}
