using System;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl;
using SelsaRen.SourceControl.Perforce.Properties;

namespace SelsaRen.SourceControl.Perforce.Utils
{
    /// <summary>
    /// Check if paths are valid
    /// </summary>
    public class PathValidator
    {
        private const string LOCAL_CONNECTION_PROTOCOL = "file:";

        /// <summary>
        /// Check if path is external so we can add it as external path
        /// </summary>
        /// <param name="path">Path to check</param>
        /// <param name="pathToRepository">Path to the repository</param>
        /// <returns>True if path is external, otherwise false</returns>
        public static bool IsExternalPath(string path, string pathToRepository)
        {
            // Empty or null paths never count as external. The trailing backslash keeps a sibling
            // folder such as "C:\repo2" from matching repository "C:\repo", and the repository
            // root itself is excluded separately.
            return !string.IsNullOrEmpty(path)
                    && !path.StartsWith(string.Format("{0}\\", pathToRepository), StringComparison.OrdinalIgnoreCase)
                        && !path.Equals(pathToRepository, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Validate destination path
        /// </summary>
        /// <param name="destinationPath">Destination Path</param>
        /// <param name="itemName">Item name</param>
        /// <param name="overwrite">Overwrite existing</param>
        /// <returns>Get item response</returns>
        public static ISourceControlResponse ValidateDestination(string destinationPath, string itemName, bool overwrite)
        {
            var result = new SourceControlResponse();

            // Trailing backslashes are dropped so a folder given as "C:\dest\" is checked and
            // combined the same way as "C:\dest".
            destinationPath = destinationPath.TrimEnd('\\');

            if (!PathHelper.IsValidPath(destinationPath))
            {
                result.AddError(Resources.VALIDATE_DESTINATION_FAILED);
                return result;
            }

            if (!IOHelper.IsExistFileSystemObject(destinationPath))
            {
                result.AddError(Resources.VALIDATE_DESTINATION_FOLDER_DOESNT_EXIST);
                return result;
            }

            // An existing item at the destination is only an error when overwrite is false; with
            // overwrite set the response stays free of errors.
            if (IOHelper.IsExistFileSystemObject(PathHelper.Combine(destinationPath, itemName,
                PathNormalizeType.LocalDelimiter | PathNormalizeType.RightTrim)) && !overwrite)
            {
                result.AddError(Resources.VALIDATE_DESTINATION_WHEN_ITEM_ALREADY_EXISTS_FAILED);
                return result;
            }

            return result;
        }

        /// <summary>
        /// Validate remote
        /// </summary>
        /// <param name="remotePath">The remote path</param>
        /// <param name="localPath">The local path</param>
        /// <returns>True if both paths point to the same location, otherwise false</returns>
        public static bool ValidateRemote(string remotePath, string localPath)
        {
            remotePath = PathHelper.Normalize(remotePath, PathNormalizeType.RemoteDelimiter);

            if (string.IsNullOrEmpty(remotePath))
            {
                return false;
            }

            if (remotePath.StartsWith(LOCAL_CONNECTION_PROTOCOL) || localPath.StartsWith(LOCAL_CONNECTION_PROTOCOL))
            {
                // ToLower makes the comparison case-insensitive; Replace removes every "file:"
                // occurrence, not just a leading one.
                var remotePathResult = remotePath.ToLower().Replace(LOCAL_CONNECTION_PROTOCOL, string.Empty);
                var localPathResult = localPath.ToLower().Replace(LOCAL_CONNECTION_PROTOCOL, string.Empty);

                while (remotePathResult.Length > 0 && remotePathResult[0].Equals('/'))
                {
                    remotePathResult = remotePathResult.Remove(0, 1);
                }

                while (localPathResult.Length > 0 && localPathResult[0].Equals('/'))
                {
                    localPathResult = localPathResult.Remove(0, 1);
                }

                return localPathResult.Equals(remotePathResult);
            }
            else
            {
                // Without the prefix the paths must match exactly apart from case; only the remote
                // path had backslashes normalized.
                return localPath.ToLower().Equals(remotePath.ToLower());
            }
        }
    }
}
