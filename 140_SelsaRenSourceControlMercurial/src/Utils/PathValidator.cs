using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Mercurial.Properties;
using System;

namespace SelsaRen.SourceControl.Mercurial.Utils
{
    public class PathValidator
    {
        public PathValidator()
        {
        }

        /// <summary>
        /// Case-insensitive; the trailing backslash in the prefix test keeps sibling folders
        /// outside, e.g. repository C:\repo and path C:\repo2\a give true, while C:\repo\a gives
        /// false.
        /// </summary>
        public static bool IsExternalPath(string path,string pathToRepository)
        {
            // A null or empty path counts as not external.
            if(string.IsNullOrEmpty(path) || path.StartsWith($"{pathToRepository}\\", StringComparison.OrdinalIgnoreCase))
                return false;

            if (path.Equals(pathToRepository, StringComparison.OrdinalIgnoreCase))
                return false;

            return true;
        }

        /// <summary>
        /// Clone validation step 2, check if destination repo is eligible for cloning
        /// </summary>
        /// <param name="destinationPath">Destination path for clone repo</param>
        /// <param name="itemName">Cloning item name</param>
        /// <param name="overwrite">Overwrite clone repo</param>
        /// <returns>ISourceControlResponse</returns>
        public static ISourceControlResponse ValidateDestination(string destinationPath, string itemName, bool overwrite)
        {
            var sourceControlResponse = new SourceControlResponse();
            // Trailing backslashes are trimmed so that C:\dest\ and C:\dest are checked the same
            // way.
            destinationPath = destinationPath.TrimEnd('\\');

            if (!PathHelper.IsValidPath(destinationPath))
            {
                sourceControlResponse.AddError(Resources.VALIDATE_DESTINATION_FAILED, destinationPath);
                return sourceControlResponse;
            }

            // The destination folder itself must already exist; only the item inside it may be
            // new.
            if(!IOHelper.IsExistFileSystemObject(destinationPath))
            {
                sourceControlResponse.AddError(Resources.VALIDATE_DESTINATION_FOLDER_DOESNT_EXIST);
                return sourceControlResponse;
            }

            // An existing item at destination\itemName is rejected unless overwrite is set.
            if (IOHelper.IsExistFileSystemObject(PathHelper.Combine(destinationPath, itemName)) && !overwrite)
            {
                sourceControlResponse.AddError(Resources.VALIDATE_DESTINATION_WHEN_ITEM_ALREADY_EXISTS_FAILED);
                return sourceControlResponse;
            }

            // A response with no messages means the destination passed every check.
            return sourceControlResponse;
        }


        /// <summary>
        /// Validate remote url. For now function compare only local and remote file path, excluding host path
        /// </summary>
        /// <param name="remotePath">Remote settings url</param>
        /// <param name="localPath">Local folder path</param>
        /// <returns>bool</returns>
        public static bool ValidateRemote(string remotePath,string localPath)
        {
            // The remote is normalized to local delimiters before any comparison; if that leaves
            // it empty, the paths never match.
            remotePath = PathHelper.Normalize(remotePath, Common.SourceControl.Helpers.Types.PathNormalizeType.LocalDelimiter);

            if (string.IsNullOrEmpty(remotePath)) return false;

            if(remotePath.StartsWith("file:///") || localPath.StartsWith("file:///"))
            {
                var remote = remotePath.ToLower().Replace("file:", string.Empty);
                var local = localPath.ToLower().Replace("file:", string.Empty);

                while(remote[0].Equals('/'))
                {
                    remote = remote.Remove(0, 1);
                }

                while (local[0].Equals('/'))
                {
                    local = local.Remove(0, 1);
                }

                remote = remote + "/";
                return local.Equals(remote);
            }

            // Without a file URL the check is a plain case-insensitive equality.
            return localPath.ToLower().Equals(remotePath.ToLower());

        }
    }
}
