/*
 * Keeps a scratch copy of Perforce items under a temp folder for each workspace. Each combination
 * of local path, host and depot is hashed with SHA-1 into a stable folder name, so repeated calls
 * reuse the same folder and login name. UpdateItemInTempStorage logs in through LoginHandler and
 * force-syncs one item at a given version into that folder. DeleteTempStorage rebuilds the same
 * name, logs in again and deletes the connection's client.
 */
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;

namespace SelsaRen.SourceControl.Perforce.Utils
{
    /// <summary>
    /// Helper class for export item from repository to temp storage
    /// </summary>
    internal class TempStorageManager
    {
        /// <summary>
        /// Prefix for the hashed folder names, giving temp_ followed by 40 hex digits.
        /// </summary>
        private const string REPOSITORY_PREFIX = "temp_";

        private readonly string m_tempStoragePath;

        public TempStorageManager()
        {
            // Path.GetTempPath ends with a separator, so this yields the temp folder, then the
            // company name, then the product name, both read from this assembly's attributes.
            m_tempStoragePath = string.Format("{0}{1}\\{2}", Path.GetTempPath(), CompanyName, ProductName);
        }

        public TempStorageManager(string tempStoragePath)
        {
            // The path is used as given; the folder for each repository is created under it when
            // items are synced.
            m_tempStoragePath = tempStoragePath;
        }

        /// <summary>
        /// Gets temp storage path
        /// </summary>
        public string TempStoragePath
        {
            get { return m_tempStoragePath; }
        }

        /// <summary>
        /// Company name property
        /// </summary>
        private string CompanyName { get { return ((AssemblyCompanyAttribute)typeof(TempStorageManager).Assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true)[0]).Company; } }

        /// <summary>
        /// Product name property
        /// </summary>
        private string ProductName { get { return ((AssemblyProductAttribute)typeof(TempStorageManager).Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), true)[0]).Product; } }

        /// <summary>
        /// Update item in temp storage
        /// </summary>
        public string UpdateItemInTempStorage(string localPath, string host, string depot, string login, string password, string itemPath, global::Perforce.P4.VersionSpec version)
        {
            // The same inputs always give the same name, so the folder and the name passed to
            // LoginToServer stay stable across calls.
            string repository = REPOSITORY_PREFIX + Sha1Util.Sha1HashStringForUtf8String(localPath + host + "\\" + depot);
            string repositoryPath = PathHelper.Combine(m_tempStoragePath, repository, PathNormalizeType.LocalDelimiter | PathNormalizeType.RightTrim);

            if (!Directory.Exists(repositoryPath))
            {
                Directory.CreateDirectory(repositoryPath);
            }

            var loginResult = LoginHandler.LoginToServer(host, repository, login, password, depot, repositoryPath);
            
            // The trailing backslash makes the Replace below strip the separator too: localPath
            // C:\ws and itemPath C:\ws\a\b.txt give a\b.txt, which is then joined to the
            // repository folder.
            if (!localPath.EndsWith("\\"))
            {
                localPath += "\\";
            }

            var destinationPath = PathHelper.Combine(repositoryPath, itemPath.Replace(localPath, string.Empty), PathNormalizeType.LocalDelimiter | PathNormalizeType.RightTrim);
            var fileSpec = new global::Perforce.P4.FileSpec(new global::Perforce.P4.LocalPath(destinationPath), version);
            // The Force flag makes Perforce rewrite the file even if it reports that version as
            // already synced.
            var options = new global::Perforce.P4.SyncFilesCmdOptions(global::Perforce.P4.SyncFilesCmdFlags.Force, 0);

            loginResult.Repository.Connection.Client.SyncFiles(options, fileSpec);

            return destinationPath;

        }

        /// <summary>
        /// Delete temp storage for item
        /// </summary>
        public void DeleteTempStorage(string localPath, string host, string depot, string login, string password, string itemPath, global::Perforce.P4.VersionSpec version)
        {
            // This must match the name built in UpdateItemInTempStorage, or the login would target
            // a different folder and name.
            string repository = REPOSITORY_PREFIX + Sha1Util.Sha1HashStringForUtf8String(localPath + host + "\\" + depot);
            string repositoryPath = PathHelper.Combine(m_tempStoragePath, repository, PathNormalizeType.LocalDelimiter | PathNormalizeType.RightTrim);

            var loginResult = LoginHandler.LoginToServer(host, repository, login, password, depot, repositoryPath);

            // The Force flag asks Perforce to delete the client even where it would normally
            // refuse; files on disk are not removed here.
            loginResult.Repository.DeleteClient(loginResult.Repository.Connection.Client, new global::Perforce.P4.Options(global::Perforce.P4.ClientCmdFlags.Force));
        }

        /// <summary>
        /// Creates the temp storage if it doesn't exist, then returns the path
        /// </summary>
        /// <returns>The storage temp path</returns>
        private string GetOrCreateTempStorage()
        {
            if (!Directory.Exists(m_tempStoragePath))
            {
                Directory.CreateDirectory(m_tempStoragePath);
            }

            return m_tempStoragePath;
        }

        private static class Sha1Util
        {
            /// <summary>
            /// Calculate sha1 for string
            /// </summary>
            public static string Sha1HashStringForUtf8String(string s)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(s);

                // The 20-byte SHA-1 digest of the UTF-8 bytes is hex-encoded into 40 lowercase
                // characters.
                var sha1 = SHA1.Create();
                byte[] hashBytes = sha1.ComputeHash(bytes);

                return HexStringFromBytes(hashBytes);
            }

            private static string HexStringFromBytes(byte[] bytes)
            {
                var sb = new StringBuilder();
                foreach (var b in bytes)
                {
                    // x2 pads to two lowercase digits, so byte 0x0A becomes 0a and the output
                    // length stays fixed.
                    var hex = b.ToString("x2");
                    sb.Append(hex);
                }

                return sb.ToString();
            }
        }
    }
}
