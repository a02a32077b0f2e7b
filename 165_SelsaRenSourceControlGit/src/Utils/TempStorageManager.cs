using System;
using System.IO;
using NGit.Api;
using Sharpen;
using SelsaRen.SourceControl.Git.Properties;

namespace SelsaRen.SourceControl.Git.Utils
{
    /// <summary>
    /// A second clone of the repository in a temp folder, moved to the versions that are read
    /// (get by version or label, history), so the working copy stays as it is.
    /// </summary>
    internal class TempStorageManager
    {
        private readonly string m_tempStoragePath;

        public TempStorageManager()
            : this(Path.Combine(Path.GetTempPath(), "SelsaRen", "GitTempStorage", Guid.NewGuid().ToString("N")))
        {
        }

        public TempStorageManager(string tempStoragePath)
        {
            m_tempStoragePath = tempStoragePath;
        }

        public string TempStoragePath
        {
            get { return m_tempStoragePath; }
        }

        /// <summary>
        /// Brings the temp clone to the given commit of the branch and returns its folder.
        /// </summary>
        public string UpdateTempStorage(string localPath, string remoteUrl, string versionName, string branch)
        {
            string clonePath = Path.Combine(m_tempStoragePath, "clone");
            NGit.Api.Git client;
            try
            {
                if (!Directory.Exists(Path.Combine(clonePath, ".git")))
                {
                    Directory.CreateDirectory(clonePath);
                    // The local working copy holds every commit the driver knows of.
                    client = NGit.Api.Git.CloneRepository().SetURI(localPath).SetDirectory(new FilePath(clonePath)).Call();
                }
                else
                {
                    client = NGit.Api.Git.Open(new FilePath(clonePath));
                    client.Fetch().Call();
                }
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(Resources.UPDATE_TEMP_STORAGE_CREATION_FAILED, ex);
            }
            try
            {
                client.Reset().SetMode(ResetCommand.ResetType.HARD).SetRef(versionName).Call();
                client.Clean().Call();
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format(Resources.UPDATE_TEMP_STORAGE_FAILED, versionName, ex.Message), ex);
            }
            finally
            {
                client.GetRepository().Close();
            }
            return clonePath;
        }
    }
}
